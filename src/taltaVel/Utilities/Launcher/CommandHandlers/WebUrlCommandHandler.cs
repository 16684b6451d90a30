/*
 * Opens a URL for WEBURL commands. A non-array value or a one-element array goes to Process.Start.
 * An array of two or more opens the first item in a new Internet Explorer window through COM and
 * posts the second item as ASCII form data. The browser call runs on its own thread and reports
 * back through navigationError. Any failure that reaches Execute's catch sets WebURLLaunchFailed
 * and is rethrown only under the propagate policy.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using SHDocVw;
using taltaVel.Utilities.Launcher.CommandGroups;

namespace taltaVel.Utilities.Launcher.CommandHandlers
{
    public class WebUrlCommandHandler : CommandHandlerBase
    {
        private ICommandGroup _commandGroup;

        /// <summary>
        /// Navigation state lives in fields because WebNavigate takes no parameters and runs on
        /// another thread. The object-typed fields are passed to Navigate by ref.
        /// </summary>
        String url;
        object oBrowserNavFlags, oFrame, vPost, vHeader;
        Exception navigationError;

		public override void Execute(ref object commandData)
        {
            try
            {
                if (commandData is string[])
                {
                    if ((commandData as string[])[0] != null)
                    {
                        String[] arguments = commandData as string[];

                        // A one-element array is launched the same way as a plain string, with no
                        // post data.
                        if (arguments.Length == 1)
                        {
                            Process.Start(arguments[0]);
                            return;
                        }

                        //Code changes to launch the Browser in a New empty windown

		oBrowserNavFlags = 0x1;
		oFrame = "_BLANK";
		vPost = null;
		vHeader = "Content-Type: application/x-www-form-urlencoded" + Environment.NewLine;

		url = arguments[0];
                // Only arguments[1] becomes the request body, so further items are ignored. ASCII
                // encoding turns each non-ASCII character into '?'.
                vPost = Encoding.ASCII.GetBytes(arguments[1]);
                // Navigation runs on its own thread and is waited for. A failure that the policy
                // propagates is thrown here, so the catch below records it in the exit code.
                Thread thread = new Thread(WebNavigate);
                thread.Start();
                // Join blocks until WebNavigate returns, so navigationError is final when it is
                // checked below.
                thread.Join();
                if (navigationError != null)
                {
                    throw navigationError;
                }
                        }
                }
                else if (commandData != null)
                {
                    // Any other non-null data is started through its ToString text.
                    Process.Start(commandData.ToString());
                }
            }
            catch (Exception ex)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.WebURLLaunchFailed;
                UniversalLauncher.exitInfo = Constants.CommandDataStr + ((commandData != null) ? commandData.ToString() : String.Empty) + Constants.SingleSpaceString + Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error((UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + ex));
                Boolean reThrow = Log.HandleException(ex, "Propagate Policy");
                if (reThrow)
                {
                    Log.Info("Throwing Exception...Exit Info:" + UniversalLauncher.ExitInfo);
                    throw new Exception(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + ex.Message);
                }
            }
        }

        public override ICommandGroup CommandGroup
        {
            get { return _commandGroup; }
            set { _commandGroup = value; }
        }

        /// <summary>
        /// Runs on a worker thread, so a failure that the policy propagates is kept for Execute to
        /// throw.
        /// </summary>
        private void WebNavigate()
        {
            try
            {
                InternetExplorer IE = new InternetExplorer();
                // The frame, flags, header and body sent here are the ones Execute set before
                // starting the thread.
                IE.Navigate(url, ref oBrowserNavFlags, ref oFrame, ref vPost, ref vHeader);
            }
            catch (Exception ex)
            {
                // A failure that the policy does not propagate is only logged; navigationError
                // stays null and Execute reports success.
                Log.Error("WebNavigate() failed !, URL:" + url + ", Exception: " + ex);
                Boolean reThrow = Log.HandleException(ex, "Propagate Policy");
                if (reThrow)
                {
                    Log.Info("WebNavigate() failed, throwing Exception...Exit Info:" + UniversalLauncher.ExitInfo);
                    navigationError = new Exception("WebNavigate() failed !", ex);
                }
            }
        }
    }
}
