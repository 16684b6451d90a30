/*
 * Creates a new handler for a group by switching on the group's name, and stores the group on that
 * handler. CommandExecutor later reads the group back through commandHandler.CommandGroup. Each
 * call returns a fresh handler instance.
 */
using DorreVan.Common.Utility.CommandGroups;
using DorreVan.Common.Utility.CommandHandlers;


namespace DorreVan.Common.Utility
{
    public class CommandHandlerResolver
    {
        public ICommandHandler Resolve(ref ICommandGroup commandGroup)
        {
            ICommandHandler cmdHandler = null;

            // The case labels repeat the Constants group names as literals and must match them
            // exactly, case included; an unmatched name skips every case and Resolve returns null.
            switch (commandGroup.CommandGroupName)
            {
                case "EXE":
                    cmdHandler = new ExeDefaultCommandHandler();
                    cmdHandler.CommandGroup = commandGroup;
                    break;
                case "HLP":
                    cmdHandler = new HlpCommandHandler();
                    cmdHandler.CommandGroup = commandGroup;
                    break;
                case "HLPSEARCH":
                    cmdHandler = new HlpSearchCommandHandler();
                    cmdHandler.CommandGroup = commandGroup;
                    break;
                case "WEBSEARCH":
                    cmdHandler = new WebSearchCommandHandler();
                    cmdHandler.CommandGroup = commandGroup;
                    break;
                case "WEBURL":
                    cmdHandler = new WebUrlCommandHandler();
                    cmdHandler.CommandGroup = commandGroup;
                    break;
                    case "ECCATEGORY":
                    cmdHandler = new ECCategoryCommandHandler();
                    cmdHandler.CommandGroup = commandGroup;
                    break;
            }
            return cmdHandler;
        }

    }
}
