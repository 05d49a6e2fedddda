/* Stand-in for uxtheme.dll: no visual styles are active. */
#include "win32.h"

BOOL IsAppThemed(void) { return 0; }
int32_t SetWindowTheme(HANDLE wnd, const WCHAR *app, const WCHAR *list) { return 0; }
