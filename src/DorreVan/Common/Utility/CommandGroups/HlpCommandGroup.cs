/*
 * Group returned for text passing the HLP test; its name "HLP" makes CommandHandlerResolver create
 * an HlpCommandHandler.
 */
namespace DorreVan.Common.Utility.CommandGroups
{
    public class HlpCommandGroup : CommandGroupBase
    {
        #region ICommandGroup Members

        public override string CommandGroupName
        {
            get { return Constants.HlpCommandGroupName; }
        }

        #endregion
    }
}
