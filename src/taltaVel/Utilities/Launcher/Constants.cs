/*
 * Holds the launcher's shared values: exit codes, command group names, URL-style protocol markers,
 * path fragments for 64-bit redirection, the regedit switch, labels for exit information, and the
 * patterns for recognising commands. Handlers, resolvers and the formatter read these values by
 * name instead of repeating literals.
 */
using System;

namespace taltaVel.Utilities.Launcher
{
    public static class Constants
    {
        /// <summary>
        /// Exit Codes
        /// </summary>
        public enum ExitCodeUL
        {
            /// <summary>
            /// Zero means success and every failure code is 8001 or higher. Handlers store these
            /// values as ints in UniversalLauncher.exitCode.
            /// </summary>
            Success = 0,
            InvalidArgCount = 8001,
            InvalidArgs = 8002,
            FileNotExist = 8003,
            ProcessLaunchFailed = 8004,
            SecurityRulesFailed =8005,
            PathResolveFailure =8006,
            HelpLaunchFailed = 8007,
            HelpSearchFailed = 8008,
            WebSearchFailed = 8009,
            WebURLLaunchFailed = 8010, 
            ECCategoryNavFailed = 8011,
            UACPromptCancelledByUser = 8012,
        }

        // Command Groups
        public static readonly String ExeCommandGroupName = "EXE";
        /// <summary>
        /// These names must match the literal case labels in CommandHandlerResolver's switch, or no
        /// handler is created for the group.
        /// </summary>
        public static readonly String HlpCommandGroupName = "HLP";
        public static readonly String HlpSearchCommandGroupName = "HLPSEARCH";
        public static readonly String WebSearchCommandGroupName = "WEBSEARCH";
        public static readonly String WebUrlCommandGroupName = "WEBURL";
        public static readonly String ECCategoryCommandGroupName = "ECCATEGORY";

        // Protocols
        public static readonly String HlpSearchProtocol = "helpsearch://";
        /// <summary>
        /// HlpSearchProtocol is removed wherever it occurs; ECCategoryProtocol is replaced by a
        /// space and the result is trimmed.
        /// </summary>
        public static readonly String WebSearchProtocol = "websearch://";
        public static readonly String ECCategoryProtocol = "eccategory://";

        // Extensions
        public static readonly String JseExtension = ".jse";

        // Symbols
        public static readonly String QuotesCharacter = "\"";
        public static readonly String EmptyString = "";
        public static readonly String ColonString = ":";
        /// <summary>
        /// This space joins EXE arguments, triggers quoting when found inside an argument, and
        /// separates parts of the exit information.
        /// </summary>
        public static readonly String SingleSpaceString = " ";
        public static readonly String OpeningSquareBracket = "[";
        public static readonly String ClosingSquareBracket = "]";
        public static readonly String BackwardSlash = @"\";
        public static readonly String SemiColonCharacter = ";";
        public static readonly String SingleBar = "|";

        public static readonly String ProgramFiles = "Program Files";
        public static readonly String ProgramFilesWow64Mode = "Program Files (x86)";

        public static readonly String ProcessorArchitecture = "PROCESSOR_ARCHITECTURE";

        public static readonly String PathExt = "PATHEXT";
        public static readonly String Path = "PATH";

        public static readonly String Bit64 = "64";
        public static readonly String System32 = "system32";
        public static readonly String Syswow64 = "syswow64";
        /// <summary>
        /// The sysnative fallback finds and replaces these with case-sensitive matches, so
        /// "Sysnative" with a capital letter is not rewritten to system32.
        /// </summary>
        public static readonly String Sysnative = "sysnative";

        /// <summary>
        /// This placeholder appears in the exit information in place of null arguments.
        /// </summary>
        public static readonly String NoArguments = "No Arguments";

        // reg file
        public static readonly String RegFileExtension = ".reg";
        /// <summary>
        /// A .reg file is launched as RegeditExe followed by SilentSwitch, a space and the file
        /// path.
        /// </summary>
        public static readonly String SilentSwitch = "/s";
        public static readonly String RegeditExe = "regedit.exe";


        // WaitTimeout specification
        public static readonly int DefaultWaitForExitTimeOut = 1000;
        
        //Variables
        public static readonly String FileNameStr = "FileName:";
        /// <summary>
        /// These labels start the parts of UniversalLauncher.exitInfo that name the file, the
        /// arguments or the raw command data.
        /// </summary>
        public static readonly String ArgumentsStr = "Arguments:";
        public static readonly String CommandDataStr = "CommandData:";
        public static readonly String FileReadPermFail = "FileReadPermission Failed";
        public static readonly String EnvReadPermFail = "EnvironmentReadPermission Failed";
        public static readonly String MyCompZonePermFail = "MyComputerZonePermission Failed";

        // Regex
        public static readonly String RegexForHLP = @"^(?<Protocol>^mshelp):\/\/(?<Domain>[\w@][\w.:@]+)\/?[\w\.?=%&=\-@/$,]*";
        /// <summary>
        /// The WEBURL pattern accepts any word-character scheme followed by "://" and a host. The
        /// HLPSEARCH and ECCategory patterns need only their scheme and "://", with anything after
        /// them.
        /// </summary>
        public static readonly String RegexForHLPSEARCH = @"^(?<Protocol>^helpsearch):\/\/\/?.*";
        public static readonly String RegexForWEBSEARCH = @"^(?<Protocol>^websearch):\/\/(?<Domain>[\w@][\w.:@]+)\/?[\w\.?=%&=\-@/$,]*";
        public static readonly String RegexForWEBURL = @"^(?<Protocol>\w+):\/\/(?<Domain>[\w@][\w.:@]+)\/?[\w\.?=%&=\-@/$,]*";
        public static readonly String RegexForECCategory = @"^(?<Protocol>^eccategory):\/\/\/?.*";

        // Help Strings
        public static readonly String HelpCommandEmpty = "The search string is invalid";

        // Error Messages
        public static readonly String MissingQuotesMessage = "Missing Quotes in command";
        public static readonly String NullArgumentMessage = "Argument commandData is null";
        public static readonly String SecurityErrorMessage = "Security Validation failed for command";
        public static readonly String LaunchFailureMessage = "Failed to Launch program ";
        public static readonly String FileNotFoundMessage = "File Not Found: ";
        public static readonly String PathResolveFailMessage = "Failed to resolve path provided.";
        public static readonly String InvalidArgumentMessage = "Argument commandData is empty or invalid";
    }
}
