/*
 * Stand-in for Windows' user32.dll (built as libuser32.so, which Mono loads for DllImport("user32.dll")).
 * Only the functions that nsSELTALIAWin32API imports, over the desktop file of desktop.h.
 */
#include "desktop.h"

#define WM_CLOSE 0x0010

typedef int (*WNDENUMPROC)(intptr_t hWnd, intptr_t lParam);

/* Reads the desktop and returns the window with this handle, or NULL. */
static WINDOW *LoadWindow(intptr_t hWnd)
{
    int i;

    LoadDesktop();
    for (i = 0; i < g_cDesktop.iCount; i++) {
        if (g_cDesktop.aWindows[i].hWnd == hWnd) {
            return &g_cDesktop.aWindows[i];
        }
    }
    return NULL;
}

/* The window's state as GetWindowPlacement reports it after ShowWindow(iCmd). */
static int ShowState(int iCmd, int iOld)
{
    switch (iCmd) {
    case 0: return 0;                                   /* SW_HIDE */
    case 1: case 9: return 1;                           /* SW_SHOWNORMAL, SW_RESTORE */
    case 2: case 6: case 7: case 11: return 2;          /* the minimise commands */
    case 3: return 3;                                   /* SW_MAXIMIZE */
    default: return iOld;                               /* show / activate only */
    }
}

/* Copies at most nMaxCount - 1 bytes and the NUL; returns the bytes copied. */
static int CopyText(const char *szText, char *lpString, int nMaxCount)
{
    if (nMaxCount <= 0) {
        return 0;
    }
    snprintf(lpString, (size_t)nMaxCount, "%s", szText);
    return (int)strlen(lpString);
}

int EnumWindows(WNDENUMPROC lpEnumFunc, intptr_t lParam)
{
    intptr_t ahWnd[MAX_WINDOWS];
    int iCount, i;

    if (!LoadDesktop()) {
        return 0;
    }
    /* The callback may call back into this library, which reads the desktop again. */
    iCount = g_cDesktop.iCount;
    for (i = 0; i < iCount; i++) {
        ahWnd[i] = g_cDesktop.aWindows[i].hWnd;
    }
    for (i = 0; i < iCount; i++) {
        if (!lpEnumFunc(ahWnd[i], lParam)) {
            break;
        }
    }
    return 1;
}

int GetClassName(intptr_t hWnd, char *lpClassName, int nMaxCount)
{
    WINDOW *pWindow = LoadWindow(hWnd);
    return pWindow == NULL ? 0 : CopyText(pWindow->szClass, lpClassName, nMaxCount);
}

int GetWindowText(intptr_t hWnd, char *lpString, int nMaxCount)
{
    WINDOW *pWindow = LoadWindow(hWnd);
    return pWindow == NULL ? 0 : CopyText(pWindow->szTitle, lpString, nMaxCount);
}

int GetWindowPlacement(intptr_t hWnd, WINDOWPLACEMENT *lpwndpl)
{
    WINDOW *pWindow = LoadWindow(hWnd);

    if (pWindow == NULL) {
        return 0;
    }
    lpwndpl->flags = 0;
    lpwndpl->showCmd = pWindow->iShowCmd;
    lpwndpl->rcNormalPosition = pWindow->rc;
    return 1;
}

int SetWindowPlacement(intptr_t hWnd, const WINDOWPLACEMENT *lpwndpl)
{
    WINDOW *pWindow = LoadWindow(hWnd);

    if (pWindow == NULL) {
        return 0;
    }
    pWindow->iShowCmd = ShowState(lpwndpl->showCmd, pWindow->iShowCmd);
    pWindow->rc = lpwndpl->rcNormalPosition;
    return SaveDesktop();
}

intptr_t FindWindow(const char *lpClassName, const char *lpWindowName)
{
    int i;

    LoadDesktop();
    for (i = 0; i < g_cDesktop.iCount; i++) {
        const WINDOW *pWindow = &g_cDesktop.aWindows[i];
        if ((lpClassName == NULL || strcmp(pWindow->szClass, lpClassName) == 0) &&
            (lpWindowName == NULL || strcmp(pWindow->szTitle, lpWindowName) == 0)) {
            return pWindow->hWnd;
        }
    }
    return 0;
}

/* Returns nonzero when the window was visible before. */
int ShowWindow(intptr_t hWnd, int nCmdShow)
{
    WINDOW *pWindow = LoadWindow(hWnd);
    int iWasVisible;

    if (pWindow == NULL) {
        return 0;
    }
    iWasVisible = pWindow->iShowCmd != 0;
    pWindow->iShowCmd = ShowState(nCmdShow, pWindow->iShowCmd);
    SaveDesktop();
    return iWasVisible;
}

/* WM_CLOSE closes the window at once; other messages are accepted and have no effect. */
int PostMessage(intptr_t hWnd, unsigned int Msg, int wParam, int lParam)
{
    WINDOW *pWindow = LoadWindow(hWnd);

    (void)wParam;
    (void)lParam;
    if (pWindow == NULL) {
        return 0;
    }
    if (Msg == WM_CLOSE) {
        memmove(pWindow, pWindow + 1,
                (size_t)(&g_cDesktop.aWindows[g_cDesktop.iCount] - (pWindow + 1)) * sizeof(WINDOW));
        g_cDesktop.iCount--;
        return SaveDesktop();
    }
    return 1;
}
