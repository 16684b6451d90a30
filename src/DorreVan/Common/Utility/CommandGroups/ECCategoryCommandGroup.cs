/*
 * Group returned for text passing the EC category test; its name "ECCATEGORY" makes
 * CommandHandlerResolver create an ECCategoryCommandHandler.
 */
namespace DorreVan.Common.Utility.CommandGroups
{
    public class ECCategoryCommandGroup : CommandGroupBase
    {

        #region ICommandGroup Members

        public override string CommandGroupName
        {
            get { return Constants.ECCategoryCommandGroupName; }
        }

        #endregion
    }
}
