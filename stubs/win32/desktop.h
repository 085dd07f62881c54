/*
 * Stand-in for Windows' desktop (user32.dll / shell32.dll), shared by libuser32.so and libshell32.so.
 * These machines have no Windows: the top-level windows are kept in a UTF-8 text file named by the
 * environment variable SFW_DESKTOP, one window a line, tab-separated:
 *   handle  class  title  show command  left  top  right  bottom
 * Every call reads the file; every change writes it back.
 */
#ifndef SFW_DESKTOP_H
#define SFW_DESKTOP_H

#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_WINDOWS 256
#define MAX_TEXT 1024
#define MAX_CLASS 256

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct {
    unsigned int length, flags;
    int showCmd;
    POINT ptMinPosition, ptMaxPosition;
    RECT rcNormalPosition;
} WINDOWPLACEMENT;

typedef struct {
    intptr_t hWnd;
    char szClass[MAX_CLASS];
    char szTitle[MAX_TEXT];
    int iShowCmd;
    RECT rc;
} WINDOW;

typedef struct {
    int iCount;
    WINDOW aWindows[MAX_WINDOWS];
} DESKTOP;

/* The desktop as last read (too large for a thread's stack). */
static DESKTOP g_cDesktop;

/* Reads the desktop file into g_cDesktop; 0 when it can't be read. */
static int LoadDesktop(void)
{
    const char *szPath = getenv("SFW_DESKTOP");
    char szLine[3 * MAX_TEXT];
    FILE *fp;

    g_cDesktop.iCount = 0;
    if (szPath == NULL || (fp = fopen(szPath, "r")) == NULL) {
        return 0;
    }
    while (g_cDesktop.iCount < MAX_WINDOWS && fgets(szLine, sizeof(szLine), fp) != NULL) {
        WINDOW *pWindow = &g_cDesktop.aWindows[g_cDesktop.iCount];
        char *aszField[8];
        int iField = 0;
        char *p = szLine;

        szLine[strcspn(szLine, "\r\n")] = '\0';
        while (iField < 8 && p != NULL) {
            aszField[iField++] = p;
            p = strchr(p, '\t');
            if (p != NULL) {
                *p++ = '\0';
            }
        }
        if (iField < 8) {
            continue;
        }
        pWindow->hWnd = (intptr_t)strtoull(aszField[0], NULL, 0);
        snprintf(pWindow->szClass, MAX_CLASS, "%s", aszField[1]);
        snprintf(pWindow->szTitle, MAX_TEXT, "%s", aszField[2]);
        pWindow->iShowCmd = atoi(aszField[3]);
        pWindow->rc.left = atoi(aszField[4]);
        pWindow->rc.top = atoi(aszField[5]);
        pWindow->rc.right = atoi(aszField[6]);
        pWindow->rc.bottom = atoi(aszField[7]);
        g_cDesktop.iCount++;
    }
    fclose(fp);
    return 1;
}

/* Writes g_cDesktop back to the desktop file; 0 when it can't be written. */
static int SaveDesktop(void)
{
    const char *szPath = getenv("SFW_DESKTOP");
    FILE *fp;
    int i;

    if (szPath == NULL || (fp = fopen(szPath, "w")) == NULL) {
        return 0;
    }
    for (i = 0; i < g_cDesktop.iCount; i++) {
        const WINDOW *pWindow = &g_cDesktop.aWindows[i];
        fprintf(fp, "0x%08llX\t%s\t%s\t%d\t%d\t%d\t%d\t%d\n", (unsigned long long)pWindow->hWnd,
                pWindow->szClass, pWindow->szTitle, pWindow->iShowCmd,
                pWindow->rc.left, pWindow->rc.top, pWindow->rc.right, pWindow->rc.bottom);
    }
    fclose(fp);
    return 1;
}

#endif
