using System;
using DorreVan.Common.Utility;

namespace Example
{
    /// <summary>
    /// Hands its command line to the launcher, waits for the launch and prints the result.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// One argument is launched as a string, several as a string[]. Returns the launcher's exit code.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: Example.exe COMMAND [ARGUMENT ...]");
                return (int)Constants.ExitCodeUL.InvalidArgCount;
            }
            try
            {
                UniversalLauncher.Instance.Launch(args.Length == 1 ? (object)args[0] : args, true, -1);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine("ExitCode: " + UniversalLauncher.ExitCode);
            Console.WriteLine("ExitInfo: " + UniversalLauncher.ExitInfo);
            return UniversalLauncher.ExitCode;
        }
    }
}
