using System;
using HelpPane;
using DorreVan.Common.Utility.Logging;
using DorreVan.Common.Utility.CommandGroups;

namespace DorreVan.Common.Utility.CommandHandlers
{
    public class HlpSearchCommandHandler : CommandHandlerBase
    {
        #region ICommandHandler Members
        private ICommandGroup _commandGroup;

        public override void Execute(ref object commandData)
        {
            string helpCommand = null;
            try
            {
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

                // Null text passes the first test and then throws at Replace, ending in
                // HelpSearchFailed. Text that is only the prefix or spaces takes the else branch.
                if (helpCommand != string.Empty && helpCommand.Replace(Constants.HlpSearchProtocol,"").Trim()!=string.Empty)
                {                    
                    HelpPane.HxHelpPane HelpPane = new HelpPane.HxHelpPaneClass();

                    helpCommand = helpCommand.Replace(Constants.HlpSearchProtocol, "").Trim();

                    HelpPane.DisplaySearchResults(helpCommand);

                }
                else
                {
                    // Nothing is thrown here, so empty search text ends quietly with exitCode
                    // unchanged.
                    Log.Info("executeParams==string.Empty, throwing ArgumentException with message :" + Constants.HelpCommandEmpty + "...");
                }

            }
            catch (Exception e)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.HelpSearchFailed;

                UniversalLauncher.exitInfo = Constants.CommandDataStr + (helpCommand != null ? helpCommand : string.Empty)
                    + Constants.SingleSpaceString + System.Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + e.Message +e);
                bool reThrow = Log.HandleException(e, "Propagate Policy");
                if (reThrow == true)
                {
                    Log.Info("Throwing Exception...Exit Info:" + UniversalLauncher.ExitInfo);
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
