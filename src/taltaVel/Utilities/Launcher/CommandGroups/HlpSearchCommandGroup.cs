/*
 * Names the group "HLPSEARCH", which CommandHandlerResolver maps to HlpSearchCommandHandler.
 */
using System;

namespace taltaVel.Utilities.Launcher.CommandGroups
{
    public class HlpSearchCommandGroup : CommandGroupBase
    {
        public override String CommandGroupName
        {
            get { return Constants.HlpSearchCommandGroupName; }
        }
    }
}
