/*
 * Picks the command group from the first line of the command data: the first element of an array,
 * otherwise the data's ToString text, trimmed. The ULUtilities tests run in a fixed order and the
 * first match wins; a line that none of them accepts is treated as an EXE command.
 */
using System;
using taltaVel.Utilities.Launcher.CommandGroups;

namespace taltaVel.Utilities.Launcher
{
    public class CommandGroupResolver
    {
        public ICommandGroup Resolve(ref object commandData)
        {
            ULUtilities.ConvertToArrayIfList(ref commandData);

            String firstLine = null;
            if (commandData is string[])
            {
                String[] commandDataArray = commandData as String[];
                firstLine = commandDataArray[0];
            }
            else
            {
                firstLine = commandData.ToString();
            }
            firstLine = firstLine.Trim();

            // Order matters wherever two tests could accept the same line. Null command data
            // throws at the ToString call above.
            if (ULUtilities.IsHLPGroup(firstLine))
            {
                return new HlpCommandGroup();
            }
            if (ULUtilities.IsHLPSearchGroup(firstLine))
            {
                return new HlpSearchCommandGroup();
            }
            if (ULUtilities.IsWebSearchGroup(firstLine))
            {
                return new WebSearchCommandGroup();
            }
            if (ULUtilities.IsECCategoryGroup(firstLine))
            {
                return new ECCategoryCommandGroup();
            }
            if (ULUtilities.IsWebUrlGroup(firstLine))
            {
                return new WebUrlCommandGroup();
            }
            return new ExeCommandGroup();
        }
    }
}
