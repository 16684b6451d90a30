using System;
using System.Security;
using System.Security.Permissions;
using DorreVan.Common.Utility.Logging;
using System.Reflection;

namespace DorreVan.Common.Utility.Rules
{
    /// <summary>
    /// This is a custom class to provide abstraction for Security Bsaed Rules.
    /// </summary>
    public class SecurityRules : IRule
    {

        private object command;

        /// <summary>
        /// Implemented method from interface to execute the Rules for Security
        /// </summary>
        /// <param name="commandData">Takes in the incoming UL command to be evaluated</param>
        /// <returns></returns>
        public bool Run(ref object commandData)
        {
            command = commandData;

            // && stops at the first failing rule, so only that rule's message is prepended. Every
            // rule uses exit code 8005.
            bool result = ULFileReadPermissionRule() && ULEnvironmentReadPermissionRule() && ULMyComputerZonePermissionRule();
            return result;
        }

        /// <summary>
        /// Rule to check whether the Universal Launcher has read(file system) permissions 
        /// </summary>
        /// <returns>returns true is goes fine, otherwise throws exception.</returns>
        public bool ULFileReadPermissionRule()
        {
            FileIOPermission fileReadPermission = new FileIOPermission(PermissionState.None);
            fileReadPermission.AllLocalFiles = FileIOPermissionAccess.Read;

            try
            {
                // Demand checks every caller on the stack, not just this assembly. Any caller
                // without the grant raises SecurityException.
                fileReadPermission.Demand();
            }
            catch (SecurityException soex)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.SecurityRulesFailed;
                UniversalLauncher.exitInfo = Constants.FileReadPermFail + Environment.NewLine + UniversalLauncher.exitInfo;

                // Log the exception, check whether to re-throw the exception or not.
                bool reThrow = Log.HandleException(soex, MethodInfo.GetCurrentMethod().DeclaringType);
                if (reThrow)
                {
                    throw;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rule to check whether the Universal Launcher has environment read permissions.
        /// </summary> 
        /// <returns>returns true is goes fine, otherwise throws exception.</returns>
       public bool ULEnvironmentReadPermissionRule()
        {
            EnvironmentPermission envReadPerms = new EnvironmentPermission(PermissionState.Unrestricted);
            try
            {
                // An unrestricted EnvironmentPermission covers all access to all variables, not
                // only reading.
                envReadPerms.Demand();
            }
            catch (SecurityException soex)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.SecurityRulesFailed;
                UniversalLauncher.exitInfo = Constants.EnvReadPermFail + Environment.NewLine + UniversalLauncher.exitInfo;

                // Log the exception, check whether to re-throw the exception or not.
                bool reThrow = Log.HandleException(soex, MethodInfo.GetCurrentMethod().DeclaringType);
                if (reThrow)
                {
                    throw;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        ///  Rule to check wheter all the Universal Launcher commands are runnning under the same Security zone. 
        /// </summary>
        /// <returns>returns true is goes fine, otherwise throws exception.</returns>
        public bool ULMyComputerZonePermissionRule()
        {
            //Since Universal Launcher commands run under Local Machine Command, we will demand ZoneIdentityPermission.MyComputer ZoneId.
            ZoneIdentityPermission zoneIdPerms = new ZoneIdentityPermission(System.Security.SecurityZone.MyComputer);

            try
            {
                // Passes only when every caller on the stack comes from the MyComputer zone. Code
                // loaded from any other zone fails the demand.
                zoneIdPerms.Demand();
            }
            catch (SecurityException soex)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.SecurityRulesFailed;
                UniversalLauncher.exitInfo = Constants.MyCompZonePermFail + Environment.NewLine + UniversalLauncher.exitInfo;

                // Log the exception, check whether to re-throw the exception or not.
                bool reThrow = Log.HandleException(soex, MethodInfo.GetCurrentMethod().DeclaringType);
                if (reThrow)
                {
                    throw;
                }
                return false;
            }
            return true;
        }
    }
}
