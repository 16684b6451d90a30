/*
 * Turns a resolved command group into a new handler for it by switching on the group name. Each
 * handler gets the group it came from, so CommandExecutor can later read the group name through
 * the handler.
 */
using taltaVel.Utilities.Launcher.CommandGroups;
using taltaVel.Utilities.Launcher.CommandHandlers;

namespace taltaVel.Utilities.Launcher
{
    public class CommandHandlerResolver
    {
        public ICommandHandler Resolve(ref ICommandGroup commandGroup)
        {
            ICommandHandler commandHandler = null;
            // The case labels are literals that must match the names in Constants exactly. A name
            // with no case returns null, and CommandExecutor would then fail as soon as it reads
            // the handler's CommandGroup.
            switch(commandGroup.CommandGroupName)
            {
                case "EXE":
                    commandHandler = new ExeDefaultCommandHandler();
                    commandHandler.CommandGroup = commandGroup;
                    break;

                case "HLP":
                    commandHandler = new HlpCommandHandler();
                    commandHandler.CommandGroup = commandGroup;
                    break;

                case "HLPSEARCH":
                    commandHandler = new HlpSearchCommandHandler();
                    commandHandler.CommandGroup = commandGroup;
                    break;

                case "WEBSEARCH":
                    commandHandler = new WebSearchCommandHandler();
                    commandHandler.CommandGroup = commandGroup;
                    break;

                case "WEBURL":
                    commandHandler = new WebUrlCommandHandler();
                    commandHandler.CommandGroup = commandGroup;
                    break;

                case "ECCATEGORY":
                    commandHandler = new ECCategoryCommandHandler();
                    commandHandler.CommandGroup = commandGroup;
                    break;   
            }
            return commandHandler;
        }
    }
}
