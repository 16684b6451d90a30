// Stand-in for the COM interop of the Windows help viewer, a host these machines lack. It writes
// one line to standard output with what it was asked.
using System;

namespace HelpPane
{
    /// <summary>
    /// The help pane's interface.
    /// </summary>
    public interface HxHelpPane
    {
        /// <summary>
        /// Shows a help topic.
        /// </summary>
        void DisplayTask(string url);

        /// <summary>
        /// Shows the results of a help search.
        /// </summary>
        void DisplaySearchResults(string searchQuery);
    }

    /// <summary>
    /// The help pane's class.
    /// </summary>
    public class HxHelpPaneClass : HxHelpPane
    {
        /// <summary>
        /// Writes the help topic it was asked to show.
        /// </summary>
        public void DisplayTask(string url)
        {
            Console.WriteLine("HelpPane DisplayTask: " + url);
        }

        /// <summary>
        /// Writes the search text it was asked to search for.
        /// </summary>
        public void DisplaySearchResults(string searchQuery)
        {
            Console.WriteLine("HelpPane DisplaySearchResults: " + searchQuery);
        }
    }
}
