/*
 * Takes the command text from element 0 of a string array or from ToString of other data. The text
 * is then used only in the failure report, and Execute starts no search.
 */
using System;
using DorreVan.Common.Utility.Logging;
using DorreVan.Common.Utility.CommandGroups;

namespace DorreVan.Common.Utility.CommandHandlers
{
    public class WebSearchCommandHandler : CommandHandlerBase
    {

        #region ICommandHandler Members
        private ICommandGroup _commandGroup;

        public override void Execute(ref object commandData)
        {
            string executionString = null;
            try
            {
                // An empty string array throws IndexOutOfRangeException at the index, and a
                // ToString override can throw too; both reach the catch.
                if (commandData is string[])
                {
                    if ((commandData as string[])[0] != null)
                    {
                        executionString = (commandData as string[])[0];
                    }
                }
                else if (commandData != null)
                {
                    executionString = commandData.ToString();
                }

            }
            catch (Exception e)
            {
                // Failures set 8009, prepend the text to exitInfo and log; a wrapped exception
                // leaves Execute only when the "Propagate Policy" asks for it.
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.WebSearchFailed;

                // executionString is still null when the failure came before it was set, so an
                // empty string is recorded.
                UniversalLauncher.exitInfo = Constants.CommandDataStr + (executionString != null ? executionString : string.Empty)
                    + Constants.SingleSpaceString + System.Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + e);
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
