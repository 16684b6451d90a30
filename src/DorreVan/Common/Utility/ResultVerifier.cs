using DorreVan.Common.Utility.Logging;

namespace DorreVan.Common.Utility
{
    /// <summary>
    /// This class verifies the result for the launched process and exits with a meaningful exit code.
    /// </summary>
    public class ResultVerifier
    {
    }
}
