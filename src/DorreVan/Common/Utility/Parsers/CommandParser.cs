using System;
using System.Collections.Generic;
using System.IO;
using DorreVan.Common.Utility.Logging;

namespace DorreVan.Common.Utility.Parsers
{
    /// <summary>
    /// This class encapsulates all the functionality and algorithms to handle all types of Command Parsing
    /// </summary>
    public class CommandParser
    {

        /// <summary>
        /// This method is used to expand environment variables if exits in the argument string.. 
        /// </summary>
        /// <param name="commandData">Takes in the argument data, so that environment variables if any are expanded.</param>
        public static void ParseEnvVars(ref object commandData)
        {
            //Parse Environmemnt Variables.   
            if (commandData is List<string>)
            {
                // Only the first list element is expanded and kept. Later elements are dropped,
                // and an empty list becomes an empty string, so commandData is always a string
                // afterwards.
                List<string> tmpData = (List<string>)commandData;
                if (tmpData.Count > 0)
                {
                    commandData = ULUtilities.ExpandEnvVariablesEx(tmpData[0]);
                }
                else
                {
                    commandData = string.Empty;
                }
            }
            else
            {
                // Any other type is expanded through ToString(), so commandData must not be null
                // here.
                commandData = ULUtilities.ExpandEnvVariablesEx(commandData.ToString());
            }
        }

        /// <summary>
        /// This method validates that whether the argument string is having matching quotes
        /// </summary>
        /// <param name="commandData">Argument data to be checked for occurances of quotes</param>
        public static void ParseQuotes(ref object commandData)
        {
            //to Parse quoted String.  
            int quotesCount = ULUtilities.CharCountOf(commandData.ToString(), Constants.QuotesCharacter);
            // An odd number of quotes is only logged; the command continues unchanged.
            if (quotesCount != 0 && ((quotesCount % 2) != 0))
            {
                Log.Info("Throwing Argument Exception because count % 2 != 0-" + Constants.MissingQuotesMessage);
            }
        }


        /// <summary>
        /// This method is used to parse the path extensions and it's values are stored in a List<string>.
        /// </summary>
        /// <param name="commandData">Argument passed which has path extensions.</param>
        /// <returns></returns>
        public static List<string> ParsePathExtensions(ref object commandData)
        {
            string data = null;
            List<string> pathExts = null;
            // A string array contributes only its first element.
            if (ULUtilities.IsStrArray(commandData))
            {
                data = (((string[])commandData)[0]);
            }
            else
            {
                data = commandData.ToString();
            }

            pathExts = ULUtilities.GetPathExtensions(data);

            return pathExts;
        }

        /// <summary>
        /// This method is used for to Parse argument resolve for File Paths while executing the Workflow.
        /// </summary>
        /// <param name="commandData">Argument corresponding to arguments to be executed.</param>
        public static void ParseFilePaths(ref object commandData)
        {
            List<string> fileData = new List<string>();
            string file_path = null, file_args = null;

            // FileResolver throws FileNotFoundException with exit code 8003 or 8006 when nothing
            // resolves or the resolved file is missing.
            ULUtilities.FileResolver(commandData.ToString(), out file_path, out file_args);

            //If valid path is there append to the existing path
            if (file_path != null)
            {
                fileData.Add(file_path);

                //If valid arguments are there append to the existing path
                if (file_args != null && file_args.Trim() != Constants.EmptyString)
                {
                    fileData.Add(file_args);
                }

                //Now assign the normalized command data to the commandData to return.
                commandData = fileData;
            }
        }
    }
}
