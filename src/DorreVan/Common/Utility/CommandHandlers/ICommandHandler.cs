/*
 * Contract for a handler that runs command data and holds its assigned command group.
 */
namespace DorreVan.Common.Utility.CommandHandlers
{
    using DorreVan.Common.Utility.CommandGroups;

    public interface ICommandHandler
    {
        void Execute(ref object commandData);

        DorreVan.Common.Utility.CommandGroups.ICommandGroup CommandGroup { get; set; }
    }
}
