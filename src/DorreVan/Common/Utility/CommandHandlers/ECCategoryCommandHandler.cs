/*
 * Navigates to an EC category named by the command text, which is taken from element 0 of a string
 * array or from ToString of other data. Every failure sets UniversalLauncher.exitCode to
 * ECCategoryNavFailed, prepends the text to exitInfo and logs. The "Propagate Policy" result then
 * decides whether a wrapped exception leaves Execute or the failure stays only in those fields.
 */
using System;
using DorreVan.Common.Utility.Logging;
using DorreVan.Common.Utility.CommandGroups;

namespace DorreVan.Common.Utility.CommandHandlers
{
    public class ECCategoryCommandHandler : CommandHandlerBase
    {
        #region ICommandHandler Members
        private ICommandGroup _commandGroup;

        public override void Execute(ref object commandData)
        {
            string executionString = null;
            try
            {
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

                // A null executionString throws here and is reported as ECCategoryNavFailed. Text
                // without the protocol does nothing and still counts as success.
                if (executionString.IndexOf(Constants.ECCategoryProtocol) != -1)
                {
                    string categoryString = executionString.Replace(Constants.ECCategoryProtocol, Constants.SingleSpaceString).Trim();
                    ULUtilities.GotoECCategory(categoryString);
                }
            }
            catch (Exception e)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.ECCategoryNavFailed;
                // New details go in front, so exitInfo reads newest first, one entry per line.
                UniversalLauncher.exitInfo = Constants.CommandDataStr + (executionString != null ? executionString : string.Empty)
                    + Constants.SingleSpaceString + System.Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + e);
                bool reThrow = Log.HandleException(e, "Propagate Policy");
                if (reThrow == true)
                {
                    Log.Info("Throwing Exception...Exit Info:" + UniversalLauncher.ExitInfo);
                    // The message joins the code, exitInfo and the original message with colons,
                    // starting with 8011.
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
