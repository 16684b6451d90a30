/*
 * Names the group "WEBURL", which CommandHandlerResolver maps to WebUrlCommandHandler.
 */
using System;

namespace taltaVel.Utilities.Launcher.CommandGroups
{
    public class WebUrlCommandGroup : CommandGroupBase
    {
        public override String CommandGroupName
        {
            get { return Constants.WebUrlCommandGroupName; }
        }
    }
}
