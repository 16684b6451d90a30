using System.Security;
using System.Security.Permissions;


namespace taltaVel.Utilities.Launcher
{
    /// <summary>
    /// Holds no rules itself; the checks are in SecurityRules.
    /// </summary>
    public class RuleEngine
    {
        #region RuleEngine
        /// <summary>
        /// Default constructor for the RuleEngine class
        /// </summary>
        public RuleEngine() { }
        #endregion RuleEngine
    }

}
