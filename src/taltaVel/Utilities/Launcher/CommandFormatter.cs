/*
 * Runs three CommandParser passes in a fixed order on one ref object, each seeing what the
 * previous pass left.
 */
using taltaVel.Utilities.Launcher.Parsers;

namespace taltaVel.Utilities.Launcher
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
