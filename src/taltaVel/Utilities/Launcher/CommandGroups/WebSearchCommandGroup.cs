/*
 * Names the group "WEBSEARCH", which CommandHandlerResolver maps to WebSearchCommandHandler.
 */
using System;

namespace taltaVel.Utilities.Launcher.CommandGroups
{
    public class WebSearchCommandGroup : CommandGroupBase
    {
        public override String CommandGroupName
        {
            get { return Constants.WebSearchCommandGroupName; }
        }
    }
}
