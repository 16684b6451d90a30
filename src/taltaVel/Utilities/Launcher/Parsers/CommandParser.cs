/*
 * Static helpers that reshape launch command data in place through a ref Object, so a step can
 * change the value's type. Environment-variable expansion turns the value into a string, and file
 * resolution turns it into a list holding a path and its arguments. The string work is done by
 * extension methods such as ExpandEnvVariablesEx and FileResolver.
 */
using System;
using System.Collections.Generic;

namespace taltaVel.Utilities.Launcher.Parsers
{
    public class CommandParser
    {
        public static void ParseEnvVars(ref Object commandData)
        {
            // For a list, only the first element is expanded and the rest are dropped; an empty
            // list becomes an empty string.
            if (commandData is List<string>)
            {
                List<string> commandList = (List<string>)commandData;
                if (commandList.Count > 0)
                {
                    commandData = commandList[0].ExpandEnvVariablesEx();
                }
                else 
                {
                    commandData = System.String.Empty;
                }
            }
            else
            {
                commandData = commandData.ToString().ExpandEnvVariablesEx();
            }
        }

        public static void ParseQuotes(ref Object commandData)
        {
            Int32 quotesCount = commandData.ToString().CharCountOf(Constants.QuotesCharacter);
            // An odd count of quote characters, for example 3, points to an unclosed quote. It is
            // only logged, and commandData is left as it was.
            if (quotesCount != 0 && quotesCount % 2 != 0)
            {
                Log.Info("Throwing Argument Exception because count % 2 != 0-" + Constants.MissingQuotesMessage);
            }
        }

        public static List<String> ParsePathExtensions(ref Object commandData)
        {
            String inputString = null;

            if (commandData.IsStrArray())
            {
                inputString = ((String[])commandData)[0];
            }
            else
            {
                inputString = commandData.ToString();
            }

            return inputString.GetPathExtensions();
        }

        public static void ParseFilePaths(ref Object commandData)
        {
            List<String> inputSplitOutputs = new List<String>();

            String filePath;
            String fileArguments;

            commandData.ToString().FileResolver(out filePath, out fileArguments);

            // If no path resolves, commandData keeps its old value. Otherwise blank arguments are
            // left out, so the list holds one or two entries.
            if (filePath != null)
            {
                inputSplitOutputs.Add(filePath);
                if (fileArguments != null && fileArguments.Trim() != Constants.EmptyString)
                {
                    inputSplitOutputs.Add(fileArguments);
                }
                commandData = inputSplitOutputs;
            }
        }
    }
}
