using System;
using System.IO;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security;
using System.Reflection;

namespace taltaVel.Utilities.Launcher.Rules
{
    /// <summary>
    /// Every check records exit code 8005 and prepends its own message to ExitInfo before returning
    /// false.
    /// </summary>
    public class SecurityRules : IRule
    {
        private Object command;

        #region SecurityRules
        /// <summary>
        /// Run the rule engine
        /// </summary>
        /// <param name="commandData"></param>
        /// <returns>True for valid workflow. False, otherwise</returns>
        public Boolean Run(ref Object commandData)
        {
            command = commandData;

            // The && chain stops at the first failing rule, so ExitInfo holds only that rule's
            // message.
            Boolean rulesSatisfied =
                    ULFileReadPermissionRule() &&
                    ULEnvironmentReadPermissionRule() &&
                    ULMyComputerZonePermissionRule();
            
            return rulesSatisfied;
        }

        /// <summary>
        /// Rule to check File Read permissions
        /// </summary>
        /// <returns>true if the rule passes, false otherwise</returns>
        public Boolean ULFileReadPermissionRule()
        {
            // Starts with no access; setting AllLocalFiles to Read then asks for read access to
            // local files only.
            FileIOPermission fileReadPermission = new FileIOPermission(PermissionState.None);
            fileReadPermission.AllLocalFiles = FileIOPermissionAccess.Read;
            try 
            {
                fileReadPermission.Demand();
            }
            catch (SecurityException se) 
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.SecurityRulesFailed;
                UniversalLauncher.exitInfo = Constants.FileReadPermFail + System.Environment.NewLine + UniversalLauncher.exitInfo;
                // HandleException always returns false in the shown logger, so this returns false
                // rather than rethrowing.
                Boolean reThrow = Log.HandleException(se, MethodBase.GetCurrentMethod().DeclaringType);
                if (reThrow)
                { throw; }
                else
                { return false; }
            }
            return true;
        }

        /// <summary>
        /// Rule to check Environment permissions
        /// </summary>
        /// <returns>true if the rule passes, false otherwise</returns>
        public Boolean ULEnvironmentReadPermissionRule()
        {
            EnvironmentPermission environmentReadPermission = new EnvironmentPermission(PermissionState.Unrestricted);
            try
            {
                environmentReadPermission.Demand();
            }
            catch (SecurityException se)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.SecurityRulesFailed;
                UniversalLauncher.exitInfo = Constants.EnvReadPermFail + System.Environment.NewLine + UniversalLauncher.exitInfo;
                Boolean reThrow = Log.HandleException(se, MethodBase.GetCurrentMethod().DeclaringType);
                if (reThrow)
                { throw; }
                else
                { return false; }
            }
            return true;
        }

        /// <summary>
        /// Rule to check permissions to access the file system 
        /// </summary>
        /// <returns>true if the rule passes, false otherwise></returns>
        public Boolean ULMyComputerZonePermissionRule()
        {
            // The demand succeeds only if every caller in the stack comes from the MyComputer
            // zone.
            ZoneIdentityPermission myComputerZonePermission=new ZoneIdentityPermission(SecurityZone.MyComputer);
            try
            {
                myComputerZonePermission.Demand();
            }
            catch (SecurityException se)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.SecurityRulesFailed;
                UniversalLauncher.exitInfo = Constants.MyCompZonePermFail + System.Environment.NewLine + UniversalLauncher.exitInfo;
                Boolean reThrow = Log.HandleException(se, MethodBase.GetCurrentMethod().DeclaringType);
                if (reThrow)
                { throw; }
                else
                { return false; }
            }
            return true;
        }
        #endregion SecurityRules
    }
}
