/*
 * Abstract base for command groups, whose only member is the name that CommandHandlerResolver and
 * CommandExecutor compare.
 */
using DorreVan.Common.Utility.Logging;


namespace DorreVan.Common.Utility.CommandGroups
{
    public abstract class CommandGroupBase : ICommandGroup
    {
        #region ICommandGroup Members

        public abstract string CommandGroupName
        {
            get;
        }

        #endregion
    }
}
