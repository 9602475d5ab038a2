/* Stand-in for the DDE client functions of user32.dll. There is no DDE here: a conversation always connects, and
   each XTYP_EXECUTE command is recorded, one line a command, in the file named by the environment variable
   DDE_RECORD (else on standard error). */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

#define XTYP_EXECUTE 0x4050

unsigned int DdeInitializeW (uint32_t *instance, void *callback, uint32_t command, uint32_t reserved)
{
    *instance = 1;
    return 0;
}

void *DdeCreateStringHandleW (uint32_t instance, const uint16_t *text, int codePage)
{
    return (void *) text;
}

int DdeFreeStringHandle (uint32_t instance, void *handle)
{
    return 1;
}

void *DdeConnect (uint32_t instance, void *service, void *topic, void *context)
{
    return (void *) 1;
}

void *DdeClientTransaction (const char *data, uint32_t length, void *conversation, void *item, unsigned int format,
                            unsigned int type, uint32_t timeout, uint32_t *result)
{
    if (type == XTYP_EXECUTE && data != NULL)
    {
        const char *path = getenv ("DDE_RECORD");
        FILE *out = path != NULL ? fopen (path, "a") : stderr;
        if (out == NULL)
            return NULL;
        fprintf (out, "%.*s\n", (int) length, data);
        if (out != stderr)
            fclose (out);
    }
    if (result != NULL)
        *result = 0;
    return (void *) 1;
}

int DdeDisconnect (void *conversation)
{
    return 1;
}

int DdeUninitialize (uint32_t instance)
{
    return 1;
}

/* Window messages and window rectangles: there are no native windows here. A list view's columns cannot be
   reordered natively, so LVM_GETCOLUMNORDERARRAY gives the columns in their own order; any other message is not
   handled (0), and a window has no rectangle (zeroed, failure). */
#define LVM_GETCOLUMNORDERARRAY (0x1000 + 59)

intptr_t SendMessage (void *window, intptr_t message, intptr_t wParam, intptr_t lParam)
{
    if ((int) message == LVM_GETCOLUMNORDERARRAY && lParam != 0)
    {
        int32_t *order = (int32_t *) lParam;
        for (intptr_t i = 0; i < wParam; i++)
            order[i] = (int32_t) i;
        return 1;
    }
    return 0;
}

int GetWindowRect (void *window, int32_t *rect)
{
    rect[0] = rect[1] = rect[2] = rect[3] = 0;
    return 0;
}

/* The caret: there is no native caret here; the position last set is the one read back. */
static int32_t caretX, caretY;

int GetCaretPos (int32_t *point)
{
    point[0] = caretX;
    point[1] = caretY;
    return 1;
}

int SetCaretPos (int x, int y)
{
    caretX = x;
    caretY = y;
    return 1;
}

/* Waiting for input while a drop-down is open: no native input queue here, so it waits up to 10 ms of the timeout
   and reports the timeout (WAIT_TIMEOUT). */
#include <unistd.h>
#define WAIT_TIMEOUT 258

uint32_t MsgWaitForMultipleObjects (uint32_t count, void *handles, int waitAll, uint32_t milliseconds, uint32_t wakeMask)
{
    usleep ((milliseconds < 10 ? milliseconds : 10) * 1000);
    return WAIT_TIMEOUT;
}

/* Global keyboard hooks: there is no keyboard here, so a hook is installed (a handle) and never called. */
int SetWindowsHookEx (int idHook, void *proc, void *module, uint32_t threadId)
{
    return idHook > 0 ? idHook : 1;
}

int UnhookWindowsHookEx (int hook)
{
    return 1;
}
