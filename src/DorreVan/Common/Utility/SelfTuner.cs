namespace DorreVan.Common.Utility
{
    /// <summary>
    /// Class to provide self tunning abilitity to the Universal Launcher.
    /// </summary>
    public class SelfTuner
    {
    }
}
