/*
 * Stand-in for Windows' shell32.dll (built as libshell32.so, which Mono loads for DllImport("shell32.dll")).
 * ShellExecute opens a folder window, as Explorer would, on the desktop file of desktop.h.
 */
#include <sys/stat.h>
#include "desktop.h"

#define SE_ERR_FNF 2
#define SE_ERR_PNF 3
#define SE_ERR_NOASSOC 31
#define SE_SUCCESS 42

static const char EXPLORER_TITLE_LAST[] = " - エクスプローラー";

/* "open" with "<dir>" adds a CabinetWClass window, "explore" with /e,"<dir>" an ExplorerWClass one. */
intptr_t ShellExecute(intptr_t hwnd, const char *lpOperation, const char *lpFile,
                      const char *lpParameters, const char *lpDirectory, int nShowCmd)
{
    WINDOW *pWindow;
    const char *szClass;
    char szDir[MAX_TEXT];
    size_t iLength;
    struct stat sStat;
    intptr_t hNew = 0x00010000;
    int i;

    (void)hwnd;
    (void)lpParameters;
    (void)lpDirectory;
    if (lpOperation != NULL && strcmp(lpOperation, "open") == 0) {
        szClass = "CabinetWClass";
    } else if (lpOperation != NULL && strcmp(lpOperation, "explore") == 0) {
        szClass = "ExplorerWClass";
        if (strncmp(lpFile, "/e,", 3) == 0) {
            lpFile += 3;
        }
    } else {
        return SE_ERR_NOASSOC;
    }

    /* The path comes quoted */
    snprintf(szDir, sizeof(szDir), "%s", lpFile[0] == '"' ? lpFile + 1 : lpFile);
    iLength = strlen(szDir);
    if (iLength > 0 && szDir[iLength - 1] == '"') {
        szDir[iLength - 1] = '\0';
    }
    if (stat(szDir, &sStat) != 0) {
        return SE_ERR_FNF;
    }
    if (!S_ISDIR(sStat.st_mode)) {
        return SE_ERR_PNF;
    }

    if (!LoadDesktop() || g_cDesktop.iCount >= MAX_WINDOWS) {
        return SE_ERR_FNF;
    }
    for (i = 0; i < g_cDesktop.iCount; i++) {
        if (g_cDesktop.aWindows[i].hWnd >= hNew) {
            hNew = g_cDesktop.aWindows[i].hWnd + 1;
        }
    }
    pWindow = &g_cDesktop.aWindows[g_cDesktop.iCount++];
    pWindow->hWnd = hNew;
    snprintf(pWindow->szClass, MAX_CLASS, "%s", szClass);
    snprintf(pWindow->szTitle, MAX_TEXT, "%.*s%s", (int)(MAX_TEXT - sizeof(EXPLORER_TITLE_LAST)), szDir,
             EXPLORER_TITLE_LAST);
    pWindow->iShowCmd = nShowCmd == 0 ? 1 : nShowCmd;
    pWindow->rc.left = 100;
    pWindow->rc.top = 100;
    pWindow->rc.right = 900;
    pWindow->rc.bottom = 700;
    return SaveDesktop() ? SE_SUCCESS : SE_ERR_FNF;
}
