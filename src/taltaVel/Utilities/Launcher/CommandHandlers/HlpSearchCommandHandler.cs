using System;
using taltaVel.Utilities.Launcher.CommandGroups;
using HelpPane;

namespace taltaVel.Utilities.Launcher.CommandHandlers
{
    public class HlpSearchCommandHandler : CommandHandlerBase
    {
        private ICommandGroup _commandGroup;

		public override void Execute(ref object commandData)
        {
            String helpSearchStr = null;
            try
            {
                if (commandData is string[])
                {
                    if ((commandData as string[])[0] != null)
                    {
                        helpSearchStr = (commandData as string[])[0];
                    }
                }
                else if(commandData != null)
                {
                    helpSearchStr = commandData.ToString();
                }

                if (helpSearchStr != String.Empty && helpSearchStr.Replace(Constants.HlpSearchProtocol, "").Trim() != String.Empty)
                {
                    IHxHelpPane hxhelppane = new HxHelpPaneClass();
                    // The stripped text is stored back, so the catch reports the stripped text if
                    // the display call fails.
                    helpSearchStr = helpSearchStr.Replace(Constants.HlpSearchProtocol, "").Trim();
                    hxhelppane.DisplaySearchResults(helpSearchStr);
                }
                else
                {
                    Log.Info("executeParams==string.Empty, throwing ArgumentException with message :" + Constants.HelpCommandEmpty + "...");
                }
            }
            catch (Exception ex)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.HelpSearchFailed;
                // The search text, or an empty string, is put in front of any existing exit
                // information.
                UniversalLauncher.exitInfo = Constants.CommandDataStr + ((helpSearchStr != null) ? helpSearchStr : String.Empty) + Constants.SingleSpaceString + Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error((UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + ex.Message + ex));
                Boolean reThrow = Log.HandleException(ex, "Propagate Policy");
                if (reThrow)
                {
                    Log.Info("Throwing Exception...Exit Info:" + UniversalLauncher.ExitInfo);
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
