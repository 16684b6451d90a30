using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using Microsoft.Win32;
using SHDocVw;
using Timer = System.Timers.Timer;
using DorreVan.Common.Utility.Logging;
using DorreVan.Common.Utility.Parsers;
using IDictionary = System.Collections.IDictionary;


namespace DorreVan.Common.Utility
{
    /// <summary>
    /// Class to encapsulate DorreVan.Common.Utility.UniversalLauncher
    /// </summary>
    public class UniversalLauncher
    {
        #region Member variables

        // Singleton instance of this class
        private static UniversalLauncher instance;

        // Variables for external passing of values.
        public static bool waitForExit = false;
        /// <summary>
        /// Stays -1 whenever the last three-argument Launch was called without waiting. It is also
        /// put back to -1 after each such call returns.
        /// </summary>
        public static int timeToWait = -1;
        /// <summary>
        /// Exit code and text are static, so every caller and every launch share one pair. Each
        /// Launch resets them to 0 and an empty string before running, and a later launch
        /// overwrites an earlier result.
        /// </summary>
        public static int exitCode = 0;
        /// <summary>
        /// Each failing step prepends its message and a new line, so the newest message comes
        /// first.
        /// </summary>
        public static string exitInfo = null;
        #endregion Member variables

        /// <summary>
        /// Constructor
        /// </summary>
        private UniversalLauncher()
        {
        }

        /// <summary>
        /// Singleton property to get UniversalLauncher instance
        /// </summary>
        public static UniversalLauncher Instance
        {
            get
            {
                // Created on first access. The private constructor makes this property the only
                // source of an instance.
                if (instance == null)
                {
                    instance = new UniversalLauncher();
                }
                return instance;
            }
        }

        /// <summary>
        /// Property used to return the Exit Code of UL.
        /// </summary>
        public static int ExitCode
        {
            set
            {
                exitCode = value;
            }
            get
            {
                return exitCode;
            }
        }

        /// <summary>
        /// Property used to fill Exit Information corresponding to UL Exit code.
        /// </summary>
        public static string ExitInfo
        {
            set
            {
                exitInfo = value;
            }
            get
            {
                return exitInfo;
            }
        }


        #region Public Methods
        /// <summary>
        /// This method is to access Universal Launcher component.This method runs new instance of UL and executes provided Command.
        /// This is BKWard compatible method, to support earlier interfaces.
        /// In this method need not to pass wait_for_exit & time_to_wait variables.
        /// </summary>
        /// <param name="commandData">Command data taking in the form of either array of strings or list of strings. This paramater can go with any of file paths, URI's or EC categories.</param>
        /// <param name="validateUrl">Boolean that tells to validate url or not to validate.
        /// If true then performs the url validation on the provided Command, otherwise it bypasses.
        /// </param>
        public void Launch(object commandData, bool validateUrl)
        {
            ULWorkflowManager workflowManager = null;
            if (commandData != null)
            {
                // Reset before the URL check, so a failed check leaves exit code 1 with empty exit
                // info.
                UniversalLauncher.exitCode = 0;
                UniversalLauncher.exitInfo = "";

                // To Support backward compatibity, below code has been added to provide the old functionality.
                if (validateUrl == true)
                {
                    // ValidateUrl returns true for anything that is not a web address, so only web
                    // addresses can stop the launch here. A failure returns without throwing.
                    if (ULUtilities.ValidateUrl(commandData) == false)
                    {
                        UniversalLauncher.exitCode = 1;
                        return;
                    }
                }
                // End of backward compatibility.

                workflowManager = new ULWorkflowManager();
                workflowManager.ExecuteWorkflow(ref commandData);
            }
            else
            {
                // exitInfo holds only the null-argument message, not text left by an earlier
                // launch. The exception text carries the code, the colon separator and exitInfo.
                exitCode = (int)Constants.ExitCodeUL.InvalidArgs;
                exitInfo = Constants.NullArgumentMessage + Environment.NewLine;
                Log.Info("throwing ArgumentNullException with Details:" + exitCode + Constants.ColonString + exitInfo);
                throw new ArgumentNullException(exitCode + Constants.ColonString + exitInfo);
            }
        }

        /// <summary>
        /// This api has been published to provide Backward Compatibity. 
        /// This method is to access Universal Launcher component.This method runs new instance of UL and executes provided Command.
        /// In this method need not to pass wait_for_exit & time_to_wait variables.
        /// </summary>
        /// <param name="commandData">String object or array of strings corresponding to cmd to execute</param>
        public void Launch(object commandData)
        {
            ULWorkflowManager workflowManager = null;
            if (commandData != null)
            {
                exitCode = 0;
                exitInfo = "";

                workflowManager = new ULWorkflowManager();
                workflowManager.ExecuteWorkflow(ref commandData);
            }
            else
            {
                exitCode = (int)Constants.ExitCodeUL.InvalidArgs;
                exitInfo = Constants.NullArgumentMessage + Environment.NewLine;
                Log.Info("throwing ArgumentNullException with Details:" + exitCode + Constants.ColonString + exitInfo);
                throw new ArgumentNullException(exitCode + Constants.ColonString + exitInfo);
            }
        }

        /// <summary>
        /// This method is to access Universal Launcher component.This method runs new instance of UL and executes provided Command
        /// </summary>
        /// <param name="commandData">A Command to execute either file path or url or a EC category. This paramater can go with any of file paths, URI's or EC categories.</param>
        /// <param name="waitForExit">A boolen value showing whether to wait for process is complete.</param>
        /// <param name="timeToWait">An integer value showing the timeout in milliseconds.</param>
        public void Launch(object commandData, bool waitForExit, int timeToWait)
        {
            ULWorkflowManager workflowManager = null;
            if (commandData != null)
            {

                exitCode = 0;
                exitInfo = "";

                // Published through statics for the workflow to read. timeToWait is forced to -1
                // when not waiting, so a timeout from the argument is never kept without a wait.
                UniversalLauncher.waitForExit = waitForExit;

                if (waitForExit == false)
                {
                    UniversalLauncher.timeToWait = -1;
                }
                else
                {
                    UniversalLauncher.timeToWait = timeToWait;
                }

                workflowManager = new ULWorkflowManager();
                try
                {
                    workflowManager.ExecuteWorkflow(ref commandData);
                }
                finally
                {
                    //Reset waitForExit and timeToWait Variables to their Default Values.
                    UniversalLauncher.waitForExit = false;
                    // Put back to defaults, also when the workflow throws, so a later one- or
                    // two-argument Launch, which never sets them, does not inherit this call's
                    // wait settings.
                    UniversalLauncher.timeToWait = -1;
                }
            }
            else
            {
                exitCode = (int)Constants.ExitCodeUL.InvalidArgs;
                exitInfo = Constants.NullArgumentMessage + Environment.NewLine;
                Log.Info("commandData is null, throwing ArgumentNullException..." + exitCode + Constants.ColonString + exitInfo);
                throw new ArgumentNullException(exitCode + Constants.ColonString + exitInfo);
            }
        }

        #endregion

    }

}
