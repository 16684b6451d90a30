/*
 * Group returned for text passing the HLP search test; its name "HLPSEARCH" makes
 * CommandHandlerResolver create an HlpSearchCommandHandler.
 */
namespace DorreVan.Common.Utility.CommandGroups
{
    public class HlpSearchCommandGroup : CommandGroupBase
    {
        #region ICommandGroup Members

        public override string CommandGroupName
        {
            get { return Constants.HlpSearchCommandGroupName; }
        }

        #endregion
    }
}
