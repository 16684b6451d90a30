/*
 * Names the group "ECCATEGORY", which CommandHandlerResolver maps to ECCategoryCommandHandler.
 */
namespace taltaVel.Utilities.Launcher.CommandGroups
{
    public class ECCategoryCommandGroup : CommandGroupBase
    {
        public override string CommandGroupName
        {
            get { return Constants.ECCategoryCommandGroupName; }
        }
    }
}
