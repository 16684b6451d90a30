/*
 * Launches a program or file from the List<string> that CommandExecutor builds, reading entry 0 as
 * the file and entry 1 as its arguments. Results go into UniversalLauncher's static exitCode and
 * exitInfo, which every failure path extends before it either throws or returns. A .reg file is
 * rewritten into a silent regedit call before any attempt. Waits follow
 * UniversalLauncher.waitForExit and timeToWait. A start refused with native error 1223, which the
 * code treats as a cancelled UAC prompt, is recorded as UACPromptCancelledByUser without an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using DorreVan.Common.Utility.Logging;
using DorreVan.Common.Utility.CommandGroups;
using System.ComponentModel;

namespace DorreVan.Common.Utility.CommandHandlers
{
    public class ExeDefaultCommandHandler : CommandHandlerBase
    {
        #region ICommandHandler Members

        /// <summary>
        /// Set by CommandHandlerResolver and read by CommandExecutor to decide on EXE formatting.
        /// </summary>
        private ICommandGroup _commandGroup;

        /// <summary>
        /// Launches executeParams[0] with optional arguments [1]. It first tries without the shell,
        /// then with it, then on 64-bit Windows by a sysnative-to-system32 path swap.
        /// </summary>
        public override void Execute(ref object commandData)
        {
            // A string[] means CommandExecutor did not build a launch list, for example because of
            // an empty first element, so nothing starts and exitCode is left as it was.
            if (commandData is string[])
            {
                Log.Info("commandData is a string[]");
                return;
            }

            // Any other type, null included, falls through both checks and the method returns
            // doing nothing.
            if (commandData is List<string>)
            {
                List<string> executeParams = new List<string>();

                executeParams.AddRange(commandData as List<string>);

                Process proc = null;
                ProcessStartInfo psi = null;

                try
                {
                    psi = new ProcessStartInfo();
                    // An empty list throws here after psi exists. Unless the policy rethrows, the
                    // catch retries with no FileName; that start fails too and ends in the
                    // ProcessLaunchFailed branch.
                    psi.FileName = executeParams[0];

                    // The working directory becomes the file's folder. A bare name such as
                    // "notepad.exe" resolves against the current directory, and a name FileInfo
                    // rejects leaves the directory unset.
                    try
                    {
                        FileInfo finfo = new FileInfo(psi.FileName);
                        psi.WorkingDirectory = finfo.DirectoryName;
                        Log.Info("psi.WorkingDirectory = " + finfo.DirectoryName);
                    }
                    catch 
                    {
                    }
                    // Only entry 1 is read as arguments; any later entries are ignored.
                    if (executeParams.Count > 1)
                    {
                        psi.Arguments = executeParams[1];
                    }

                    psi.UseShellExecute = false;

                    // A .reg file, quoted or not, runs silently through regedit.
                    if (psi.FileName.ToLowerInvariant().Trim('"').EndsWith(Constants.RegFileExtension))
                    {
                        // For example, FileName C:\x\a.reg becomes regedit.exe with Arguments "/s
                        // C:\x\a.reg". Arguments from entry 1 are replaced, and the name keeps any
                        // surrounding quotes.
                        psi.Arguments = Constants.SilentSwitch + Constants.SingleSpaceString + psi.FileName;
                        psi.FileName = Constants.RegeditExe;
                    }

                    psi.UseShellExecute = false;
                    Log.Info(" Executing with UseShellExecute=false, FileName=" + psi.FileName + ", Arguments=" + psi.Arguments);
                    proc = new Process();
                    proc.StartInfo = psi;
                    proc.Start();

                    // When waitForExit is false, Execute returns as soon as the program starts.
                    if (UniversalLauncher.waitForExit)
                    {

                        Log.Info(" UniversalLauncher.timeToWait=" + UniversalLauncher.timeToWait);
                        // -1 waits with no limit. Any other value is a millisecond limit, after
                        // which the child keeps running and the launch still counts as a success.
                        if (UniversalLauncher.timeToWait != -1)
                        {
                            proc.WaitForExit(UniversalLauncher.timeToWait);
                        }
                        else
                        {
                            proc.WaitForExit();
                        }
                    }
                    // Dispose frees this Process object only; it does not stop the started
                    // program.
                    proc.Dispose();

                    //Timeout conditions or successfull.
                    Log.Info(" UniversalLauncher.exitCode is =" + (int)Constants.ExitCodeUL.Success);
                    // The child's own exit code is never read, so exitCode reports only that the
                    // start succeeded.
                    UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.Success;
                }
                catch (Exception e)
                {
                    // The first attempt's message is kept in front of exitInfo, so a later failure
                    // report carries both errors.
                    UniversalLauncher.exitInfo = e.Message + UniversalLauncher.exitInfo;
                    Log.Error("Expected Exception occured-" + e + "\n\r Trying with UseShellExecute=true;");

                    // HandleException gets the declaring type here instead of a policy name; a
                    // true result rethrows the original exception and skips both fallbacks.
                    bool reThrow = Log.HandleException(e, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                    if (reThrow)
                    {
                        throw;
                    }

                    try
                    {
                        // The retry reuses psi as it stands, including any regedit rewrite,
                        // working directory and arguments, but goes through the shell.
                        psi.UseShellExecute = true;
                        proc = new Process();
                        proc.StartInfo = psi;
                        proc.Start();
                        if (UniversalLauncher.waitForExit)
                        {
                            if (UniversalLauncher.timeToWait != -1)
                            {
                                proc.WaitForExit(UniversalLauncher.timeToWait);
                            }
                            else
                            {
                                proc.WaitForExit();
                            }

                        }
                        proc.Dispose();

                        //Timeout conditions or successfull.
                        UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.Success;
                    }
                    catch (Exception ex)
                    {
                        // The system32 fallback applies only on a 64-bit OS, and only when
                        // FileName contains "sysnative" in that exact lowercase form, since
                        // IndexOf and Replace here compare case-sensitively.
                        if (ULUtilities.Is64bitOS)
                        {
                            if (psi.FileName != null && psi.FileName.Trim() != string.Empty && psi.FileName.IndexOf(Constants.Sysnative) != -1)
                            {
                                string[] launchParams = new string[2];
                                // For example, C:\Windows\sysnative\cmd.exe becomes
                                // C:\Windows\system32\cmd.exe.
                                psi.FileName = psi.FileName.Replace(Constants.Sysnative, Constants.System32);
                                if (psi.Arguments != null && psi.Arguments.Trim() != string.Empty)
                                {
                                    launchParams[0] = psi.FileName;
                                    launchParams[1] = psi.Arguments;
                                }
                                else
                                {
                                    launchParams[0] = psi.FileName;
                                    launchParams[1] = null;
                                }

                                // Runs on this thread, so a failure sets exitCode and throws
                                // before Execute returns.
                                _launchx64_DoWork(this, new DoWorkEventArgs(launchParams));
                            }
                            else
                            {
                                // exitCode is set before the message is built, so the thrown text
                                // begins with 8004, followed by the file, the arguments and
                                // earlier exitInfo.
                                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.ProcessLaunchFailed;

                                UniversalLauncher.exitInfo = Constants.FileNameStr + (psi.FileName != null ? psi.FileName : string.Empty)
                                + Constants.SingleSpaceString + Constants.ArgumentsStr + (psi.Arguments != null ? psi.Arguments : Constants.NoArguments)
                                + System.Environment.NewLine + UniversalLauncher.exitInfo;

                                /* Check if the underlying exception is due to the UAC prompt cancelled*/
                                Win32Exception winEx = ex as Win32Exception;
                                if (winEx != null && winEx.NativeErrorCode == 1223)
                                {
                                    /*User cancelled the UAC prompt. Don't show any error*/
                                    UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.UACPromptCancelledByUser;
                                    // The log-only policy records the cancel, and Execute returns
                                    // normally with exitCode 8012.
                                    Log.HandleException(winEx, "Log Only Policy");
                                }
                                else
                                {
                                    throw new Exception(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + UniversalLauncher.exitInfo);
                                }
                            }
                        }
                        else
                        {
                            // Same handling as the 64-bit branch takes when the path has no
                            // "sysnative".
                            UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.ProcessLaunchFailed;

                            UniversalLauncher.exitInfo = Constants.FileNameStr + (psi.FileName != null ? psi.FileName : string.Empty)
                            + Constants.SingleSpaceString + Constants.ArgumentsStr + (psi.Arguments != null ? psi.Arguments : Constants.NoArguments)
                            + System.Environment.NewLine + UniversalLauncher.exitInfo;

                            /* Check if the underlying exception is due to the UAC prompt cancelled*/
                            Win32Exception winEx = ex as Win32Exception;
                            if (winEx != null && winEx.NativeErrorCode == 1223)
                            {
                                /*User cancelled the UAC prompt. Don't show any error*/
                                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.UACPromptCancelledByUser;
                                Log.HandleException(winEx, "Log Only Policy");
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

        /// <summary>
        /// Runs on the calling thread. Whitespace-only arguments are passed as null.
        /// </summary>
        private void _launchx64_DoWork(object sender, DoWorkEventArgs e)
        {
            // Any argument other than a string[] makes this a no-op.
            if (e.Argument is string[])
            {
                string[] args = e.Argument as string[];
                try
                {
                    bool launched;
                    if (args[1] != null && args[1].Trim() != string.Empty)
                    {
                        launched = ULUtilities.Launchx64(args[0], args[1]);
                    }
                    else
                    {
                        launched = ULUtilities.Launchx64(args[0],null);
                    }

                    // Launchx64 reports a failed launch by returning false.
                    if (!launched)
                    {
                        throw new Win32Exception();
                    }
                }
                catch (Exception)
                {
                    // This catch also receives the Win32Exception raised for a false result. Every
                    // failure here therefore ends as ProcessLaunchFailed (8004), with the file and
                    // arguments added to exitInfo.
                    UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.ProcessLaunchFailed;

                    UniversalLauncher.exitInfo = Constants.FileNameStr + (args[0] != null ? args[0] : string.Empty)
                    + Constants.SingleSpaceString + Constants.ArgumentsStr + (args[1] != null ? args[1] : Constants.NoArguments)
                    + System.Environment.NewLine + UniversalLauncher.exitInfo;

                    // The throw reaches the caller of Execute.
                    throw new Exception(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + UniversalLauncher.exitInfo);
                }
            }
        }

        public override ICommandGroup CommandGroup
        {
            get { return _commandGroup; }
            set { _commandGroup = value; }
        }

        #endregion
    }
}
