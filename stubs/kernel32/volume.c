/*
 * Stand-in for kernel32's GetVolumeInformation, which Mono does not have: it answers from the
 * root file system (its id as the serial number, its longest file name). Build it with
 * gcc -shared -fPIC and preload it (LD_PRELOAD) so that Mono's kernel32 mapping finds it.
 */
#include <string.h>
#include <sys/statvfs.h>

int GetVolumeInformation(const char *rootPathName, char *volumeName, int volumeNameSize,
                         int *serialNumber, int *maximumComponentLength, int *fileSystemFlags,
                         char *fileSystemName, int fileSystemNameSize)
{
    struct statvfs root;

    (void)rootPathName;
    if (statvfs("/", &root) != 0)
        return 0;

    *serialNumber = (int)root.f_fsid;
    *maximumComponentLength = (int)root.f_namemax;
    *fileSystemFlags = 0;
    if (volumeNameSize > 0)
        volumeName[0] = '\0';
    if (fileSystemNameSize > 0)
        fileSystemName[0] = '\0';
    return 1;
}
