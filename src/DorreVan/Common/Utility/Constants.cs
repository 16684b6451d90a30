/*
 * Holds the fixed values the command code shares. These are the exit codes written to
 * UniversalLauncher.exitCode, the group names the resolvers compare, the protocol prefixes the
 * handlers strip, the pieces from which exitInfo and argument strings are built, and regular
 * expressions for recognizing command text. All members are static readonly fields or enum values,
 * so they stay fixed for the run.
 */
using System;

namespace DorreVan.Common.Utility
{
    public static class Constants
    {
        /// <summary>
        /// Success is 0, and failures run from 8001 to 8012; handlers cast these to int before
        /// storing them in exitCode.
        /// </summary>
        public enum ExitCodeUL
        {
            #region Successful
            /// <summary>
            /// Successful File Execution
            /// </summary>
            Success = 0,
            #endregion

            #region Failure Cases
            /// <summary>
            /// Not Enough/Too many arguments are passed
            /// </summary>
            InvalidArgCount = 8001,
            /// <summary>
            /// The InvalidArguments like null, empty or whitespace are passed
            /// </summary>
            InvalidArgs = 8002,
            /// <summary>
            /// File not exists with given path.
            /// </summary>
            FileNotExist = 8003,
            /// <summary>
            /// Process is not lauched due to some error
            /// </summary>
            ProcessLaunchFailed = 8004,
            /// <summary>
            /// Security validation failed for given parameters.
            /// </summary>
            SecurityRulesFailed = 8005,
            /// <summary>
            /// Unable to Resolve the given path to an actual executable or file.
            /// </summary>
            PathResolveFailure = 8006,
            /// <summary>
            /// Not able to find the commands to search.
            /// </summary>
            HelpLaunchFailed = 8007,
            /// <summary>
            /// Unable to Search the commands including protocol
            /// </summary>
            HelpSearchFailed = 8008,
            /// <summary>
            /// Unable to launch Seach in web
            /// </summary>
            WebSearchFailed = 8009,
            /// <summary>
            /// Unable to launch URL
            /// </summary>
            WebURLLaunchFailed = 8010,

            /// <summary>
            /// Set by ECCategoryCommandHandler whenever its navigation fails.
            /// </summary>
            ECCategoryNavFailed = 8011,

            /// <summary>
            /// Set by ExeDefaultCommandHandler when a start fails with native error 1223; that case
            /// is logged and not thrown.
            /// </summary>
            UACPromptCancelledByUser = 8012
            #endregion
        }
        

        #region Class Variables
        /// <summary>
        /// These names must equal CommandHandlerResolver's case labels exactly, case included, or
        /// Resolve returns null.
        /// </summary>
        public static readonly string ExeCommandGroupName = "EXE";
        public static readonly string HlpCommandGroupName = "HLP";
        public static readonly string HlpSearchCommandGroupName = "HLPSEARCH";
        public static readonly string WebSearchCommandGroupName = "WEBSEARCH";
        public static readonly string WebUrlCommandGroupName = "WEBURL";
        public static readonly string ECCategoryCommandGroupName = "ECCATEGORY";
        /// <summary>
        /// The HLP search and EC category handlers strip these prefixes with a case-sensitive
        /// Replace, so only the lowercase spellings are removed.
        /// </summary>
        public static readonly string HlpSearchProtocol = "helpsearch://";
        public static readonly string WebSearchProtocol = "websearch://";
        public static readonly string ECCategoryProtocol = "eccategory://";
        public static readonly string JseExtension = ".jse";
        /// <summary>
        /// A one-character string, used in CommandExecutor to detect quotes and to wrap paths that
        /// contain spaces.
        /// </summary>
        public static readonly string QuotesCharacter = "\"";
        public static readonly string EmptyString = "";
        public static readonly string ColonString = ":";
        public static readonly string SingleSpaceString = " ";
        public static readonly string OpeningSquareBracket = "[";
        public static readonly string ClosingSquareBracket = "]";
        public static readonly string BackwardSlash = "\\";
        public static readonly string SemiColonCharacter = ";";
        public static readonly string SingleBar = "|";
        public static readonly string ProgramFiles = "Program Files";
        public static readonly string ProgramFilesWow64Mode = "Program Files (x86)";
        public static readonly string ProcessorArchitecture = "PROCESSOR_ARCHITECTURE";
        public static readonly string PathExt = "PATHEXT";
        public static readonly string Path = "PATH";
        public static readonly string Bit64 = "64";
        /// <summary>
        /// ExeDefaultCommandHandler finds sysnative and replaces it with system32 case-sensitively,
        /// so paths must use these exact lowercase forms to be rewritten.
        /// </summary>
        public static readonly string System32 = "system32";
        public static readonly string Syswow64 = "syswow64";
        public static readonly string Sysnative = "sysnative";
        public static readonly string NoArguments = "No Arguments";
        /// <summary>
        /// Compared after ToLowerInvariant, so the extension must stay lowercase; a match runs
        /// regedit.exe with /s and the file.
        /// </summary>
        public static readonly string RegFileExtension = ".reg";
        public static readonly string SilentSwitch = "/s";
        public static readonly string RegeditExe = "regedit.exe";
        public static readonly int DefaultWaitForExitTimeOut=1000;
        #endregion

        #region Trace Messages

        /// <summary>
        /// Prefixes in exitInfo; a failed launch adds a line such as "FileName:C:\x\a.exe
        /// Arguments:No Arguments".
        /// </summary>
        public static readonly string FileNameStr = "FileName:";
        public static readonly string ArgumentsStr = "Arguments:";
        public static readonly string CommandDataStr = "CommandData:";

        #endregion
        #region Permission Errors

        public static readonly string FileReadPermFail = "FileReadPermission Failed";
        public static readonly string EnvReadPermFail = "EnvironmentReadPermission Failed";
        public static readonly string MyCompZonePermFail = "MyComputerZonePermission Failed";
        #endregion

        #region REGEX

        public static readonly string RegexForHLP = @"^(?<Protocol>^mshelp):\/\/(?<Domain>[\w@][\w.:@]+)\/?[\w\.?=%&=\-@/$,]*";
        public static readonly string RegexForHLPSEARCH = @"^(?<Protocol>^helpsearch):\/\/\/?.*";
        public static readonly string RegexForWEBSEARCH = @"^(?<Protocol>^websearch):\/\/(?<Domain>[\w@][\w.:@]+)\/?[\w\.?=%&=\-@/$,]*";
        /// <summary>
        /// Accepts any word-character scheme, so text matching the HLP or WEBSEARCH pattern also
        /// matches this one.
        /// </summary>
        public static readonly string RegexForWEBURL = @"^(?<Protocol>\w+):\/\/(?<Domain>[\w@][\w.:@]+)\/?[\w\.?=%&=\-@/$,]*";
        /// <summary>
        /// Same shape as RegexForHLPSEARCH, for the eccategory scheme.
        /// </summary>
        public static readonly string RegexForECCategory = @"^(?<Protocol>^eccategory):\/\/\/?.*";
        #endregion

        #region Exception Messages
        /// <summary>
        /// Message of the ArgumentException that HlpCommandHandler throws for empty help text.
        /// </summary>
        public static readonly string HelpCommandEmpty = "The search string is invalid";
        public static readonly string MissingQuotesMessage = "Missing Quotes in command";
        public static readonly string NullArgumentMessage = "Argument commandData is null";
        public static readonly string SecurityErrorMessage = "Security Validation failed for command";
        public static readonly string LaunchFailureMessage = "Failed to Launch program ";
        public static readonly string FileNotFoundMessage = "File Not Found: ";
        public static readonly string PathResolveFailMessage = "Failed to resolve path provided.";
        public static readonly string InvalidArgumentMessage = "Argument commandData is empty or invalid";


        #endregion

    }
}
