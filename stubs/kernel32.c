/* Stand-in for the Windows mailslot calls that MailSlotSender makes through kernel32 (CreateFile,
 * WriteFile, CloseHandle), a host these machines lack. A name \\.\mailslot\NAME stands for the file
 * NAME in the folder that the environment variable MAILSLOT_DIR names, else the temp folder. The
 * slot's reader makes that file; the build compiles this into libKernel32.so. */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* Opens the slot's file for appending only when it exists (OPEN_EXISTING); returns -1 otherwise. */
intptr_t CreateFile(const char *lpFileName, uint32_t dwDesiredAccess, uint32_t dwShareMode, void *lpSecurityAttributes,
                    uint32_t dwCreationDisposition, uint32_t dwFlagsAndAttributes, void *hTemplateFile)
{
    const char *name = strrchr(lpFileName, '\\');
    const char *dir = getenv("MAILSLOT_DIR");
    char path[4096];

    if (dir == NULL || *dir == '\0')
    {
        dir = getenv("TMPDIR");
    }
    if (dir == NULL || *dir == '\0')
    {
        dir = "/tmp";
    }
    snprintf(path, sizeof path, "%s/%s", dir, name != NULL ? name + 1 : lpFileName);
    return open(path, O_WRONLY | O_APPEND);
}

/* Writes the bytes and reports how many were written; true when all were. */
int WriteFile(intptr_t hFile, const unsigned char *lpBuffer, uint32_t nNumberOfBytesToWrite,
              uint32_t *lpNumberOfBytesWritten, void *lpOverlapped)
{
    ssize_t written = write((int)hFile, lpBuffer, nNumberOfBytesToWrite);

    *lpNumberOfBytesWritten = written < 0 ? 0 : (uint32_t)written;
    return written == (ssize_t)nNumberOfBytesToWrite;
}

/* Closes the handle; true when it was open. */
int CloseHandle(intptr_t hObject)
{
    return close((int)hObject) == 0;
}
