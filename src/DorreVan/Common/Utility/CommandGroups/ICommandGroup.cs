/*
 * Contract for a command group, which exposes only its name.
 */
namespace DorreVan.Common.Utility.CommandGroups
{
    public interface ICommandGroup
    {
        string CommandGroupName { get; }
    }
}
