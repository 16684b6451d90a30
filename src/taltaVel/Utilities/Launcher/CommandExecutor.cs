/*
 * Prepares command data for the handler already chosen for it, then calls that handler's Execute
 * with the result. Only EXE data is reshaped: scalar data goes through CommandFormatter, while a
 * string array becomes a List<String> holding the formatted program name, followed by one joined
 * argument string when more items were given. Data for any other group passes on as
 * ConvertToArrayIfList leaves it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using taltaVel.Utilities.Launcher.CommandGroups;
using taltaVel.Utilities.Launcher.CommandHandlers;

namespace taltaVel.Utilities.Launcher
{
    public class CommandExecutor
    {
        public void Execute(ref ICommandHandler commandHandler, ref object commandData)
        {
            ULUtilities.ConvertToArrayIfList(ref commandData);

            CommandFormatter commandFormatter = new CommandFormatter();
            if (!ULUtilities.IsStrArray(commandData))
            {
                //Check if the string is quoted, if not quote it.
                Log.Info("commandData is not a String[]");
                // Only EXE data is formatted; other groups receive scalar data unchanged.
                if (commandHandler.CommandGroup.CommandGroupName.Equals(Constants.ExeCommandGroupName))
                {
                    commandFormatter.Format(ref commandData);
                }
            }
            else
            {
                String[] commandDataArray = commandData as String[];
                List<String> commandDataList = new List<String>();

                // A null or empty first element leaves firstLine null, which skips the rebuild and
                // passes the array on unchanged.
                String firstLine = ((commandDataArray != null) && (commandDataArray[0] != String.Empty)) ? commandDataArray[0] : null;

                //Merging all parameters back to one string[0].
                if ((firstLine != null) && (commandHandler.CommandGroup.CommandGroupName.Equals(Constants.ExeCommandGroupName)))
                {
                    object fName = firstLine;

                    commandFormatter.Format(ref fName);
                    // Format may replace the string with a List<String>; both shapes are appended,
                    // so the program name can fill more than one list slot.
                    List<String> result = fName as List<String>;
                    if (result == null)
                    {
                        commandDataList.Add((String) fName);
                    }
                    else
                    {
                        commandDataList.AddRange(result);
                    }

                    String arguments = null;
                    // With a single element no argument entry is added, so the handler receives
                    // only a file name.
                    if (commandDataArray.Length > 1)
                    {
                        for (int i = 1; i < commandDataArray.Length; i++)
                        {
                            // Environment variables are expanded first. Only an argument that has
                            // spaces, has no quotes and names an existing file gets wrapped in
                            // quotes, so "C:\My File.txt" stays one argument.
                            commandDataArray[i] = ULUtilities.ExpandEnvVariablesEx(commandDataArray[i]);
                            if ((commandDataArray[i].IndexOf(Constants.SingleSpaceString) != -1) &&
                                (commandDataArray[i].IndexOf(Constants.QuotesCharacter) == -1))
                            {
                                //Check if given string is a file path,If not ignored and continue.
                                if (File.Exists(commandDataArray[i]))
                                {
                                    commandDataArray[i] = (Constants.QuotesCharacter + commandDataArray[i] +
                                                           Constants.QuotesCharacter);
                                    
                                }
                            }

                            // Each item gets a trailing space, trimmed after the loop; for example
                            // "-a" and "b c" (not an existing file) join to "-a b c", so the
                            // handler cannot tell where one item ended.
                            arguments += commandDataArray[i] + Constants.SingleSpaceString;
                        }

                        if (arguments != null)
                        {
                            arguments = arguments.Trim();
                        }

                        commandDataList.Add(arguments);
                    }
                    // ExeDefaultCommandHandler launches only when it receives a List<String>,
                    // reading index 0 as the file and index 1 as the arguments.
                    commandData = commandDataList;
                }
            }

            commandHandler.Execute(ref commandData);
        }
    }
}
