/*
 * Names the group "HLP", which CommandHandlerResolver maps to HlpCommandHandler.
 */
using System;

namespace taltaVel.Utilities.Launcher.CommandGroups
{
    public class HlpCommandGroup : CommandGroupBase
    {
        public override String CommandGroupName
        {
            get { return Constants.HlpCommandGroupName; }
        }
    }
}
