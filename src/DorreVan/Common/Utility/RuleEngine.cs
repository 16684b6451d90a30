using DorreVan.Common.Utility.Rules;
using DorreVan.Common.Utility.Logging;

namespace DorreVan.Common.Utility
{
    /// <summary>
    /// This class is used to Verify Rules while the Universal Launcher is processing the command to be executed.
    /// </summary>
    public class RuleEngine
    {
    }
}
