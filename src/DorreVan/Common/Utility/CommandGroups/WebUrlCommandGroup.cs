/*
 * Group returned for text passing the web URL test; its name "WEBURL" makes CommandHandlerResolver
 * create a WebUrlCommandHandler.
 */
namespace DorreVan.Common.Utility.CommandGroups
{
    public class WebUrlCommandGroup : CommandGroupBase
    {
        #region ICommandGroup Members

        public override string CommandGroupName
        {
            get { return Constants.WebUrlCommandGroupName; }
        }

        #endregion
    }
}
