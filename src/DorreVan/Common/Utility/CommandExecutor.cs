/*
 * Prepares command data for the chosen handler and then runs it. For the EXE group, a string array
 * is rebuilt into a List<string>. Its first entry is the formatted file name, and when there are
 * extra elements its last entry is one argument string. Other data is formatted in place. Data for
 * other groups, or an array with an empty first element, reaches the handler unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorreVan.Common.Utility.CommandHandlers;
using DorreVan.Common.Utility.Logging;

namespace DorreVan.Common.Utility
{
    public class CommandExecutor
    {
        public void Execute(ref ICommandHandler commandHandler, ref object commandData)
        {
            ULUtilities.ConvertToArrayIfList(ref commandData);
            CommandFormatter formatter = new CommandFormatter();

            if (!ULUtilities.IsStrArray(commandData))
            {
                if (Log.IsInfoEnabled)
                {
                    Log.Info("commandData is not a String[]");
                }

                // Non-array data is formatted only for the EXE group; other groups receive it as
                // it came.
                if (commandHandler.CommandGroup.CommandGroupName.Equals(Constants.ExeCommandGroupName))
                {
                    formatter.Format(ref commandData);
                }
            }
            else
            {
                string[] cData = commandData as string[];
                List<string> executeParams = new List<string>();
                // An empty first element leaves fileName null, so commandData stays a string[] and
                // ExeDefaultCommandHandler returns without launching.
                string fileName = (cData != null && cData[0] != "") ? cData[0] : null;

                if (fileName != null && commandHandler.CommandGroup.CommandGroupName.Equals(Constants.ExeCommandGroupName))
                {
                    object fileData = fileName;
                    formatter.Format(ref fileData);

                    // Format may hand back a single string or a List<string>; both shapes land in
                    // executeParams, whose entry 0 the EXE handler launches.
                    List<string> formattedData = fileData as List<string>;
                    if (formattedData == null)
                    {
                        executeParams.Add((string)fileData);
                    }
                    else
                    {
                        executeParams.AddRange(formattedData);
                    }

                    string arguments = null;
                    if (cData.Length > 1)
                    {
                        for (int index = 1; index < cData.Length; index++)
                        {
                            // Environment variables are expanded first, so the File.Exists test
                            // sees the expanded text. An argument with a space and no quotes is
                            // quoted only when it names an existing file. For example, C:\My
                            // Docs\a.txt becomes "C:\My Docs\a.txt".
                            cData[index] = ULUtilities.ExpandEnvVariablesEx(cData[index]);
                            if (cData[index].IndexOf(Constants.SingleSpaceString) != -1
                                && cData[index].IndexOf(Constants.QuotesCharacter) == -1
                                && File.Exists(cData[index]))
                            {
                                cData[index] = Constants.QuotesCharacter + cData[index] + Constants.QuotesCharacter;
                            }
                            // Each argument gets a trailing space that the Trim below removes, so
                            // {"app.exe", "-a", "b"} yields "-a b".
                            arguments = arguments + cData[index] + Constants.SingleSpaceString;
                        }

                        if (arguments != null)
                        {
                            arguments = arguments.Trim();
                        }
                        executeParams.Add(arguments);
                    }

                    // Replacing commandData is what the EXE handler checks for, since only a
                    // List<string> gets launched.
                    commandData = executeParams;
                }
            }

            commandHandler.Execute(ref commandData);
        }
    }
}
