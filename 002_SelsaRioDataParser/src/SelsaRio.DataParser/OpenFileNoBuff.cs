/*
 * Opens a FileStream over a handle created directly by Win32 CreateFile with
 * FILE_FLAG_NO_BUFFERING. Sequential-scan and overlapped flags are added on request. The instance
 * keeps the stream and handle, and closeStream must be called before the object is finalized. If
 * the finalizer still finds an open stream, it prints an error and ends the process with exit code
 * -1.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SelsaRio.DataParser
{
    internal class OpenFileNoBuff
    {
        private const int FILE_FLAG_NO_BUFFERING = 0x20000000;
        private const int FILE_FLAG_OVERLAPPED = 0x40000000;
        private const int FILE_FLAG_SEQUENTIAL_SCAN = 0x8000000;
        private FileStream stream;
        private SafeFileHandle handle;

        [DllImport("KERNEL32", BestFitMapping = false, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, int desiredAccess, FileShare shareMode, IntPtr securityAttrs, FileMode creationDisposition, int flagsAndAttributes, IntPtr templateFile);

        public FileStream openStream(string path, FileMode mode, FileAccess acc, FileShare share, bool sequential, bool async, int blockSize)
        {
            int flagNoBuffering = FILE_FLAG_NO_BUFFERING;
            if (sequential)
                flagNoBuffering |= FILE_FLAG_SEQUENTIAL_SCAN;
            if (async)
                flagNoBuffering |= FILE_FLAG_OVERLAPPED;

            // The flag word always has no-buffering set. Sequential adds the scan hint and async
            // adds overlapped I/O.
            handle = CreateFile(path, (int)acc, share, IntPtr.Zero, mode, flagNoBuffering, IntPtr.Zero);

            // An invalid handle doesn't throw: both fields are cleared and the method returns
            // null, so callers must check for null.
            if (!handle.IsInvalid)
                stream = new FileStream(handle, acc, blockSize, async);
            else
            {
                stream = null;
                handle = null;
            }

            return stream;
        }

        public void closeStream()
        {
            // Calling this again does nothing. Clearing the field is what stops the finalizer from
            // ending the process.
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }

        ~OpenFileNoBuff()
        {
            if (stream != null)
            {
                Console.WriteLine("FATAL ERROR: closeStream() not called, aborting program!");
                Environment.Exit(-1);
            }
        }
    }
}
