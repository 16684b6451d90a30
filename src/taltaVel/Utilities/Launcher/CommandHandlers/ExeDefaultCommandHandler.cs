/*
 * Launches a program for EXE commands from a List<String> of file name and optional argument
 * string. A first attempt runs with UseShellExecute false. If the exception policy does not
 * rethrow, it retries through the shell. If that also fails, paths containing "sysnative" on a
 * 64-bit OS are retried through ULUtilities.Launchx64 with "system32"; other failures set
 * ProcessLaunchFailed and throw, except native error 1223. Results go to the static
 * UniversalLauncher exit fields, and waiting for the child follows UniversalLauncher.waitForExit
 * and timeToWait.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using taltaVel.Utilities.Launcher.CommandGroups;

namespace taltaVel.Utilities.Launcher.CommandHandlers
{
    public class ExeDefaultCommandHandler : CommandHandlerBase
    {
        private ICommandGroup _commandGroup;

        public override void Execute(ref object commandData)
        {
            if (commandData is string[])
            {
                Log.Info("commandData is a string[]");
            }
            else
            {
                // Only a List<String> is launched; other non-array data leaves the method without
                // any action. The list is copied first so the caller's list is not read again.
                if (commandData is List<String>)
                {
                    List<String> commandDataList = new List<String>();
                    commandDataList.AddRange(commandData as List<String>);

                    Process process = null;
                    ProcessStartInfo psi = null;
                    try
                    {
                        psi = new ProcessStartInfo();
                        // Index 0 is the program; CommandExecutor already quoted or resolved it
                        // through CommandFormatter.
                        psi.FileName = commandDataList[0];
                        try
                        {
                            // FileInfo throws on some malformed or quoted names; the working
                            // directory is then left unset and the launch still goes ahead.
                            FileInfo fi = new FileInfo(psi.FileName);
                            psi.WorkingDirectory = fi.DirectoryName;
                            Log.Info("psi.WorkingDirectory = " + fi.DirectoryName);
                        }
                        catch
                        {
                            //Ignore if any exception occured and move on.
                        }

                        // Index 1, when present, is the whole argument string that CommandExecutor
                        // joined.
                        if (commandDataList.Count > 1)
                        {
                            psi.Arguments = commandDataList[1];
                        }

                        psi.UseShellExecute = false;
                        //add /s to suppress the confirm message box
                        if (psi.FileName.ToLowerInvariant().Trim('"').EndsWith(Constants.RegFileExtension))
                        {
                            psi.Arguments = Constants.SilentSwitch + Constants.SingleSpaceString + psi.FileName;
                            psi.FileName = Constants.RegeditExe;
                        }

                        psi.UseShellExecute = false;
                        
                        Log.Info(" Executing with UseShellExecute=false, FileName=" + psi.FileName + ", Arguments=" + psi.Arguments);

                        process = new Process();
                        process.StartInfo = psi;
                        process.Start();
                        // A timeToWait of -1 waits without limit; any other value is a timeout in
                        // milliseconds. After a timeout the child keeps running, and Dispose only
                        // releases this Process object.
                        if (UniversalLauncher.waitForExit)
                        {
                            Log.Info(" UniversalLauncher.timeToWait=" + UniversalLauncher.timeToWait);
                            if (UniversalLauncher.timeToWait != -1)
                            {
                                process.WaitForExit(UniversalLauncher.timeToWait);
                            }
                            else
                            {
                                process.WaitForExit();
                            }
                        }
                        process.Dispose();
                        Log.Info(" UniversalLauncher.exitCode is =" + (int)Constants.ExitCodeUL.Success);
                        // Success is recorded once Start returns; the result of a timed wait is
                        // not checked.
                        UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.Success;
                    }
                    catch (Exception ex)
                    {

                        // The first error message is put in front of the exit information before
                        // any retry, so it survives even if the retry succeeds.
                        UniversalLauncher.exitInfo = ex.Message + UniversalLauncher.exitInfo;
                        Log.Error("Expected Exception occured-" + ex + "\n\r Trying with UseShellExecute=true;");
                        // The policy decides between rethrowing the original exception unchanged
                        // and falling through to the shell retry.
                        Boolean reThrow = Log.HandleException(ex, MethodBase.GetCurrentMethod().DeclaringType);
                        if (reThrow)
                        {
                            throw;
                        }

                        //Retry with the shell - FileNotFoundException/ Win32 Exception
                        try
                        {
                            // The same start info is reused, including the working directory,
                            // arguments and any regedit rewrite made above.
                            psi.UseShellExecute = true;

                            process = new Process();
                            process.StartInfo = psi;
                            process.Start();
                            if (UniversalLauncher.waitForExit)
                            {
                                if (UniversalLauncher.timeToWait != -1)
                                {
                                    process.WaitForExit(UniversalLauncher.timeToWait);
                                }
                                else
                                {
                                    process.WaitForExit();
                                }
                            }
                            process.Dispose();

                            UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.Success;
                        }
                        catch (Exception newEx)
                        {
                            // This path runs only when the name is non-blank, the OS is 64-bit,
                            // and the name contains "sysnative" in that exact lower case.
                            if ((ULUtilities.Is64bitOS) && (psi.FileName != null)
                                && (psi.FileName.Trim() != String.Empty)
                                && (psi.FileName.IndexOf(Constants.Sysnative) != -1))
                            {
                                string[] fileArguments = new string[2];
                                // For example "C:\Windows\sysnative\x.exe" becomes
                                // "C:\Windows\system32\x.exe" before Launchx64 is called; blank
                                // arguments are passed on as null.
                                psi.FileName = psi.FileName.Replace(Constants.Sysnative, Constants.System32);

                                if (psi.Arguments != null && psi.Arguments.Trim() != String.Empty)
                                {
                                    fileArguments[0] = psi.FileName;
                                    fileArguments[1] = psi.Arguments;
                                }
                                else
                                {
                                    fileArguments[0] = psi.FileName;
                                    fileArguments[1] = null;
                                }
                                // Runs on this thread, so a failure sets the exit code and throws
                                // before Execute returns.
                                _launchx64_DoWork(this, new DoWorkEventArgs(fileArguments));
                            }
                            else
                            {
                                UniversalLauncher.exitCode = (int) Constants.ExitCodeUL.ProcessLaunchFailed;
                                // The exit information names the file and its arguments, using "No
                                // Arguments" when none were set, with earlier details kept below.
                                UniversalLauncher.exitInfo = Constants.FileNameStr +
                                                             ((psi.FileName != null) ? psi.FileName : String.Empty)
                                                             + Constants.SingleSpaceString +
                                                             Constants.ArgumentsStr +
                                                             ((psi.Arguments != null)
                                                                  ? psi.Arguments
                                                                  : Constants.NoArguments)
                                                             + Environment.NewLine + UniversalLauncher.exitInfo;

                                //Security dialog cancelled by the user - FileNotFoundException/ Win32 Exception
                                var win32Exception = newEx as System.ComponentModel.Win32Exception;
                                // Code 1223 overwrites the exit code with UACPromptCancelledByUser
                                // and returns without throwing, only logging the exception.
                                if ((win32Exception != null) && (win32Exception.NativeErrorCode == 1223))
                                {
                                    UniversalLauncher.exitCode =
                                        (int) Constants.ExitCodeUL.UACPromptCancelledByUser;
                                    Log.HandleException(win32Exception, "Log Only Policy");
                                }
                                else
                                {
                                    throw new Exception(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + UniversalLauncher.exitInfo);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the calling thread, so exceptions thrown here reach the caller of Execute.
        /// </summary>
        void _launchx64_DoWork(object sender, DoWorkEventArgs e)
        {
            // Any argument that is not a string[] leaves this method with no action.
            if(e.Argument is string[])
            {
                String[] fileArguments = e.Argument as string[];
                try
                {
                    Boolean launched;
                    if(fileArguments[1] != null && fileArguments[1].Trim() != String.Empty)
                    {
                        launched = ULUtilities.Launchx64(fileArguments[0], fileArguments[1]);
                    }
                    else
                    {
                        launched = ULUtilities.Launchx64(fileArguments[0], null);
                    }

                    // Launchx64 reports a failed launch by returning false.
                    if (!launched)
                    {
                        // This turns a false result into an exception so that it takes the same
                        // catch path as an exception thrown by Launchx64.
                        throw new Win32Exception();
                    }
                }
                catch (Exception)
                {
                    // Both a false result and an exception from Launchx64 end here with
                    // ProcessLaunchFailed and a rethrow.
                    UniversalLauncher.exitCode = (int) Constants.ExitCodeUL.ProcessLaunchFailed;
                    UniversalLauncher.exitInfo = Constants.FileNameStr +
                                                             ((fileArguments[0] != null) ? fileArguments[0] : String.Empty)
                                                             + Constants.SingleSpaceString +
                                                             Constants.ArgumentsStr +
                                                             ((fileArguments[1] != null)
                                                                  ? fileArguments[1]
                                                                  : Constants.NoArguments)
                                                             + Environment.NewLine + UniversalLauncher.exitInfo;
                    throw new Exception(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + UniversalLauncher.exitInfo);
                }
            }
        }

        public override ICommandGroup CommandGroup
        {
            get { return _commandGroup; }
            set { _commandGroup = value; }
        }
    }
}
