/*
 * Stand-in for the Windows kernel32 calls that SelsaRio.DataParser's FileMap makes
 * (CreateFile, CreateFileMapping, GetSystemInfo, GetFileSize, MapViewOfFile,
 * UnmapViewOfFile, CloseHandle), over open/fstat/mmap, for machines without Windows.
 * Built as kernel32.dll beside the assembly that loads it. Handles are file descriptors,
 * so that they fit the Int32 FileMap compares them as; a failed CreateFile gives -1.
 */
#include <fcntl.h>
#include <stdint.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define GENERIC_WRITE 0x40000000u
#define FILE_MAP_COPY 0x0001u
#define FILE_MAP_WRITE 0x0002u
#define MAX_VIEWS 256

typedef struct
{
    uint32_t dwOemId;
    uint32_t dwPageSize;
    void *lpMinimumApplicationAddress;
    void *lpMaximumApplicationAddress;
    uintptr_t dwActiveProcessorMask;
    uint32_t dwNumberOfProcessors;
    uint32_t dwProcessorType;
    uint32_t dwAllocationGranularity;
    uint16_t dwProcessorLevel;
    uint16_t dwProcessorRevision;
} SYSTEM_INFO;

/* mapped views and their lengths, for UnmapViewOfFile */
static struct { void *address; size_t length; } views[MAX_VIEWS];

/* dwShareMode, lpSecurityAttributes, dwFlagsAndAttributes and hTemplateFile have no
   counterpart here; dwCreationDisposition is FileMode.Open, the one FileMap passes */
intptr_t CreateFile(const char *lpFileName, uint32_t dwDesiredAccess, int32_t dwShareMode, void *lpSecurityAttributes,
                    int32_t dwCreationDisposition, uint32_t dwFlagsAndAttributes, void *hTemplateFile)
{
    /* Windows refuses write access to a file with the read-only attribute, even to an administrator */
    struct stat status;
    if ((dwDesiredAccess & GENERIC_WRITE) && stat(lpFileName, &status) == 0 && (status.st_mode & (S_IWUSR | S_IWGRP | S_IWOTH)) == 0)
    {
        return -1;
    }
    return open(lpFileName, (dwDesiredAccess & GENERIC_WRITE) ? O_RDWR : O_RDONLY);
}

/* the mapping keeps its own descriptor: FileMap closes the file handle before it maps views */
intptr_t CreateFileMapping(intptr_t hFile, void *lpFileMappingAttributes, uint32_t flProtect,
                           uint32_t dwMaximumSizeHigh, uint32_t dwMaximumSizeLow, const char *lpName)
{
    int mapping = dup((int)hFile);
    return mapping < 0 ? 0 : mapping;
}

void GetSystemInfo(SYSTEM_INFO *lpSystemInfo)
{
    uint32_t pageSize = (uint32_t)sysconf(_SC_PAGESIZE);
    lpSystemInfo->dwPageSize = pageSize;
    /* Windows answers 65536, a multiple of the page size here, so view offsets stay valid for mmap */
    lpSystemInfo->dwAllocationGranularity = 65536;
    lpSystemInfo->dwNumberOfProcessors = (uint32_t)sysconf(_SC_NPROCESSORS_ONLN);
}

uint32_t GetFileSize(intptr_t hFile, uint32_t *lpFileSizeHigh)
{
    struct stat status;
    if (fstat((int)hFile, &status) != 0)
    {
        return 0xFFFFFFFFu;
    }
    *lpFileSizeHigh = (uint32_t)((uint64_t)status.st_size >> 32);
    return (uint32_t)status.st_size;
}

void *MapViewOfFile(intptr_t hFileMappingObject, uint32_t dwDesiredAccess, uint32_t dwFileOffsetHigh,
                    uint32_t dwFileOffsetLow, uint32_t dwNumberOfBytesToMap)
{
    int protection = (dwDesiredAccess & (FILE_MAP_COPY | FILE_MAP_WRITE)) ? PROT_READ | PROT_WRITE : PROT_READ;
    off_t offset = (off_t)(((uint64_t)dwFileOffsetHigh << 32) | dwFileOffsetLow);
    for (int i = 0; i < MAX_VIEWS; i++)
    {
        if (views[i].address == 0)
        {
            void *view = mmap(0, dwNumberOfBytesToMap, protection, MAP_PRIVATE, (int)hFileMappingObject, offset);
            if (view == MAP_FAILED)
            {
                return 0;
            }
            views[i].address = view;
            views[i].length = dwNumberOfBytesToMap;
            return view;
        }
    }
    return 0;
}

int32_t UnmapViewOfFile(void *lpBaseAddress)
{
    for (int i = 0; i < MAX_VIEWS; i++)
    {
        if (views[i].address == lpBaseAddress && lpBaseAddress != 0)
        {
            views[i].address = 0;
            return munmap(lpBaseAddress, views[i].length) == 0;
        }
    }
    return 0;
}

int32_t CloseHandle(intptr_t hObject)
{
    return close((int)hObject) == 0;
}
