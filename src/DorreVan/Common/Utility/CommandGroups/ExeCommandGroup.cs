/*
 * Fallback group when no other test passes; its name "EXE" selects ExeDefaultCommandHandler and
 * turns on CommandExecutor's formatting.
 */
namespace DorreVan.Common.Utility.CommandGroups
{
    public class ExeCommandGroup : CommandGroupBase
    {
        #region ICommandGroup Members

        public override string CommandGroupName
        {
            get { return Constants.ExeCommandGroupName; }
        }

        #endregion
    }
}
