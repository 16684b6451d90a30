/*
 * Shows a help task named by the command text, which is taken from element 0 of a string array or
 * from ToString of other data. The text is passed unchanged to a new HxHelpPane object's
 * DisplayTask. Every failure, the empty-text ArgumentException included, sets exitCode to
 * HelpLaunchFailed, prepends the text to exitInfo and logs.
 */
using System;
using HelpPane;
using DorreVan.Common.Utility.Logging;
using DorreVan.Common.Utility.CommandGroups;

namespace DorreVan.Common.Utility.CommandHandlers
{
    public class HlpCommandHandler : CommandHandlerBase
    {
        #region ICommandHandler Members
        private ICommandGroup _commandGroup;

        public override void Execute(ref object commandData)
        {
            string helpCommand = null ;
            try
            {
                // An empty string array throws IndexOutOfRangeException here, which the catch
                // turns into HelpLaunchFailed.
                if (commandData is string[])
                {
                    if ((commandData as string[])[0] != null)
                    {
                        helpCommand = (commandData as string[])[0];
                    }
                }
                else if (commandData != null)
                {
                    helpCommand = commandData.ToString();
                }

                // Null or the empty string raises ArgumentException, which leads to
                // HelpLaunchFailed.
                if (!string.IsNullOrEmpty(helpCommand))
                {
                    
                    // A new help pane object is created for every call, and the text is passed
                    // with nothing stripped.
                    HelpPane.HxHelpPane HelpPane = new HelpPane.HxHelpPaneClass();
                    HelpPane.DisplayTask(helpCommand);

                }
                else
                {
                    Log.Info("executeParams==string.Empty, throwing ArgumentException with message:" + Constants.HelpCommandEmpty + "...");
                    throw new ArgumentException(Constants.HelpCommandEmpty);
                }
            }
            catch (Exception e)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.HelpLaunchFailed;

                // New details go in front of earlier exitInfo, separated by a line break.
                UniversalLauncher.exitInfo = Constants.CommandDataStr + (helpCommand != null ? helpCommand : string.Empty)
                    + Constants.SingleSpaceString + System.Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + e);
                bool reThrow = Log.HandleException(e, "Propagate Policy");
                // If the "Propagate Policy" returns false, the failure lives only in exitCode and
                // exitInfo and Execute returns normally. If it returns true, the thrown message
                // starts with 8007.
                if (reThrow == true)
                {
                    Log.Info("Execution failed, throwing Exception...");
                    throw new Exception(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + e.Message);
                }
            }

           
        }

        public override ICommandGroup CommandGroup
        {
            get { return _commandGroup; }
            set { _commandGroup = value; }
        }

        #endregion
    }
}
