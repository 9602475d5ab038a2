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

/* The wide-character entry point takes the same messages (a tree view's state image list, TVM_SETIMAGELIST,
   has no native tree to go to: not handled). */
intptr_t SendMessageW (void *window, intptr_t message, intptr_t wParam, intptr_t lParam)
{
    return SendMessage (window, message, wParam, lParam);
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

/* Capture, window tree and dialog keys for a popup editor: no native windows here, so nothing holds the capture, no
   window is under a point (so it has no root and the owner cannot be set), and no dialog takes keys. */
void *GetCapture (void) { return NULL; }
int ReleaseCapture (void) { return 1; }
void *WindowFromPoint (int x, int y) { return NULL; }
void *GetAncestor (void *window, unsigned int flags) { return window; }
intptr_t GetWindowLong (void *window, int index) { return 0; }
intptr_t SetWindowLong (void *window, int index, intptr_t value) { return 0; }
int IsDialogMessage (void *dialog, void *msg) { return 0; }
int IsWindowUnicode (void *window) { return 1; }

/* A message loop of its own (PeekMessage, GetMessage, TranslateMessage, DispatchMessage, WaitMessage): the queue is
   the WinForms one of the running Mono, reached through its embedding API (XplatUI, which WinForms' own loop uses).
   Mono cannot peek without removing, so a peeked message is held here until GetMessage takes it; the last message got
   is the one translated and dispatched. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>

typedef struct { void *hwnd; int32_t message; intptr_t wParam, lParam; int32_t time, x, y; } Win32Msg;

static void *(*mono_image_loaded_p) (const char *);
static void *(*mono_class_from_name_p) (void *, const char *, const char *);
static void *(*mono_class_get_method_from_name_p) (void *, const char *, int);
static void *(*mono_class_get_field_from_name_p) (void *, const char *);
static void *(*mono_runtime_invoke_p) (void *, void *, void **, void **);
static void *(*mono_object_new_p) (void *, void *);
static void *(*mono_domain_get_p) (void);
static void *(*mono_thread_current_p) (void);
static void *(*mono_object_unbox_p) (void *);
static uint32_t (*mono_gchandle_new_p) (void *, int);
static void (*mono_field_get_value_p) (void *, void *, void *);
static void (*mono_field_set_value_p) (void *, void *, void *);

static void *xplatui, *msgClass, *held;
static int heldPending;

static int LoopInit (void)
{
    if (held != NULL)
        return 1;
#define BIND(name) if ((*(void **) &name##_p = dlsym (RTLD_DEFAULT, #name)) == NULL) return 0
    BIND (mono_image_loaded); BIND (mono_class_from_name); BIND (mono_class_get_method_from_name);
    BIND (mono_class_get_field_from_name); BIND (mono_runtime_invoke); BIND (mono_object_new); BIND (mono_domain_get);
    BIND (mono_thread_current); BIND (mono_object_unbox); BIND (mono_gchandle_new); BIND (mono_field_get_value);
    BIND (mono_field_set_value);
    void *image = mono_image_loaded_p ("System.Windows.Forms");
    if (image == NULL)
        return 0;
    xplatui = mono_class_from_name_p (image, "System.Windows.Forms", "XplatUI");
    msgClass = mono_class_from_name_p (image, "System.Windows.Forms", "MSG");
    if (xplatui == NULL || msgClass == NULL)
        return 0;
    held = mono_object_new_p (mono_domain_get_p (), msgClass);
    mono_gchandle_new_p (held, 1);
    return 1;
}

static void *Invoke (const char *name, int count, void **args)
{
    void *exception = NULL;
    void *result = mono_runtime_invoke_p (mono_class_get_method_from_name_p (xplatui, name, count), NULL, args, &exception);
    return exception != NULL ? NULL : result;
}

static void *Queue (void)
{
    void *args[1] = { mono_thread_current_p () };
    return Invoke ("StartLoop", 1, args);
}

static void Field (const char *name, void *value, int set)
{
    void *field = mono_class_get_field_from_name_p (msgClass, name);
    if (set)
        mono_field_set_value_p (held, field, value);
    else
        mono_field_get_value_p (held, field, value);
}

static void CopyHeld (Win32Msg *msg)
{
    int32_t pt[2] = { 0, 0 };
    Field ("hwnd", &msg->hwnd, 0); Field ("message", &msg->message, 0); Field ("wParam", &msg->wParam, 0);
    Field ("lParam", &msg->lParam, 0); Field ("time", &msg->time, 0); Field ("pt", pt, 0);
    msg->x = pt[0];
    msg->y = pt[1];
}

/* Fills the held message from the queue: waiting for one, or only if one is there. */
static int Take (int wait)
{
    intptr_t none = 0;
    int32_t all = 0;
    uint32_t remove = 1;
    void *args[6] = { Queue (), mono_object_unbox_p (held), &none, &all, &all, &remove };
    void *result = Invoke (wait ? "GetMessage" : "PeekMessage", wait ? 5 : 6, args);
    return result != NULL && *(uint8_t *) mono_object_unbox_p (result);
}

int PeekMessage (Win32Msg *msg, void *window, int filterMin, int filterMax, int remove)
{
    if (!LoopInit () || (!heldPending && !(heldPending = Take (0))))
        return 0;
    CopyHeld (msg);
    if (remove & 1)
        heldPending = 0;
    return 1;
}

int GetMessageW (Win32Msg *msg, void *window, int filterMin, int filterMax)
{
    if (!LoopInit ())
        return 0;
    if (!heldPending)
        Take (1);
    heldPending = 0;
    CopyHeld (msg);
    return msg->message != 0x0012; /* WM_QUIT */
}

int GetMessageA (Win32Msg *msg, void *window, int filterMin, int filterMax)
{
    return GetMessageW (msg, window, filterMin, filterMax);
}

/* The message got last, with the parameters the caller may have changed. */
static void *Held (Win32Msg *msg)
{
    Field ("wParam", &msg->wParam, 1);
    Field ("lParam", &msg->lParam, 1);
    return mono_object_unbox_p (held);
}

int TranslateMessage (Win32Msg *msg)
{
    void *args[1];
    if (!LoopInit ())
        return 0;
    args[0] = Held (msg);
    return Invoke ("TranslateMessage", 1, args) != NULL;
}

intptr_t DispatchMessageW (Win32Msg *msg)
{
    void *args[1];
    if (!LoopInit ())
        return 0;
    args[0] = Held (msg);
    void *result = Invoke ("DispatchMessage", 1, args);
    return result != NULL ? *(intptr_t *) mono_object_unbox_p (result) : 0;
}

intptr_t DispatchMessageA (Win32Msg *msg)
{
    return DispatchMessageW (msg);
}

int WaitMessage (void)
{
    if (LoopInit () && !heldPending)
        heldPending = Take (1);
    return 1;
}

/* ---------------------------------------------------------------- icons */
/* An icon handle here is a GDI+ bitmap (see shell32.c): destroying it disposes that image. */
int DestroyIcon (void *icon)
{
    typedef int (*DisposeImage) (void *);
    void *gdiplus = dlopen ("libgdiplus.so.0", RTLD_LAZY);
    DisposeImage dispose = gdiplus != NULL ? (DisposeImage) dlsym (gdiplus, "GdipDisposeImage") : NULL;
    return icon != NULL && dispose != NULL && 0 == dispose (icon);
}
