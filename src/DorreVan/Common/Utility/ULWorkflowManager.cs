/*
 * Runs one command through a fixed pipeline: security validation, command group resolution,
 * handler resolution, then execution. Each stage feeds the next, so the data checked by
 * SecurityValidator is what the group resolver sees, and the resolved group is what picks the
 * handler. The method either returns true or throws SecurityException or ArgumentNullException.
 */
namespace DorreVan.Common.Utility
{
    using DorreVan.Common.Utility.Logging;
    using System;
    using System.Resources;
    using System.Security;

    public class ULWorkflowManager
    {
        internal bool ExecuteWorkflow(ref object commandData)
        {
            if (commandData != null)
            {
                // Validation must come before resolution; on failure the exception text embeds the
                // first element when commandData is a string array, otherwise its ToString result.
                if (!SecurityValidator.Validate(ref commandData))
                {
                    Log.Info("SecurityValidator.Validate(ref commandData) returned false, throwing SecurityException...");
                    throw new SecurityException(UniversalLauncher.ExitCode + Constants.ColonString + Constants.SecurityErrorMessage + (ULUtilities.IsStrArray(commandData) ? (commandData as string[])[0] : commandData.ToString()) + Constants.ColonString + UniversalLauncher.ExitInfo);
                }
                CommandGroupResolver resolver = new CommandGroupResolver();
                DorreVan.Common.Utility.CommandGroups.ICommandGroup commandGroup = resolver.Resolve(ref commandData);
                CommandHandlerResolver resolver2 = new CommandHandlerResolver();
                DorreVan.Common.Utility.CommandHandlers.ICommandHandler handler = resolver2.Resolve(ref commandGroup);
                CommandExecutor executor = new CommandExecutor();
                // Both arguments go by ref, so the executor may replace the handler or the command
                // data.
                executor.Execute(ref handler, ref commandData);
                return true;
            }
            // For null input this sets exit code 8002 and puts the null-argument message
            // in front of the existing exitInfo.
            UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.InvalidArgs;
            UniversalLauncher.exitInfo = Constants.NullArgumentMessage + Environment.NewLine + UniversalLauncher.exitInfo;
            Log.Info("commandData is null, throwing ArgumentNullException with these details... " + UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo);
            throw new ArgumentNullException(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo);
        }
    }
}
