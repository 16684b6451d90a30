/*
 * Names the default EXE group, the only group whose data CommandExecutor reformats.
 */
using System;

namespace taltaVel.Utilities.Launcher.CommandGroups
{
    public class ExeCommandGroup : CommandGroupBase
    {
        public override String CommandGroupName
        {
            get { return Constants.ExeCommandGroupName; }
        }
    }
}
