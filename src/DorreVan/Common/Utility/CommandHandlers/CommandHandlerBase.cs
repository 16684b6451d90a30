/*
 * Abstract base for handlers: each stores its command group and runs command data passed by
 * reference.
 */
using DorreVan.Common.Utility.CommandGroups;

namespace DorreVan.Common.Utility.CommandHandlers
{
    public abstract class CommandHandlerBase : ICommandHandler
    {
        #region ICommandHandler Members

        public abstract ICommandGroup CommandGroup { get; set; }

        public abstract void Execute(ref object commandData);

        #endregion
    }
}
