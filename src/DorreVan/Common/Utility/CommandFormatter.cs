/*
 * Runs command data through CommandParser's environment-variable, quote and file-path passes in
 * that order, each seeing the previous pass's result.
 */
using DorreVan.Common.Utility.Parsers;

namespace DorreVan.Common.Utility
{
    public class CommandFormatter
    {
        public void Format(ref object commandData)
        {
            CommandParser.ParseEnvVars(ref commandData);
            CommandParser.ParseQuotes(ref commandData);
            CommandParser.ParseFilePaths(ref commandData);
        }
    }
}
