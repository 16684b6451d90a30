// Stand-in for the COM interop of the browser, a host these machines lack. It writes one line to
// standard output with what it was asked.
using System;
using System.Text;

namespace SHDocVw
{
    /// <summary>
    /// A browser window.
    /// </summary>
    public class InternetExplorer
    {
        /// <summary>
        /// Writes the address, flags, target frame, headers and the post data decoded as ASCII.
        /// </summary>
        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            byte[] post = PostData as byte[];
            Console.WriteLine("InternetExplorer Navigate: " + URL + " flags=" + Flags + " frame=" + TargetFrameName
                + " headers=" + Convert.ToString(Headers).Trim() + " post=" + (post != null ? Encoding.ASCII.GetString(post) : string.Empty));
        }
    }
}
