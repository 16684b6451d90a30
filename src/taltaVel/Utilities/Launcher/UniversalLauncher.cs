using System;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;

using SHDocVw;

namespace taltaVel.Utilities.Launcher
{
        /// <summary>
        /// Results are reported through static fields, so concurrent launches overwrite each
        /// other's exit code, exit info and wait settings.
        /// </summary>
        public class UniversalLauncher
    {
        
        public static bool waitForExit = false;
        /// <summary>
        /// -1 means no time limit; it is the value whenever no wait was requested.
        /// </summary>
        public static int timeToWait = -1;
        /// <summary>
        /// 0 means success; 1 is a failed URL check, 8002 a null argument, and 8005 a failed
        /// security permission demand.
        /// </summary>
        public static int exitCode = 0;
        public static  String exitInfo = null;

        private UniversalLauncher() { }

        private static UniversalLauncher instance;
        // The public Instance property to use 
        public static UniversalLauncher Instance
        {
            // Lazy initialization with check for instance null)
            get
            {
                // Not thread-safe: two first calls at the same time can each create an instance.
                if (instance == null)
                {
                    instance = new UniversalLauncher();
                }
                return instance;
            }
        }

        // Exit code for the caller to track the exit status of the ASYNC call
        // Caller should check the value at a specific time interval
        public static int ExitCode
        {
            get { return UniversalLauncher.exitCode; }
            set { UniversalLauncher.exitCode = value; }
        }

        // Additional info on the Exit of the ASYNC Call
        public static String ExitInfo
        {
            get { return UniversalLauncher.exitInfo; }
            set { UniversalLauncher.exitInfo = value; }
        }

        /// <summary>
        /// Launch method while validating URL
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="validateUrl"></param>
        public void Launch(Object commandData, Boolean validateUrl)
        {
            ULWorkflowManager workflowManager;

            if (commandData != null)
            {
                // Setting the ExitCode to 0 assuming no exceptions
                UniversalLauncher.exitCode = 0;
                // Reset to empty on every launch; rules prepend their messages, so newest details
                // come first.
                UniversalLauncher.exitInfo = "";

                // A failed URL check returns with exit code 1 and no exception; callers must read
                // ExitCode to notice it.
                if (validateUrl && !ULUtilities.ValidateUrl(commandData))
                {
                    UniversalLauncher.exitCode = 1;
                    return;
                }

                workflowManager = new ULWorkflowManager();
                workflowManager.ExecuteWorkflow(ref commandData);
            }
            else
            {
                // ExitInfo holds only the null-argument message, not what the previous launch
                // left.
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.InvalidArgs; //"Exception Code for Arg Null exception";
                UniversalLauncher.exitInfo = Constants.NullArgumentMessage + System.Environment.NewLine;
                Log.Info("throwing ArgumentNullException with Details:" +
                     UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo);

                // The exception message carries the code and details, e.g. "8002" followed by the
                // colon string and the null-argument text.
                throw new ArgumentNullException(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo);
            }
        }


        /// <summary>
        /// Launch method without validating URL
        /// </summary>
        /// <param name="commandData"></param>
        public void Launch(Object commandData)
        {
            ULWorkflowManager workflowManager;

            if (commandData != null)
            {
                // Setting the ExitCode to 0 assuming no exceptions
                UniversalLauncher.exitCode = 0;
                UniversalLauncher.exitInfo = "";

                workflowManager = new ULWorkflowManager();
                workflowManager.ExecuteWorkflow(ref commandData);
            }
            else
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.InvalidArgs; //"Exception Code for Arg Null exception";
                UniversalLauncher.exitInfo = Constants.NullArgumentMessage + System.Environment.NewLine;
                Log.Info("throwing ArgumentNullException with Details:" +
                     UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo);

                throw new ArgumentNullException(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo);
            }
        }

        /// <summary>
        /// Launch method with waitforexit and timetowait
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="waitForExit"></param>
        /// <param name="timeToWait"></param>
        public void Launch(Object commandData, Boolean waitForExit, int timeToWait)
        {
            ULWorkflowManager workflowManager;

            if (commandData != null)
            {
                // Setting the ExitCode to 0 assuming no exceptions
                UniversalLauncher.exitCode = 0;
                UniversalLauncher.exitInfo = "";
                UniversalLauncher.waitForExit = waitForExit;
                // The timeout only matters when waiting; otherwise -1 is stored.
                UniversalLauncher.timeToWait = waitForExit ? timeToWait : -1;

                workflowManager = new ULWorkflowManager();
                try
                {
                    workflowManager.ExecuteWorkflow(ref commandData);
                }
                finally
                {
                    // Restored to the defaults, also when the workflow throws, so later Launch
                    // overloads do not inherit the wait.
                    UniversalLauncher.waitForExit = false;
                    UniversalLauncher.timeToWait = -1;
                }
            }
            else
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.InvalidArgs;
                UniversalLauncher.exitInfo = Constants.NullArgumentMessage + System.Environment.NewLine;
                Log.Info("commandData is null, throwing ArgumentNullException..." +
                    UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo);

                throw new ArgumentNullException(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo);
            }
        }
    }
}
