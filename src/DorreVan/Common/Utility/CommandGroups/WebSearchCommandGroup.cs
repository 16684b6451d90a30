/*
 * Group returned for text passing the web search test; its name "WEBSEARCH" makes
 * CommandHandlerResolver create a WebSearchCommandHandler.
 */
namespace DorreVan.Common.Utility.CommandGroups
{
    public class WebSearchCommandGroup : CommandGroupBase
    {
        #region ICommandGroup Members

        public override string CommandGroupName
        {
            get { return Constants.WebSearchCommandGroupName; }
        }

        #endregion
    }
}
