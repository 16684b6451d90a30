using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;
using System.Net;
using System.Configuration;
using DorreVan.Common.Utility.Logging;

namespace DorreVan.Common.Utility

{
    /// <summary>
    /// Class to encapsulate all the library methods required for Universal Launcher
    /// </summary>
    public class ULUtilities

    {

        #region Member variables

        /// <summary>
        /// Show state used to display the launched window normally.
        /// </summary>
        const uint SW_NORMAL = 1;

        /// <summary>
        /// Native shell method used to launch a file with the given shell execute information.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = true)]
        public static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);

        /// <summary>
        /// Structure which are used to send shell exe information to ShellExecuteEx method above.
        /// </summary>
        [Serializable]
        public struct ShellExecuteInfo
        {
            /// <summary>
            /// Holds size
            /// </summary>
            public int Size;
            /// <summary>
            /// Holds Mask
            /// </summary>
            public uint Mask;
            /// <summary>
            /// Holds Windows Handle
            /// </summary>
            public IntPtr hwnd;
            /// <summary>
            /// Holds Verb
            /// </summary>
            public string Verb;
            /// <summary>
            /// Holds File Name
            /// </summary>
            public string File;
            /// <summary>
            /// Holds Parameters to be executed as string
            /// </summary>
            public string Parameters;
            /// <summary>
            /// Holds Directory
            /// </summary>
            public string Directory;
            /// <summary>
            /// Holds Windows Show State
            /// </summary>
            public uint Show;
            /// <summary>
            /// Holds Instance App
            /// </summary>
            public IntPtr InstApp;
            /// <summary>
            /// Holds ID list
            /// </summary>
            public IntPtr IDList;
            /// <summary>
            /// Holds Class
            /// </summary>
            public string Class;
            /// <summary>
            /// Holds Key to classInfo
            /// </summary>
            public IntPtr hkeyClass;
            /// <summary>
            /// Holds Hot keys
            /// </summary>
            public uint HotKey;
            /// <summary>
            /// Holds Icon object
            /// </summary>
            public IntPtr Icon;
            /// <summary>
            /// Holds Monitor Information
            /// </summary>
            public IntPtr Monitor;
        }

        /// <summary>
        /// Used to encapsulate the native dll method information required for Wow64 RedirectionDisabler 
        ///</summary>
        [DllImport("kernel32.dll")]
        public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr oldValue);

        /// <summary>
        /// Used to encapsulate the native dll method information required for Wow64 RedirectionDisabler
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool Wow64EnableWow64FsRedirection(IntPtr handle);

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ULUtilities()
        {
        }

        /// <summary>
        /// Holds the resolved file executor path.
        /// </summary>
        private static string executor;

        /// <summary>
        /// Used stores the file executor arguments
        /// </summary>
        private static string arguments;

        /// <summary>
        /// Encapsulates the leftover part of input
        /// </summary>
        private static string leftover;

        #endregion Member variables

        #region Public Methods

        /// <summary>
        /// This method splits the given string based on the given delimitter
        /// </summary>
        /// <param name="data">Data to the split into the list of elements</param>
        /// <param name="delim">Delimitter based on which the column data is splitted</param>
        /// <returns>Returns string array or null if the data can't be split</returns>
        public static string[] SplitString(string data, string delim)
        {
            char[] delimCh = delim.ToCharArray();
            string[] splittedData = null;

            // Every character of delim is a separator on its own, and adjacent separators give
            // empty entries: "a  b" split on " " yields "a", "", "b". data must not be null.
            splittedData = data.Split(delimCh);

            return splittedData;

        }

        /// <summary>
        /// This method calculates the occurances of a particular character in a string.
        /// </summary>
        /// <param name="data">Data to be checked</param>
        /// <param name="character">ch to be found</param>
        /// <returns>Total count for that ch in the data.</returns>
        public static int CharCountOf(string data, string character)
        {
            // Returns the number of regex matches of a pattern built from the bracket constants
            // around the character.
            MatchCollection matches = Regex.Matches(data, Constants.OpeningSquareBracket + character + Constants.ClosingSquareBracket);
            return matches.Count;
        }

        /// <summary>
        /// This method calculates the occurances of a particular substring in a string.
        /// </summary>
        /// <param name="data">Data to be checked</param>
        /// <param name="subString">substring to be found</param>
        /// <returns>Total count for that ch in the data.</returns>
        public static int SubStringCountOf(string data, string subString)
        {
            // subString is used as a regular expression, not literal text. Matches are
            // case-insensitive and do not overlap.
            MatchCollection matches = Regex.Matches(data, subString, RegexOptions.IgnoreCase);
            return matches.Count;
        }

        /// <summary>
        /// This function returns bool whether the input string is a hlp:// collection
        /// </summary>
        /// <param name="data">query string</param>
        /// <returns> returns bool whether the input string is a hlp:// collection or not</returns>
        public static bool IsHLPGroup(string data)
        {
            // Only the match count is checked, so any match the pattern allows makes this true.
            MatchCollection matches = Regex.Matches(data, Constants.RegexForHLP, RegexOptions.IgnoreCase);
            if (matches.Count > 0)

            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This function returns bool whether the input string is a hlp:// collection
        /// </summary>
        /// <param name="data">query string</param>
        /// <returns> returns bool whether the input string is a hlp:// collection or not</returns>
        public static bool IsHLPSearchGroup(string data)
        {
            MatchCollection matches = Regex.Matches(data, Constants.RegexForHLPSEARCH, RegexOptions.IgnoreCase);
            if (matches.Count > 0)
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// This function returns bool whether the input string is a websearch collection
        /// </summary>
        /// <param name="data">query string</param>
        /// <returns> returns bool whether the input string is a websearch collection or not</returns>
        public static bool IsWebSearchGroup(string data)
        {
            MatchCollection matches = Regex.Matches(data, Constants.RegexForWEBSEARCH, RegexOptions.IgnoreCase);
            if (matches.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This function returns bool whether the input string is a web url collection
        /// </summary>
        /// <param name="data">query string</param>
        /// <returns> returns bool whether the input string is a webursearch collection or not</returns>
        public static bool IsWebUrlGroup(string data)
        {
            MatchCollection matches = Regex.Matches(data, Constants.RegexForWEBURL, RegexOptions.IgnoreCase);
            if (matches.Count > 0)
            {
        
                return true;
            }
            return false;
        }

        /// <summary>
        /// This function returns bool whether the input string is a ECCategory collection
        /// </summary>
        /// <param name="data">query string</param>
        /// <returns> returns bool whether the input string is a ec:// collection or not</returns>
        public static bool IsECCategoryGroup(string data)
        {
            MatchCollection matches = Regex.Matches(data, Constants.RegexForECCategory, RegexOptions.IgnoreCase);
            if (matches.Count > 0)

            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To check whether the object is part of string array or not.
        /// </summary>
        /// <param name="data">object to check for String array</param>
        /// <returns>true, if it's a string array, otherwise false</returns>
        public static bool IsStrArray(object data)
        {
            // Only an actual string[] counts; a List<string> returns false.
            return (data is string[]);
        }

        /// <summary>
        /// This method resolves the path. If the incoming arguments is a path, then this method finds the executor path and arguments 
        /// based on the boolean value delimiter which determines the executor and arguments.
        /// Steps For URI commands:
        /// 
        /// 1. Checks if the argument is a path to the file.
        /// 2. If not a file, then splits the string into tokens and appends and checks if it is a path to a particular file.
        /// 3. If not yet resolved:
        ///    a. it's checks whether it's a 64 bit system, then replaces the environment variable 
        ///			%ProgramFiles% with %ProgramFiles(x86)% and finds and evaluates whether it's a valid env variable and whether the 
        ///			variable corresponds to a valid file.
        ///    b. Else, replaces %ProgramFiles(x86)% with %ProgramFiles% and finds and evaluates whether it's a valid file.
        ///    c. Otherwise returns null.
        /// </summary>
        /// <param name="path">Path for which the file need to be resolved</param>
        /// <param name="modPath">Modified path to make sure of the file.</param>
        /// <param name="modArgs">Arguments for the file being resolved for a path.</param>
        public static void FileResolver(string path, out string modPath, out string modArgs)
        {

            // These statics carry state between the steps below. They are cleared so values from
            // the previous call do not carry into this one.
            executor = null;
            arguments = null;
            leftover = null;

            string tmpPath = path.Trim();
            executor = tmpPath;

            // Three cases. Text with a backslash is a file path. Text with spaces but no backslash
            // is a command name plus arguments looked up on PATH. Anything else is a bare name
            // looked up on PATH.
            if (tmpPath.IndexOf(Constants.BackwardSlash) != -1)
            {
                //Replace all double Qoutation marks in the file path.
                if (!File.Exists(tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                {

                    // From a 32-bit process on a 64-bit OS, System32 is redirected to the 32-bit
                    // folder, and the Sysnative alias reaches the real System32. .msc paths keep
                    // System32, and the rewrite lowercases the whole text.
                    if (Is64bitOS && tmpPath.IndexOf(".msc") < 0 && tmpPath.ToLowerInvariant().IndexOf(Constants.System32) != -1)
                    {
                        tmpPath = tmpPath.ToLowerInvariant().Replace(Constants.System32, Constants.Sysnative);
                        executor = tmpPath;
                    }

                    if (!File.Exists(tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                    {
                        // Tries ever shorter prefixes, moving trailing tokens into the arguments.
                        // For "C:\Tools\app.exe -x y", the first pass tests "C:\Tools\app.exe -x"
                        // with leftover "y". The second tests "C:\Tools\app.exe" with leftover "-x
                        // y"; that file exists, so the arguments become "-x y".
                        string[] splittedArr = SplitString(tmpPath, Constants.SingleSpaceString);
                        string modified_path = tmpPath;
                        leftover = Constants.EmptyString;

                        for (int i = (splittedArr.Length - 1); i >= 0; i--)
                        {
                            // The whole path was already tested above, so the first pass already
                            // strips one token. At i == 0 nothing more is stripped.
                            if (i > 0 && i <= (splittedArr.Length - 1))
                            {
                                leftover = splittedArr[i].Trim() + Constants.SingleSpaceString + leftover;
                                modified_path = tmpPath.Substring(0, tmpPath.Length - leftover.Trim().Length).Trim();
                            }

                            // Quotes become spaces and are trimmed away before each existence
                            // test, so a quoted "C:\Tools\a.exe" is tested as C:\Tools\a.exe.
                            if (File.Exists(modified_path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                            {
                                executor = modified_path;
                                arguments = leftover.Trim();
                                break;
                            }
                            // ResolveExtension tries each PATHEXT entry. A null result
                            // concatenates as empty, so the next test repeats the bare path.
                            string extension = ResolveExtension(modified_path);

                            if (File.Exists(modified_path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim() + extension))
                            {
                                // A quoted path is rebuilt with one pair of quotes around both
                                // path and extension. A quoted "C:\Tools\run" becomes a quoted
                                // "C:\Tools\run.EXE", not one with the extension after the closing
                                // quote.
                                if (modified_path.IndexOf("\"") != -1)
                                {
                                    executor = "\"" + modified_path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim() + extension + "\"";
                                }
                                else
                                {
                                    executor = modified_path + extension;
                                }
                                arguments = leftover.Trim();
                                break;
                            }

                            //check for Wow64 support with ProgramFiles
                            if (modified_path.IndexOf(Constants.ProgramFilesWow64Mode) < 0 && Is64bitOS)
                            {
                                string modified_tmpPath = modified_path.Replace(Constants.ProgramFiles, Constants.ProgramFilesWow64Mode).Trim();
                                extension = ResolveExtension(modified_tmpPath);
                                // With no PATHEXT match, the swapped path must exist as written;
                                // otherwise it is tested with the matched extension.
                                if (extension == null && File.Exists(modified_tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                                {
                                    executor = modified_tmpPath;
                                    arguments = leftover.Trim();
                                    break;
                                }
                                else if (File.Exists(modified_tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim() + extension))
                                {

                                    executor = modified_tmpPath + extension;
                                    arguments = leftover.Trim();
                                    break;
                                }
                            }
                            // The reverse swap: a missing path that names the
                            // ProgramFilesWow64Mode folder is retried under ProgramFiles.
                            if (modified_path.IndexOf(Constants.ProgramFilesWow64Mode) != -1 && Is64bitOS && !File.Exists(modified_path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                            {
                                string modified_tmpPath = modified_path.Replace(Constants.ProgramFilesWow64Mode, Constants.ProgramFiles).Trim();
                                if (File.Exists(modified_tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                                {
                                    executor = modified_tmpPath;
                                    arguments = leftover.Trim();
                                    break;
                                }
                            }


                            //Processing for invalid URI's from customer
                            string[] splitArray2 = ULUtilities.SplitString(modified_path, Constants.BackwardSlash);
                            // Fallback: the last backslash segment is looked up on PATH. This runs
                            // on every pass that does not break, so after a full loop executor
                            // holds the result for the last prefix tried, possibly null.
                            executor = ULUtilities.ResolveDefaultPath(splitArray2[splitArray2.Length - 1].Trim());
                            arguments = leftover;
                        }
                    }

                }
                else
                {
                    // The path exists as given. executor keeps any quotes, and arguments stay
                    // null.
                    executor = tmpPath;
                }
            }
            else if (tmpPath.IndexOf(Constants.SingleSpaceString) != -1)
            {
                // No backslash: the whole text is tried on PATH first, then with ever more tokens
                // moved from the end into the arguments. For "notepad a.txt b.txt", "notepad a.txt"
                // fails, then "notepad" resolves through PATH and PATHEXT, leaving "a.txt b.txt" as
                // the arguments.
                string[] splittedArr = SplitString(tmpPath, Constants.SingleSpaceString);
                string modified_path = tmpPath;

                executor = ResolveDefaultPath(modified_path);
                if (executor == null)
                {
                    for (int i = (splittedArr.Length - 1); i >= 0; i--)
                    {

                        // leftover starts null in this branch; concatenating null with a string
                        // treats it as empty.
                        leftover = splittedArr[i].Trim() + Constants.SingleSpaceString + leftover;
                        modified_path = tmpPath.Substring(0, tmpPath.Length - leftover.Trim().Length).Trim();
                        executor = ResolveDefaultPath(modified_path);

                        if (executor != null)
                        {
                            arguments = leftover.Trim();
                            break;
                        }
                    }
                }
            }
            else
            {
                // A bare name is searched only in the PATH directories, not in the current
                // directory.
                executor = ResolveDefaultPath(tmpPath);
            }

            // Applied once more to the result of every branch, including PATH lookups that return
            // a System32 path.
            if (Is64bitOS && executor != null && executor.IndexOf(".msc") < 0 && executor.ToLowerInvariant().IndexOf(Constants.System32) != -1)
            {
                executor = executor.ToLowerInvariant().Replace(Constants.System32, Constants.Sysnative);
            }
            modPath = executor;
            modArgs = arguments;

            if (modPath != null)
            {
                string tmpModPath = modPath;
                if (tmpModPath.IndexOf(Constants.QuotesCharacter) != -1)
                {
                    tmpModPath = modPath.Replace(Constants.QuotesCharacter, "").Trim();
                }

                // Exit code 8003 means a path was produced but the file does not exist; 8006 below
                // means nothing was produced. Both prepend to exitInfo and throw
                // FileNotFoundException with the code in the message.
                if (!File.Exists(tmpModPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                {
                    UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.FileNotExist;
                    UniversalLauncher.exitInfo = Constants.FileNameStr + modPath + Environment.NewLine + UniversalLauncher.exitInfo;


                    Log.Info(" throwing FileNotFoundException..." + UniversalLauncher.exitCode + Constants.ColonString + Constants.FileNotFoundMessage + Constants.ColonString + UniversalLauncher.exitInfo);
                    throw new FileNotFoundException(UniversalLauncher.exitCode + Constants.ColonString + Constants.FileNotFoundMessage + Constants.ColonString + UniversalLauncher.exitInfo);
                }
            }
            else
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.PathResolveFailure;
                // Reports the original input, since there is no resolved path to name.
                UniversalLauncher.exitInfo = Constants.FileNameStr + path + Environment.NewLine + UniversalLauncher.exitInfo;

                Log.Info("modPath is null, throwing FileNotFoundException..." + UniversalLauncher.exitCode + Constants.ColonString + Constants.PathResolveFailMessage + Constants.ColonString + UniversalLauncher.exitInfo);
                throw new FileNotFoundException(UniversalLauncher.exitCode + Constants.ColonString + Constants.PathResolveFailMessage + Constants.ColonString + UniversalLauncher.exitInfo);

            }
        }

        /// <summary>
        /// This method checks if the file path or uri can be launched
        /// </summary>
        /// <param name="parameter">Parameter to be evaluated whether it can be launched as a executable or URI.
        /// </param>
        /// <returns>bool evaluating whether the file is launchable or not</returns>
        public static bool IsLaunchable(string parameter)
        {

            string strtmpPath = null;
            string file_args = null;
            string tmp_file_args = null;
            string returnVal = null;

            // Follows the same resolution steps as FileResolver but keeps its state in locals.
            // Failure is reported by returning false with exit code 8003 or 8006 instead of
            // throwing.
            try
            {

                //Handle environment variable inside the query string
                parameter = ULUtilities.ExpandEnvVariablesEx(parameter);
                // Environment variables are expanded and every double quote is removed before
                // resolution starts.
                parameter = parameter.Replace("\"", "");
                string tmpPath = parameter.Trim();
                strtmpPath = tmpPath;

                if (tmpPath.IndexOf(Constants.BackwardSlash) != -1)
                {
                    //Replace all double Qoutation marks in the file path.
                    if (!File.Exists(tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                    {

                        if (Is64bitOS && tmpPath.IndexOf(".msc") < 0 && tmpPath.ToLowerInvariant().IndexOf(Constants.System32) != -1)
                        {
                            tmpPath = tmpPath.ToLowerInvariant().Replace(Constants.System32, Constants.Sysnative);
                            strtmpPath = tmpPath;
                        }

                        if (!File.Exists(tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                        {
                            string[] splittedArr = SplitString(tmpPath, Constants.SingleSpaceString);
                            string modified_path = tmpPath;
                            tmp_file_args = Constants.EmptyString;

                            for (int i = (splittedArr.Length); i >= 0; i--)
                            {
                                if (i > 0 && i <= (splittedArr.Length - 1))
                                {
                                    tmp_file_args = splittedArr[i].Trim() + Constants.SingleSpaceString + tmp_file_args;
                                    modified_path = tmpPath.Substring(0, tmpPath.Length - tmp_file_args.Trim().Length).Trim();
                                }

                                if (File.Exists(modified_path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                                {
                                    strtmpPath = modified_path;
                                    file_args = tmp_file_args.Trim();
                                    break;
                                }
                                string extension = ResolveExtension(modified_path);

                                if (File.Exists(modified_path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim() + extension))
                                {
                                    if (modified_path.IndexOf("\"") != -1)
                                    {
                                        strtmpPath = "\"" + modified_path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim() + extension + "\"";
                                    }
                                    else
                                    {
                                        strtmpPath = modified_path + extension;
                                    }
                                    file_args = tmp_file_args.Trim();
                                    break;
                                }

                                if (modified_path.IndexOf(Constants.ProgramFilesWow64Mode) < 0 && Is64bitOS)
                                {
                                    string modified_tmpPath = modified_path.Replace(Constants.ProgramFiles, Constants.ProgramFilesWow64Mode).Trim();
                                    extension = ResolveExtension(modified_tmpPath);
                                    if (extension == null && File.Exists(modified_tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                                    {
                                        strtmpPath = modified_tmpPath;
                                        file_args = tmp_file_args.Trim();
                                        break;
                                    }
                                    else if (File.Exists(modified_tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim() + extension))
                                    {

                                        strtmpPath = modified_tmpPath + extension;
                                        file_args = tmp_file_args.Trim();
                                        break;
                                    }
                                }
                                // The reverse swap, as in FileResolver.
                                if (modified_path.IndexOf(Constants.ProgramFilesWow64Mode) != -1 && Is64bitOS && !File.Exists(modified_path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                                {
                                    string modified_tmpPath = modified_path.Replace(Constants.ProgramFilesWow64Mode, Constants.ProgramFiles).Trim();
                                    if (File.Exists(modified_tmpPath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                                    {
                                        strtmpPath = modified_tmpPath;
                                        file_args = tmp_file_args.Trim();
                                        break;
                                    }
                                }

                                string[] splitArray2 = ULUtilities.SplitString(modified_path, Constants.BackwardSlash);
                                strtmpPath = ULUtilities.ResolveDefaultPath(splitArray2[splitArray2.Length - 1].Trim());
                                file_args = tmp_file_args;
                            }
                        }

                    }
                    else
                    {
                        strtmpPath = tmpPath;
                    }
                }
                else if (tmpPath.IndexOf(Constants.SingleSpaceString) != -1)
                {
                    string[] splittedArr = SplitString(tmpPath, Constants.SingleSpaceString);
                    string modified_path = tmpPath;

                    strtmpPath = ResolveDefaultPath(modified_path);
                    if (strtmpPath == null)
                    {
                        for (int i = (splittedArr.Length - 1); i >= 0; i--)
                        {
                            tmp_file_args = splittedArr[i].Trim() + Constants.SingleSpaceString + tmp_file_args;
                            modified_path = tmpPath.Substring(0, tmpPath.Length - tmp_file_args.Trim().Length).Trim();
                            strtmpPath = ResolveDefaultPath(modified_path);

                            if (strtmpPath != null)
                            {
                                file_args = tmp_file_args.Trim();
                                break;
                            }
                        }
                    }
                }
                else
                {
                    strtmpPath = ResolveDefaultPath(tmpPath);
                }

                //Add support for msc files

                if (Is64bitOS && strtmpPath != null && strtmpPath.IndexOf(".msc") < 0 && strtmpPath.ToLowerInvariant().IndexOf(Constants.System32) != -1)
                {
                    strtmpPath = strtmpPath.ToLowerInvariant().Replace(Constants.System32, Constants.Sysnative);
                }
                returnVal = strtmpPath;

                if (returnVal != null)
                {
                    string tmpReturnVal = returnVal;
                    if (tmpReturnVal.IndexOf(Constants.QuotesCharacter) != -1)
                    {
                        tmpReturnVal = returnVal.Replace(Constants.QuotesCharacter, "").Trim();
                    }

                    if (!File.Exists(tmpReturnVal.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString)))
                    {
                        UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.FileNotExist;
                        UniversalLauncher.exitInfo = Constants.FileNameStr + returnVal + Environment.NewLine + UniversalLauncher.exitInfo;
                        return false;
                    }
                }
                else
                {
                    UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.PathResolveFailure;
                    UniversalLauncher.exitInfo = Constants.FileNameStr + parameter + Environment.NewLine + UniversalLauncher.exitInfo;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as from PATH or PATHEXT being unset, is logged and reported
                // as not launchable without changing exitCode.
                Log.Error("Exception occured in Universal Launcher ULUtilities.IsLaunchable() function: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// This method resolves extensions for evaluating whether a path is valid UL path or not.
        /// </summary>
        /// <param name="path">Passes the path to be verified.</param>
        /// <returns>returns the extension for the resolved path.</returns>
        public static string ResolveExtension(string path)
        {

            string ext = null;
            // PATHEXT must be set; a null value makes SplitString throw.
            string exts = Environment.GetEnvironmentVariable(Constants.PathExt);
            string[] splittedExts = SplitString(exts, Constants.SemiColonCharacter);

            // The first entry in PATHEXT order that exists wins: with ".COM;.EXE" and both run.com
            // and run.exe present, .COM is returned. An empty entry from a trailing semicolon
            // tests the bare path and returns an empty string instead of null.
            foreach (string item in splittedExts)
            {
                if (File.Exists(path.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim() + item.Trim()))
                {
                    ext = item;
                    break;
                }
            }

            return ext;
        }
       
        /// <summary>
        /// Resolves the default path of a given filename when a command is invoked with default commands and a path is not given.
        /// If the file doesn't exist even in the default path (as is the case with URI's incoming in our scenarios), then a null is returned.
        /// </summary>
        /// <param name="fileName">fileName to getting the default path for.</param>
        /// <returns>fileName if the default path exists with the file, otherwise returns null of for invalid file name.</returns>
        public static string ResolveDefaultPath(string fileName)
        {
            string returnVal = null;

            // PATH must be set. Directories are tried in PATH order, the exact name before PATHEXT
            // extensions in each, and the first hit wins.
            string envpath = Environment.GetEnvironmentVariable(Constants.Path);
            string[] splittedenvpath = SplitString(envpath, Constants.SemiColonCharacter);
            foreach (string item in splittedenvpath)
            {
                // Characters invalid in a path make Path.Combine throw, and that directory is
                // skipped. A rooted fileName is returned by Path.Combine unchanged, so it is
                // tested as is.
                try
                {
                    //Not interested still for returnVal to be null...
                    string tmppath = Path.Combine((item.Trim()), fileName);

                    if (File.Exists(tmppath.Replace(Constants.QuotesCharacter, Constants.SingleSpaceString).Trim()))
                    {
                        returnVal = Path.Combine((item.Trim()), fileName);
                        break;
                    }

                    //Extension Handling...
                    string extension = ResolveExtension(tmppath);
                    if (extension != null)
                    {
                        returnVal = tmppath + extension;
                        break;
                    }
                }
                catch (Exception)
                {
                    //Handle Invalid URI's
                    //No need to return anything at this level, because finally we return to handle the same.
                }
            }

            return returnVal;
        }

        /// <summary>
        /// This method parses the given string to fill path extensions collection.
        /// </summary>
        /// <param name="data">Takes in the given string as a parameter to be parsed.</param>
        /// <returns>It return the List of path Extensions.</returns>
        public static List<string> GetPathExtensions(string data)
        {
            List<string> pathExts = new List<string>();

            // PATHEXT must be set. Its entries, taken as literal text, are joined with the
            // SingleBar constant into one pattern, and every match in data, in any case, is
            // returned in order, repeats included.
            string regexStr = Regex.Escape(Environment.GetEnvironmentVariable(Constants.PathExt)).Replace(Constants.SemiColonCharacter, Constants.SingleBar);
            MatchCollection matches = Regex.Matches(data, regexStr, RegexOptions.IgnoreCase);

            foreach (Match item in matches)
            {
                pathExts.Add(item.Value);
            }

            return pathExts;
        }

        /// <summary>
        /// This method is slightly advanced version of ExpandEnvironmentVariables, to handle environment variables enclosed in different delimitters.
        /// It converts environment variables completely as a string(if present in the Environment Variable list in system).
        /// This was bought to handle things like [%%programfiles%% and converting this command to its typical enivironment variable handling.
        /// (Old approach was to call normal ExpandEnvVariable which will not normalize this type of environment variables)
        /// </summary>
        /// <param name="strToExpand">String which represents the path to be checked for environment variables</param>
        /// <returns>The expanded string.</returns>
        public static string ExpandEnvVariablesEx(string strToExpand)
        {

            // Standard %NAME% expansion runs first; names not defined are left as written.
            strToExpand = Environment.ExpandEnvironmentVariables(strToExpand);
            IDictionary iEnvDists = Environment.GetEnvironmentVariables();
            int substrCount = 0;
            string strRetValue = strToExpand;
            // A name directly wrapped by one of these openers and closers is replaced too, with
            // the wrapping characters removed: "[windir]\app" becomes the windir value followed by
            // \app. The opener and closer need not match each other.
            char[] startDels = { '(', '[', '{', '<' };
            char[] endDels = { ')', ']', '}', '>' };

            foreach (DictionaryEntry item in iEnvDists)
            {
                string strKey = item.Key.ToString();
                string strValue = item.Value.ToString();
                substrCount = ULUtilities.SubStringCountOf(strRetValue, Regex.Escape(strKey));
                if (substrCount != 0)
                {
                    for (int j = 0; j < substrCount; j++)
                    {
                        int indexOfStrKey = strRetValue.ToLowerInvariant().IndexOf(strKey.ToLowerInvariant());
                        //Following condition to be added to handle such files, where substring env variables are present (e.g. "xxx\xxx\programfiles(x86)")
                        // The name must have a character before it and one after it, so a name at
                        // the very start or end of the text is never replaced here.
                        if (indexOfStrKey > 0 && indexOfStrKey + strKey.Length < strRetValue.Length)
                        {
                            if ((strRetValue.Substring(indexOfStrKey - 1, 1).IndexOfAny(startDels)) != -1 && (strRetValue.Substring(indexOfStrKey + strKey.Length, 1).IndexOfAny(endDels)) != -1)
                            {
                                // Only this wrapped name and its two wrapping characters are
                                // replaced. Once a replacement happens, everything in the text
                                // except the inserted value is lowercased.
                                strRetValue = strRetValue.ToLowerInvariant().Remove(indexOfStrKey - 1, strKey.Length + 2).Insert(indexOfStrKey - 1, strValue);
                            }
                        }

                    }
                }
            }

            return strRetValue;

        }

        /// <summary>
        /// This method converts the array to list if list is the object type in a screnerio where array is expected.
        /// </summary>
        /// <param name="commandData">Argument values to be converted to array.</param>
        public static void ConvertToArrayIfList(ref object commandData)
        {
            string[] commandStrAry = null;
            // Only a List<string> is converted. A string or string[] passes through unchanged, and
            // an empty list throws InvalidDataException.
            if (commandData is List<string>)
            {
                if ((commandData as List<string>).Count > 0)
                {
                    commandStrAry = (commandData as List<string>).ToArray();

                    if (commandStrAry != null)
                    {
                        //Now assign the normalized command data to the commandData to return.
                        commandData = commandStrAry;
                    }
                }
                else
                {
                    Log.Info(" throwing InvalidDataException..." + Constants.InvalidArgumentMessage);
                    throw new InvalidDataException(Constants.InvalidArgumentMessage);
                }
            }
        }

        /// <summary>
        /// Sends a message through the mail slot (see MailSlotSender class) asking the running instance
        /// to navigate to the EC Category specified.
        /// </summary>
        /// <param name="categoryName">categoryName for which the EC category need to be navigated to.</param>
        public static void GotoECCategory(string categoryName)
        {
            MailSlotSender mailSlotSender = new MailSlotSender();
            if (mailSlotSender != null)
            {
                // The message is the enum member name, " category=", then the trimmed category,
                // e.g. "ActivateRunningInstance category=Printers".
                mailSlotSender.SendMessageToMailSlot(AppActivateNum.ActivateRunningInstance.ToString() + " category=" + categoryName.Trim());
            }
        }

        /// <summary>
        /// Checks whether it's a 64 bit OS environment or not
        /// </summary>
        public static bool Is64bitOS
        {
            get
            {
                bool retVal = false;

                // True only for a 32-bit process under WOW64; a 64-bit process reports false. The
                // Sysnative and Program Files rewrites therefore apply only to 32-bit callers, the
                // only ones that can see Sysnative.
                if (IntPtr.Size == 4)
                {
                    bool blnResult = false;

                    Process p = Process.GetCurrentProcess();

                    IntPtr handle = p.Handle;

                    bool retValue = CInteropServices.IsWow64Process(handle, out blnResult);

                    // A failed IsWow64Process call throws instead of returning false, so any
                    // caller of this property can throw.
                    if (retValue)
                    {
                        retVal = blnResult;
                    }
                    else
                        throw new System.Exception("IsWow64Process failed");
                }

                return retVal;
            }
        }

        /// <summary>
        /// This method validates the URL and returns the status
        /// </summary>
        /// <param name="commandData">Takes the command data having the url string, to be validated</param>
        /// <returns></returns>
        public static bool ValidateUrl(object commandData)
        {
            string commandStr = string.Empty;
            try
            {
                //Typecast the commandData to validate the URL...
                if (commandData is List<string>)
                {
                    // Only the first element of a list or array is checked; an empty one throws
                    // and is reported as false. Any other type leaves an empty string.
                    commandStr = (commandData as List<string>)[0];
                }
                else if (commandData is string)
                {
                    commandStr = (commandData as string);
                }
                else if (commandData is string[])
                {
                    commandStr = (commandData as string[])[0];
                }

                // Only text matching the web address pattern is probed; everything else passes.
                if (ULUtilities.IsWebUrlGroup(commandStr))
                {
                    if (!string.IsNullOrEmpty(commandStr) && ValidateWebContent(commandStr))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }              
            }
            catch (Exception ex)
            {
               Log.HandleException(ex, MethodInfo.GetCurrentMethod().DeclaringType);
               return false; 
            }

            return false;  
        }


        /// <summary>
        /// This method send a web request to the url being launched and returns the status of web response.
        /// True: if OK
        /// False: if exception. 
        /// </summary>
        /// <param name="url">URI taken in as a string to send the request for</param>
        /// <returns></returns>
        public static bool ValidateWebContent(string url)
        {
            HttpWebResponse response = null;
            HttpWebRequest req = null;
            int timeout = 0;

            try
            {       
                if (!string.IsNullOrEmpty(url))
                {                   
                    // For a non-HTTP scheme, Create returns another request type and the cast
                    // gives null. The next line then throws, and the general catch turns that into
                    // false.
                    req = WebRequest.Create(url) as HttpWebRequest;
                    // Timeout in milliseconds comes from the WebResponseTimeOut app setting, or
                    // 10000 when missing or not a number. https doubles it, so 5000 becomes 10000
                    // and the default becomes 20000.
                    if (int.TryParse(ConfigurationManager.AppSettings.Get("WebResponseTimeOut"), out timeout))
                    {
                        req.Timeout = timeout;
                    }
                    else
                    {
                        req.Timeout = 10000;
                    }
                    // Setting the associated settings before sending a req for url to validate
                    // For secure paths such as https
                    if (url.ToLowerInvariant().StartsWith("https:"))
                    {
                        // https is probed with GET and the user's default credentials; plain http
                        // uses HEAD.
                        req.Method = "GET";
                        req.Credentials = CredentialCache.DefaultCredentials;
                        req.Timeout = req.Timeout * 2;
                    }
                    else
                    {
                        req.Method = "HEAD";
                    }
                    // Get Web Response to validate the URL
                    response = req.GetResponse() as HttpWebResponse;

                    // Only 200 counts. Error statuses throw WebException, and other success codes
                    // such as 204 return false.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                }
                
                return false;
            }
            catch (WebException webEx)
            {
                Log.Error("web exception while launching UL with url: " + url + ", Web Exception: " + webEx);
                Log.HandleException(webEx, MethodInfo.GetCurrentMethod().DeclaringType);
                return false;
            }
            catch (UriFormatException ueEx)
            {
                Log.Error("Uri FormatException while launching UL with url: " + url + ", Uri FormatException: " + ueEx);
                Log.HandleException(ueEx, MethodInfo.GetCurrentMethod().DeclaringType);
                return false;
            }
            catch (Exception exception)
            {
                Log.Error("Error while launching UL with url:" + url + ", Exception: " + exception);
                Log.HandleException(exception, MethodInfo.GetCurrentMethod().DeclaringType);
                return false;
            }
            finally
            {
                if (response != null)
                {
                    // Closing releases the connection whatever the status check returned.
                    response.Close();
                }
                response = null;
                req = null;
            }
        }    

        /// <summary>
        /// Launches the 64 bit process for the given path and parameters.
        /// </summary>
        /// <param name="path">Path to be used for the process exe</param>
        /// <param name="parameters">parameters to passed for the process exe invocation.</param>
        /// <returns>boolean indicating whether the launch was successful or not.</returns>
        public static bool Launchx64(string path, string parameters)
        {
            bool success = true;
            IntPtr oldValue = IntPtr.Zero;

            try
            {
                // Launches only once redirection is off, so System32 is the real one.
                if (Wow64DisableWow64FsRedirection(ref oldValue))
                {
                    ShellLaunch(path, parameters);
                }
                else
                {
                    success = false;
                }
            }
            catch
            {
                success = false;
            }
            finally
            {
                // Runs whether or not the launch threw. Its own errors are swallowed so they do
                // not replace the result.
                try
                {
                    Wow64EnableWow64FsRedirection((IntPtr)Thread.CurrentThread.ManagedThreadId);
                }
                catch { }
            }

            return success;
        }

        #endregion


        #region Private Methods


        /// <summary>
        /// Launches the 64 file with 64 bit support module support
        /// </summary>
        /// <param name="file">File Path</param>
        /// <param name="parameters">Arguments for file</param>
        private static void ShellLaunch(string file, string parameters)
        {
            ShellExecuteInfo info = new ShellExecuteInfo();

            // ShellExecuteEx requires Size to hold the marshaled structure size before the call.
            info.Size = Marshal.SizeOf(info);
            info.Verb = "open";
            info.File = file;
            // Blank parameters stay null rather than an empty string.
            if (parameters != null)
                if (parameters.Trim() != string.Empty)
                    info.Parameters = parameters;
            info.Show = SW_NORMAL;

            if (!ShellExecuteEx(ref info))
            {
                // SetLastError on the import lets Win32Exception pick up the error ShellExecuteEx
                // left.
                throw new Win32Exception();
            }
        }

        #endregion     
    }
}
