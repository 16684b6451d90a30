/*
 * Shows a help task for HLP commands through the HelpPane COM component. The help command is the
 * first array element or the data's ToString text. Null or empty text is turned into an
 * ArgumentException, so every failure, including that one, goes through one catch. The catch sets
 * HelpLaunchFailed in the shared exit state and rethrows only when the propagate policy asks for
 * it.
 */
using System;
using taltaVel.Utilities.Launcher.CommandGroups;
using HelpPane;

namespace taltaVel.Utilities.Launcher.CommandHandlers
{
    public class HlpCommandHandler : CommandHandlerBase
    {
        private ICommandGroup _commandGroup;

        public override void Execute(ref object commandData)
        {
            String helpCommand = null;
            try
            {
                if(commandData is string[])
                {
                    if ((commandData as string[])[0] != null)
                    {
                        helpCommand = (commandData as string[])[0];
                    }
                }
                else if(commandData != null)
                {
                    helpCommand = commandData.ToString();
                }

                // Null fails this test like the empty string, so DisplayTask never receives null.
                if(!String.IsNullOrEmpty(helpCommand))
                {
                    // A new help pane object is created on each call and is given the command text
                    // as it was passed in.
                    IHxHelpPane hxhelppane = new HxHelpPaneClass();
                    hxhelppane.DisplayTask(helpCommand);
                }
                else
                {
                    Log.Info("executeParams==string.Empty, throwing ArgumentException with message:" + Constants.HelpCommandEmpty + "...");
                    // This exception is caught by the handler's own catch below, so empty input is
                    // reported as HelpLaunchFailed with empty command text.
                    throw new ArgumentException(Constants.HelpCommandEmpty);
                }
            }
            catch (Exception ex)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.HelpLaunchFailed;
                // The command text, or an empty string when there is none, is put in front of any
                // existing exit information.
                UniversalLauncher.exitInfo = Constants.CommandDataStr + ((helpCommand != null) ? helpCommand : String.Empty) + Constants.SingleSpaceString + Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error((UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + ex));
                Boolean reThrow = Log.HandleException(ex, "Propagate Policy");
                if (reThrow)
                {
                    Log.Info("Execution failed, throwing Exception...");
                    // The rethrown exception carries the exit code and exit information joined
                    // with colons, followed by the original message.
                    throw new Exception(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + ex.Message);
                }
            }
        }

        public override ICommandGroup CommandGroup
        {
            get { return _commandGroup; }
            set { _commandGroup = value; }
        }
    }
}
