/* Stand-in for shfolder.dll: the desktop folders are $HOME/Desktop, every other folder $HOME. */
#include "win32.h"
#include <stdio.h>
#include <stdlib.h>

int32_t SHGetFolderPathA(HANDLE owner, int32_t folder, HANDLE token, DWORD flags, char *path)
{
    const char *home = getenv("HOME");
    int desktop = folder == 0x00 || folder == 0x10 || folder == 0x19;
    snprintf(path, 260, "%s%s", home ? home : "", desktop ? "/Desktop" : "");
    return 0;
}
