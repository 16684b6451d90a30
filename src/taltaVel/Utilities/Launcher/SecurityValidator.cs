/*
 * Runs the security rules on a new SecurityRules object and returns their combined result, passing
 * commandData through by reference.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;

using taltaVel.Utilities.Launcher.Rules;


namespace taltaVel.Utilities.Launcher
{
    public class SecurityValidator
    {
        public static bool Validate(ref Object commandData)
        {
            SecurityRules secRules = new SecurityRules();
            return secRules.Run(ref commandData);
        }
    }
}
