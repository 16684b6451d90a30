/*
 * Sends a text message to a fixed local mailslot through Win32 calls. Each SendMessageToMailSlot
 * call opens the slot as a file for writing, writes the whole message once as UTF-16 bytes and
 * closes the handle, so no handle survives between calls. A false result means the open or the
 * write failed; nothing is thrown.
 */
namespace DorreVan.Common.Utility
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;

    public sealed class MailSlotSender
    {
        /// <summary>
        /// SendMessageToMailSlot uses this uint overload, casting the private enum values to uint;
        /// the enum-typed overload below is not called here.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError=true)]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
        [DllImport("Kernel32.dll")]
        private static extern IntPtr CreateFile(string lpFileName, MailSlotSender.DESIRED_ACCESS daDesiredAccess, MailSlotSender.SHARE_MODE smShareMode, IntPtr lpSecurityAttributes, MailSlotSender.CREATION_DISPOSITION dwCreationDisposition, MailSlotSender.FLAGSANDATTRIBUTES dwFlagsAndAttributes, IntPtr hTemplateFile);
        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern bool CloseHandle(IntPtr hObject);
        [DllImport("Kernel32.dll")]
        private static extern bool WriteFile(IntPtr fFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        /// <summary>
        /// Returns true only when both the open and the write succeed; once a handle is obtained it
        /// is closed on success and failure alike.
        /// </summary>
        public bool SendMessageToMailSlot(string _message)
        {
            IntPtr handle = IntPtr.Zero;
            // This fails when no reader has created the slot.
            handle = CreateFile(nameMailSlot, (uint)DESIRED_ACCESS.GENERIC_WRITE, (uint)SHARE_MODE.FILE_SHARE_READ, IntPtr.Zero, (uint)CREATION_DISPOSITION.OPEN_EXISTING, (uint)FLAGSANDATTRIBUTES.FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            // CreateFile signals failure with a handle of -1, not zero, hence the comparison with
            // INVALID_HANDLE_VALUE.
            if (handle == INVALID_HANDLE_VALUE)
            {
                Marshal.GetLastWin32Error();
                return false;
            }
            // Encoding.Unicode yields UTF-16 little-endian, two bytes per character, so "hi"
            // becomes 4 bytes; the reader must decode likewise, and an empty message writes zero
            // bytes.
            byte[] bytes = Encoding.Unicode.GetBytes(_message);
            uint lpNumberOfBytesWritten = 0;
            // Success rests on WriteFile's return value alone; the written count is not compared
            // with the buffer length.
            if (!WriteFile(handle, bytes, (uint) bytes.Length, out lpNumberOfBytesWritten, IntPtr.Zero))
            {
                CloseHandle(handle);
                return false;
            }
            CloseHandle(handle);
            return true;
        }

        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        public static readonly IntPtr MAILSLOT_WAIT_FOREVER = new IntPtr(-1);
        /// <summary>
        /// The \\.\ prefix addresses a mailslot on the local machine.
        /// </summary>
        public static readonly string nameMailSlot = @"\\.\mailslot\hp_advisor_mailslot";

        private enum CREATION_DISPOSITION : ulong
        {
            CREATE_ALWAYS = 2,
            CREATE_NEW = 1,
            OPEN_ALWAYS = 4,
            OPEN_EXISTING = 3,
            TRUNCATE_EXISTING = 5
        }

        private enum DESIRED_ACCESS : ulong
        {
            GENERIC_ALL = 0x10000000,
            GENERIC_EXECUTE = 0x20000000,
            GENERIC_READ = 0x80000000,
            GENERIC_WRITE = 0x40000000
        }

        private enum FLAGSANDATTRIBUTES : ulong
        {
            FILE_ATTRIBUTE_ARCHIVE = 0x20,
            FILE_ATTRIBUTE_COMPRESSED = 0x800,
            FILE_ATTRIBUTE_DIRECTORY = 0x10,
            FILE_ATTRIBUTE_ENCRYPTED = 0x40,
            FILE_ATTRIBUTE_HIDDEN = 2,
            FILE_ATTRIBUTE_NORMAL = 0x80,
            FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x2000,
            FILE_ATTRIBUTE_OFFLINE = 0x1000,
            FILE_ATTRIBUTE_READONLY = 1,
            FILE_ATTRIBUTE_REPARSE_POINT = 0x400,
            FILE_ATTRIBUTE_SPARSE_FILE = 0x200,
            FILE_ATTRIBUTE_SYSTEM = 4,
            FILE_ATTRIBUTE_TEMPORARY = 0x100
        }

        private enum SHARE_MODE : ulong
        {
            FILE_SHARE_DELETE = 4,
            FILE_SHARE_READ = 1,
            FILE_SHARE_WRITE = 2
        }
    }
}
