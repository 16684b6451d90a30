/*
 * Opens a URL in one of two ways. A single string, or an array of one element, goes to
 * Process.Start. An array of two or more elements is sent as a form POST through a new
 * InternetExplorer object on a separate thread, with element 0 as the URL and element 1 as the
 * body. The private fields carry the navigation arguments, and any propagated failure, between
 * Execute and that thread. Failures set exitCode to WebURLLaunchFailed (8010).
 */
using System;
using System.Text;
using System.Threading;
using System.Diagnostics;
using DorreVan.Common.Utility.CommandGroups;
using DorreVan.Common.Utility.Logging;


using Microsoft.Win32;
using SHDocVw;

namespace DorreVan.Common.Utility.CommandHandlers
{
    public class WebUrlCommandHandler : CommandHandlerBase
    {
        #region ICommandHandler Members
        private ICommandGroup _commandGroup;
        private string url;
        /// <summary>
        /// Filled by Execute before the navigation thread starts. ThreadStart passes no parameters,
        /// so WebNavigate reads them from here and hands them to Navigate by ref.
        /// </summary>
        private object oBrowserNavFlags;
        private object oFrame;
        private object vPost;
        private object vHeader;
        /// <summary>
        /// Assigned only by WebNavigate, and only when the policy propagates its failure; Execute
        /// rethrows it after Join.
        /// </summary>
        private Exception navigationError;

        public override void Execute(ref object commandData)
        {
            try
            {
                if (commandData is string[])
                {
                    if ((commandData as string[])[0] != null) 
                    {
                        string [] data=(commandData as string[]);
                        // Only a one-element array is opened with Process.Start; two or more
                        // elements switch to the POST path.
                        if (data.Length == 1)
                        {
                            Process.Start(data[0]);
                        }
                        else
                        {
                            oBrowserNavFlags = 1;
                            oFrame = "_BLANK";
                            vPost = null;
                            // The header line ends in a newline; array elements past index 1 are
                            // not read.
                            vHeader = "Content-Type: application/x-www-form-urlencoded" + System.Environment.NewLine;
                            url = data[0];
                            // The body is ASCII-encoded, so characters outside ASCII become '?';
                            // for example, "q=café" is sent as "q=caf?".
                            vPost = System.Text.Encoding.ASCII.GetBytes(data[1]);

                            // Navigation runs on a separate thread and is waited for. A failure
                            // that the policy propagates is thrown here, so this catch sets
                            // exitCode for it.
                            Thread navigationThread = new Thread(new ThreadStart(WebNavigate));
                            navigationThread.Start();
                            navigationThread.Join();
                            if (navigationError != null)
                            {
                                throw navigationError;
                            }
                        }
                    }
                }
                else if (commandData != null)
                {
                    // Other non-null data is opened from its ToString text; null data does
                    // nothing.
                    Process.Start(commandData.ToString());
                }

            }
            catch (Exception e)
            {
                UniversalLauncher.exitCode = (int)Constants.ExitCodeUL.WebURLLaunchFailed;

                // For array data, ToString gives the type name System.String[] rather than the
                // URL, so exitInfo records that.
                UniversalLauncher.exitInfo = Constants.CommandDataStr + (commandData != null ? commandData.ToString() : string.Empty)
                    + Constants.SingleSpaceString + System.Environment.NewLine + UniversalLauncher.exitInfo;
                Log.Error(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + e);
                bool reThrow = Log.HandleException(e, "Propagate Policy");
                if (reThrow == true)
                {
                    Log.Info("Throwing Exception...Exit Info:" + UniversalLauncher.ExitInfo);
                    throw new Exception(UniversalLauncher.exitCode + Constants.ColonString + UniversalLauncher.exitInfo + Constants.ColonString + e.Message);
                }
            }
        }

        public override ICommandGroup CommandGroup
        {
            get { return _commandGroup; }
            set { _commandGroup = value; }
        }

        #endregion


        private void WebNavigate()
        {
            try
            {
                // A new InternetExplorer object is created for every POST.
                SHDocVw.InternetExplorer ie = new SHDocVw.InternetExplorer();
                ie.Navigate(url, ref oBrowserNavFlags, ref oFrame, ref vPost, ref vHeader);
            }
            catch (Exception e)
            {
                Log.Error("WebNavigate() failed !, URL:" + url + ", Exception: " + e);
                bool reThrow = Log.HandleException(e, "Propagate Policy");
                if (reThrow == true)
                {
                    Log.Info("WebNavigate() failed, throwing Exception...Exit Info:" + UniversalLauncher.ExitInfo);
                    
                    // Kept for Execute to throw, since an exception thrown on this thread would
                    // end the process.
                    navigationError = new Exception("WebNavigate() failed !", e);
                }
            }
        }

    
    }
}
