/*
 * Contract for a rule run over command data, yielding a boolean result.
 */
namespace DorreVan.Common.Utility.Rules
{
    public interface IRule
    {
        bool Run(ref object commandData);
    }
}
