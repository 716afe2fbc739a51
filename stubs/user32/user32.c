/*
 * user32.c - a stand-in for Windows' user32.dll (built as libuser32.so, which Mono loads for
 * DllImport("user32.dll")). The Windows window manager is not here: these calls do nothing and
 * report success, so the forms' window-dragging and placement calls are harmless no-ops.
 */
#include <stdint.h>

int ReleaseCapture(void) { return 1; }

intptr_t SendMessage(void *hWnd, int msg, int wParam, int lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

int SetWindowPos(void *hWnd, void *after, int x, int y, int cx, int cy, int flags)
{
    (void)hWnd; (void)after; (void)x; (void)y; (void)cx; (void)cy; (void)flags;
    return 1;
}
