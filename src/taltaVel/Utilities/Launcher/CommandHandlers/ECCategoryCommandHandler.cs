using System;
using taltaVel.Utilities.Launcher.CommandGroups;

namespace taltaVel.Utilities.Launcher.CommandHandlers
{
    public class ECCategoryCommandHandler : CommandHandlerBase
    {
        private ICommandGroup _commandGroup;

		public override void Execute(ref object commandData)
        {
            String ecCat = null;
            try
            {
                if (commandData is string[])
                {
                    if ((commandData as string[])[0] != null)
                    {
                        ecCat = (commandData as string[])[0];
                    }
                }
                else if (commandData != null)
                {
                    ecCat = commandData.ToString();
                }

                // Null ecCat makes IndexOf throw, which ends in the catch below.
                if (ecCat.IndexOf(Constants.ECCategoryProtocol) != -1)
                {
                    String categoryString = ecCat.Replace(Constants.ECCategoryProtocol, Constants.SingleSpaceString).Trim();
                    ULUtilities.GotoECCategory(categoryString);
                }
            }
            catch (Exception ex)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.ECCategoryNavFailed;
                // The command text is put in front of any exit information already recorded, so
                // earlier details stay below it.
                UniversalLauncher.exitInfo = Constants.CommandDataStr + ((ecCat != null) ? ecCat : String.Empty) + Constants.SingleSpaceString + Environment.NewLine + UniversalLauncher.exitInfo;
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
