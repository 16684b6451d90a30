using DorreVan.Common.Utility.Rules;

namespace DorreVan.Common.Utility
{
    /// <summary>
    /// This class exposes the method to validate Security Rules.
    /// </summary>
    public class SecurityValidator
    {
        
        /// <summary>
        /// Method to validate security of the Universal Launcher.
        /// </summary>
        /// <param name="commandData">Takes in the incoming UL command to be evaluated</param>
        /// <returns></returns>
        public static bool Validate( ref object commandData )
        {
            // A fresh SecurityRules per call, because Run keeps the command in an instance field.
            // The result is false as soon as one rule fails, unless the logger rethrows.
            SecurityRules securityRules = new SecurityRules();
            return securityRules.Run(ref commandData);
        }

    }
}
