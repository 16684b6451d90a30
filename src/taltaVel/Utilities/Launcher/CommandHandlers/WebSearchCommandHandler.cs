/*
 * Handles WEBSEARCH commands by reading the search text from the first array element or from the
 * data's ToString text. Only exceptions change the shared exit state: they set WebSearchFailed,
 * put the text in front of the exit information, log the failure and rethrow it only when the
 * propagate policy asks for it.
 */
using System;
using taltaVel.Utilities.Launcher.CommandGroups;

namespace taltaVel.Utilities.Launcher.CommandHandlers
{
    public class WebSearchCommandHandler : CommandHandlerBase
    {
        private ICommandGroup _commandGroup;

		public override void Execute(ref object commandData)
        {
            String webSearchStr = null;
            try
            {
                // A null first element, or null data, leaves webSearchStr null without raising an
                // exception.
                if (commandData is string[])
                {
                    if ((commandData as string[])[0] != null)
                    {
                        webSearchStr = (commandData as string[])[0];
                    }
                }
                else if (commandData != null)
                {
                    webSearchStr = commandData.ToString();
                }
            }
            catch(Exception ex)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.WebSearchFailed;
                // An empty string stands in for text that was never read, so the exit information
                // still starts with the "CommandData:" label.
                UniversalLauncher.exitInfo = Constants.CommandDataStr + ((webSearchStr != null) ? webSearchStr : String.Empty) + Constants.SingleSpaceString + Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error((UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + ex));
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
