namespace DorreVan.Common.Utility
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Native declarations that the library calls.
    /// </summary>
    public static class CInteropServices
    {
        /// <summary>
        /// Tells whether the process runs as a 32-bit process under WOW64.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool IsWow64Process(IntPtr hProcess, out bool wow64Process);
    }
}
