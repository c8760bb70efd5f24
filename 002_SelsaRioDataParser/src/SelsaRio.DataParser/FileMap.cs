/*
 * Reads a whole file into a StringBuilder as UTF-8 text through a read-only Win32 file mapping
 * instead of stream reads. GetFileContent opens the file with CreateFile and maps all of it. It
 * takes the size and the allocation granularity, then maps successive views of up to 1000
 * granularity units. Each view is copied into a managed array and decoded, and the view is
 * released before the next one is mapped. A failed open or mapping returns an empty builder, and a
 * failed view returns a cleared one.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace SelsaRio.DataParser
{
    public class FileMap
    {
        /// <summary>
        /// Filled by GetSystemInfo. GetFileContent reads only dwAllocationGranularity from it.
        /// </summary>
        internal struct SYSTEM_INFO
        {
            public uint dwOemId;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public uint dwProcessorLevel;
            public uint dwProcessorRevision;
        };

        private const UInt32 GENERIC_READ = 0x80000000;
        private const UInt32 GENERIC_WRITE = 0x40000000;
        private const Int32 OPEN_EXISTING = 3;
        private const Int32 INVALID_HANDLE_VALUE = -1;
        private const Int32 FILE_ATTRIBUTE_NORMAL = 0x80;
        private const UInt32 FILE_FLAG_SEQUENTIAL_SCAN = 0x8000000;
        private const UInt32 PAGE_READONLY = (UInt32)0x02;
        private const UInt32 PAGE_READWRITE = (UInt32)0x04;
        private const Int32 FILE_MAP_COPY = 0x0001;
        private const Int32 FILE_MAP_WRITE = 0x0002;
        private const Int32 FILE_MAP_READ = 0x0004;

        [DllImport("kernel32.dll")]
        internal static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr lpFileMappingAttributes, UInt32 flProtect, UInt32 dwMaximumSizeHigh, UInt32 dwMaximumSizeLow,
                                                string lpName);
        [DllImport("kernel32.dll")]
        internal static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, UInt32 dwDesiredAccess, UInt32 dwFileOffsetHigh, UInt32 dwFileOffsetLow, UInt32 dwNumberOfBytesToMap);

        [DllImport("kernel32.dll")]
        internal static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        [DllImport("kernel32.dll")]
        internal static extern bool CloseHandle(IntPtr hObject);
        
        [DllImport("kernel32.dll")]
        internal static extern IntPtr CreateFile(string lpFileName, UInt32 dwDesiredAccess, FileShare dwShareMode,
                                          IntPtr securityAttrs, FileMode dwCreationDisposition,
                                          UInt32 dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern UInt32 GetFileSize(IntPtr hFile, out UInt32 highSize);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        public static StringBuilder GetFileContent(String path)
        {
            StringBuilder OutPut = new StringBuilder();
            
            IntPtr hFile = CreateFile(path, GENERIC_READ,FileShare.ReadWrite, IntPtr.Zero , FileMode.Open, FILE_ATTRIBUTE_NORMAL | FILE_FLAG_SEQUENTIAL_SCAN, IntPtr.Zero);
            // Compares the handle's value with -1, which CreateFile returns on failure. On failure
            // nothing else runs and the empty builder is returned.
            if (INVALID_HANDLE_VALUE != (Int32)hFile)
            {
                // A maximum size of 0 high and 0 low asks for a mapping as large as the file
                // itself.
                IntPtr hMap = FileMap.CreateFileMapping(hFile, IntPtr.Zero, PAGE_READONLY, 0, 0, null);
                if (hMap != IntPtr.Zero)
                {
                    SYSTEM_INFO SysInfo = new SYSTEM_INFO();
                    FileMap.GetSystemInfo(ref SysInfo);
                    // MapViewOfFile needs view offsets that are multiples of this granularity.
                    // Chunks are whole multiples of it, so every offset after the first stays
                    // aligned.
                    uint allocationGranularity = SysInfo.dwAllocationGranularity;

                    //Get the size of the file
                    ulong fileSize = 0;
                    uint fileSizeHigh=0;
                    fileSize = GetFileSize(hFile, out fileSizeHigh);
                    // GetFileSize returns the low 32 bits and puts the high 32 bits in the out
                    // value, which is shifted up here. For example, high 1 and low 16 give
                    // 4,294,967,312.
                    fileSize |= (ulong)fileSizeHigh << 32;

                    //Close the file handle (but keep the mapping one open)
                    CloseHandle(hFile);

                    //Start file reading
                    ulong start = 0;
                    // The file handle has already been closed, since the mapping object keeps the
                    // file open. With a granularity of 65,536, a chunk is 65,536,000 bytes, and a
                    // smaller file is read in a single view.
                    uint count = 1000 * allocationGranularity;
                    if (fileSize < 1000 * allocationGranularity)
                        count = (uint)fileSize;

                    // One decoder is shared by all chunks, so a multi-byte UTF-8 sequence cut at a
                    // view boundary is held and finished with the next chunk's bytes.
                    Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
                    while (fileSize != 0)
                    {
                        // Only the last chunk shrinks, to the bytes still left.
                        if (fileSize < count)
                            count = (uint)fileSize;
                        // Splits the 64-bit offset into the high and low 32-bit halves that
                        // MapViewOfFile expects.
                        IntPtr view = FileMap.MapViewOfFile(hMap, FILE_MAP_READ, (uint)(start >> 32), (uint)(0x00000000FFFFFFFF & start), count);
                        // A failed view closes the mapping and returns a cleared builder, so text
                        // decoded from earlier chunks is discarded.
                        if (view == IntPtr.Zero)
                        {
                            CloseHandle(hMap);
                            return OutPut.Clear();
                        }
                        else
                        {
                            byte[] AccessByte = new byte[count];
                            System.Runtime.InteropServices.Marshal.Copy(view, AccessByte, 0, (int)count);
                            char[] AccessChars = new char[decoder.GetCharCount(AccessByte, 0, (int)count)];
                            decoder.GetChars(AccessByte, 0, (int)count, AccessChars, 0);
                            OutPut.Append(AccessChars);
                        }

                        // Each view is released before the next is mapped, so at most one chunk is
                        // mapped at a time.
                        UnmapViewOfFile(view);
                        start += count;
                        fileSize -= count;
                    }

                    CloseHandle(hMap);
                }
                else
                {
                    // When the mapping can't be created, only the file handle needs closing, and
                    // the empty builder is returned.
                    CloseHandle(hFile);
                }
            }
            return OutPut;
        }
    }
}
