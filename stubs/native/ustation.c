/* Stand-in for the host program's C API (ustation.dll, with its forwarders stdmdlmap.dll and nativewindow.dll):
   only the functions the parts' jobs call. Host windows and dialogs, their docking and focus, the message center
   and view groups are kept in memory. There are no native windows: a host window is a zeroed block of 512 bytes (an mswindow or
   guidialog), whose fields the managed parts read by offset. Offsets kept here:
     0 dialog id            4 screen number         8 dock code (0 not docked, 1 left .. 4 bottom)
    12 content window handle (the form or control shown in it)
    16 secondary hook       24 focusable            28 width              32 height            36 content attached
    40 managed child hook   48 close command queued
   464 handle of the managed control hosting the dialog, with flag 0x0800 in the word at 508
   480, 484 flags (0x8 at 480: resizable)
   488 .NET docked          492 auto-hide state     496 last docking-state message
   500 last auto-hide message state                 504 its "changed" argument
   The view area is 1024 x 768 on each screen; one application window unless HOST_APPLICATION_WINDOWS is 2.
   Status: 0 success, 32768 error, -763 view group not found. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>

#define EXPORT __attribute__((visibility("default")))
#define SUCCESS 0
#define ERROR 32768
#define VIEWGROUP_NOT_FOUND (-763)
#define BLOCK_SIZE 512
#define SCREEN_WIDTH 1024
#define SCREEN_HEIGHT 768
#define AT(w, off, type) (*(type *) ((char *) (w) + (off)))

enum { MSG_HIDE = 20, MSG_DOCKEDEXTENT = 26, MSG_BEFOREUNDOCK = 29, EXTENT_SPECIFIED = 2 };

/* The dialog message block hooks get, as the managed DialogMessage declares it. */
typedef struct
{
    int msgUnderstood, messageType, db, dialogId, userDataP, dockPosition, extentFlag, dockExtentX, dockExtentY,
        hookHandled, oldContentOX, oldContentOY, oldContentCX, oldContentCY, newContentOX, newContentOY,
        newContentCX, newContentCY;
} DialogMessage;

typedef void (*Hook) (DialogMessage *);

static void *s_inputFocus;
static void *s_viewArea[2];
static intptr_t s_fillHandle[2];
static int s_dockingArea[2][4];
static char s_application[256];

static void *newWindow (int id, int width, int height)
{
    void *w = calloc (1, BLOCK_SIZE);
    AT (w, 0, int) = id;
    AT (w, 28, int) = width;
    AT (w, 32, int) = height;
    return w;
}

static int sendMessage (void *w, DialogMessage *m)
{
    Hook hook = AT (w, 16, Hook);
    m->dialogId = AT (w, 0, int);
    if (hook != NULL)
        hook (m);
    return m->msgUnderstood;
}

/* ---------------------------------------------------------------- nativewindow */
EXPORT void mdlNativeWindow_initialize (const char *app) { snprintf (s_application, sizeof s_application, "%s", app ? app : ""); }
EXPORT int mdlNativeWindow_isTwoApplicationWindows (void) { const char *n = getenv ("HOST_APPLICATION_WINDOWS"); return n != NULL && atoi (n) == 2; }
EXPORT int mdlNativeWindow_setSecondaryDialogHook (void *w, Hook hook, void *interests) { AT (w, 16, Hook) = hook; return SUCCESS; }
EXPORT intptr_t mdlNativeWindow_getWindowHandle (void *w) { return w == NULL ? 0 : AT (w, 12, int); }
EXPORT int mdlNativeWindow_setAsContent (intptr_t handle, int32_t userData, void *parent) { AT (parent, 12, int) = (int) handle; return SUCCESS; }
EXPORT int mdlNativeWindow_attachContent (void *parent, int a) { AT (parent, 36, int) = 1; return SUCCESS; }
EXPORT intptr_t mdlNativeWindow_getMainHandle (int screen) { return 0; }
EXPORT int mdlNativeWindow_onSetFocus (void *w, intptr_t old) { s_inputFocus = w; return SUCCESS; }
EXPORT int mdlNativeWindow_onKillFocus (void *w, intptr_t gaining) { if (s_inputFocus == w) s_inputFocus = NULL; return SUCCESS; }
EXPORT int mdlNativeWindow_onMouseActivate (void *w, intptr_t hitTest, int message) { s_inputFocus = w; return SUCCESS; }

/* A dockable host window of that dialog id, hooked, not docked yet. */
EXPORT int mdlNativeWindow_getDockableWindow2 (void **w, int id, const char *title, Hook hook, void *interests, const char *alias, int moveHandle)
{
    *w = newWindow (id, 0, 0);
    AT (*w, 16, Hook) = hook;
    return SUCCESS;
}

/* ---------------------------------------------------------------- windows */
EXPORT void *mdlDialog_getViewAreaBackground (int32_t screen)
{
    if (screen < 0 || screen > 1)
        return NULL;
    if (s_viewArea[screen] == NULL)
        s_viewArea[screen] = newWindow (0, SCREEN_WIDTH, SCREEN_HEIGHT);
    AT (s_viewArea[screen], 4, int) = screen;
    return s_viewArea[screen];
}

EXPORT int mdlWindow_screenNumSet (void *w, int32_t screen) { AT (w, 4, int) = screen; return SUCCESS; }
EXPORT void mdlWindow_setFocusable (void *w, int focusable) { AT (w, 24, int) = focusable; }
EXPORT void mdlWin32_setDialogDockingFillHandle (int32_t screen, intptr_t handle) { if (screen >= 0 && screen < 2) s_fillHandle[screen] = handle; }
EXPORT int32_t mdlWindow_contentRectGetWidth (void *w) { return AT (w, 28, int); }
EXPORT int32_t mdlWindow_contentRectGetHeight (void *w) { return AT (w, 32, int); }
EXPORT int mdlWindow_extentSet (void *w, int width, int height) { if (w == NULL) return ERROR; AT (w, 28, int) = width; AT (w, 32, int) = height; return SUCCESS; }
EXPORT int mdlWindow_isDwmCompositionEnabled (void) { return 0; }
EXPORT int mdlWindow_isTopWindowMinimized (int screen) { return 0; }
EXPORT int mdlWindow_isValidUstnWindow (void *w) { return w != NULL; }
EXPORT int mdlWindow_getCloseReasonCode (void) { return 0; }
EXPORT int mdlDialog_getProductColorScheme (void) { return 0; }
EXPORT int mdlDialog_canExpandCollapsedDialogs (void) { return 1; }
/* No views here: the view proportions and the application area have nothing to arrange. */
EXPORT void mdlWindow_saveViewProportions (int32_t screen) { }
EXPORT void mdlWindow_organizeApplicationArea (void) { }
EXPORT void mdlDialog_synchCurrentFocusIcon (void) { }

EXPORT void mdlWindow_setDialogDockingArea (int32_t screen, int32_t left, int32_t top, int32_t width, int32_t height)
{
    if (screen < 0 || screen > 1)
        return;
    s_dockingArea[screen][0] = left;
    s_dockingArea[screen][1] = top;
    s_dockingArea[screen][2] = width;
    s_dockingArea[screen][3] = height;
}

/* The size proposed, at most the percentage of the screen's width (or height). */
EXPORT int mdlWindow_getConstrainedSize (void *w, int32_t proposed, int32_t percentage, int width)
{
    int most = percentage * (width ? SCREEN_WIDTH : SCREEN_HEIGHT) / 100;
    return proposed < 0 ? 0 : proposed > most ? most : proposed;
}

/* Docks the window at an edge, asking its hook for the extent it wants (0 spans the edge); dock code 0 undocks it
   unless its hook refuses (understood, with a non-zero dock position). */
EXPORT int mdlWindow_dockWindow (void *w, int dock, int32_t priority)
{
    DialogMessage m;
    memset (&m, 0, sizeof m);
    if (dock == 0)
    {
        if (AT (w, 8, int) == 0)
            return SUCCESS;
        m.messageType = MSG_BEFOREUNDOCK;
        if (sendMessage (w, &m) && m.dockPosition != 0)
            return ERROR;
        AT (w, 8, int) = 0;
        return SUCCESS;
    }
    if (dock < 1 || dock > 4)
        return ERROR;
    m.messageType = MSG_DOCKEDEXTENT;
    m.dockExtentX = SCREEN_WIDTH;
    m.dockExtentY = SCREEN_HEIGHT;
    if (sendMessage (w, &m) && m.extentFlag == EXTENT_SPECIFIED)
    {
        AT (w, 28, int) = m.dockExtentX ? m.dockExtentX : SCREEN_WIDTH;
        AT (w, 32, int) = m.dockExtentY ? m.dockExtentY : SCREEN_HEIGHT;
    }
    AT (w, 8, int) = dock;
    return SUCCESS;
}

/* ---------------------------------------------------------------- focus */
EXPORT int mdlWindow_setInputFocus (void *w, int explicitRequest, int bypassFocusOut) { s_inputFocus = w; return SUCCESS; }
EXPORT void mdlWindow_justSetInputFocus (void *w) { s_inputFocus = w; }
EXPORT void *mdlWindow_getInputFocus (void) { return s_inputFocus; }
EXPORT int mdlWindow_removeFocus (void *w, int bypass) { if (w == NULL || s_inputFocus != w) return 0; s_inputFocus = NULL; return 1; }
EXPORT void mdlDialog_setFocusToHome (void) { s_inputFocus = NULL; }
EXPORT int mdlWindow_microStationHasFocus (void) { return 1; }
EXPORT int mdlWindow_nativeChildHasFocus (void) { return 0; }

/* ---------------------------------------------------------------- dialogs hosted in managed controls */
typedef void (*ManagedHook) (void *message);

/* The dialog is shown inside the managed control of that handle; the control's hook gets its messages. */
EXPORT int mdlDialog_reparentManaged (void *db, intptr_t parentHandle, void *hookMD, ManagedHook hook, int reshow, int x, int y)
{
    if (db == NULL)
        return ERROR;
    AT (db, 464, int) = (int) parentHandle;
    AT (db, 508, uint16_t) |= 0x0800;
    AT (db, 40, ManagedHook) = hook;
    return SUCCESS;
}

/* The dialog leaves its managed control: it is hidden first, which its hook hears. */
EXPORT void mdlDialog_unparentManaged (void *db)
{
    ManagedHook hook = AT (db, 40, ManagedHook);
    if (hook != NULL && (AT (db, 508, uint16_t) & 0x0800))
    {
        DialogMessage m;
        memset (&m, 0, sizeof m);
        m.messageType = MSG_HIDE;
        m.dialogId = AT (db, 0, int);
        hook (&m);
    }
    AT (db, 508, uint16_t) &= ~0x0800;
    AT (db, 464, int) = 0;
}

EXPORT void mdlDialog_closeCommandQueue (void *db) { AT (db, 48, int) = 1; }
EXPORT void mdlDialog_sendDockingStateMessage (void *db, int state) { if (db != NULL) AT (db, 496, int) = state; }
EXPORT void mdlDialog_setNETDocked (void *db, int docked) { if (db != NULL) AT (db, 488, int) = docked; }
EXPORT void mdlDialog_sendAutoHideStateMessage (void *db, int state, int changed) { AT (db, 500, int) = state; AT (db, 504, int) = changed; }
EXPORT void mdlDialog_setAutoHideState (void *db, int state) { AT (db, 492, int) = state; }
/* A pop-up may close unless it holds the input focus. */
EXPORT int mdlDialog_isPopupAllowedToClose (void *db) { return s_inputFocus != db; }
EXPORT void mdlDialog_dialogManagerUnloading (void *mdlDesc) { }

/* ---------------------------------------------------------------- message center */
/* Prints the text as the message center does: level 1 is an error, any other an information. */
EXPORT void mdlOutput_printf (int level, const char *text)
{
    printf ("%s: %s\n", level == 1 ? "Error" : "Info", text ? text : "");
    fflush (stdout);
}

/* ---------------------------------------------------------------- view groups */
#define MAX_VIEWGROUPS 256
#define TEXT_SIZE 512

typedef struct
{
    char name[TEXT_SIZE], description[TEXT_SIZE], model[TEXT_SIZE];
} ViewGroup;

static ViewGroup s_viewGroups[MAX_VIEWGROUPS];
static int s_viewGroupCount;
static int s_activeViewGroup = -1;

static void trimmed (char *out, const char *in)
{
    size_t n;
    while (in != NULL && isspace ((unsigned char) *in))
        in++;
    snprintf (out, TEXT_SIZE, "%s", in ? in : "");
    n = strlen (out);
    while (n > 0 && isspace ((unsigned char) out[n - 1]))
        out[--n] = 0;
}

static int findViewGroup (const char *name)
{
    char key[TEXT_SIZE];
    int i;
    trimmed (key, name);
    for (i = 0; i < s_viewGroupCount; i++)
        if (strcmp (s_viewGroups[i].name, key) == 0)
            return i;
    return -1;
}

/* Makes the view group of that name the active one. */
EXPORT int mdlViewGroup_applyByNameCmd (const char *unparsed, int mode)
{
    char name[TEXT_SIZE];
    int i;
    trimmed (name, unparsed);
    if (name[0] == 0)
        return ERROR;
    if ((i = findViewGroup (name)) < 0)
        return VIEWGROUP_NOT_FOUND;
    s_activeViewGroup = i;
    return SUCCESS;
}

/* A new view group of the model; its name must be new and not empty. */
EXPORT int mdlViewGroup_create (const char *name, const char *description, const char *model)
{
    ViewGroup *vg;
    if (s_viewGroupCount >= MAX_VIEWGROUPS || findViewGroup (name) >= 0)
        return ERROR;
    vg = &s_viewGroups[s_viewGroupCount];
    trimmed (vg->name, name);
    if (vg->name[0] == 0)
        return ERROR;
    trimmed (vg->description, description);
    trimmed (vg->model, model);
    s_viewGroupCount++;
    return SUCCESS;
}

EXPORT int mdlViewGroup_deleteByName (const char *name)
{
    int i = findViewGroup (name);
    if (i < 0)
        return VIEWGROUP_NOT_FOUND;
    memmove (&s_viewGroups[i], &s_viewGroups[i + 1], (s_viewGroupCount - i - 1) * sizeof (ViewGroup));
    s_viewGroupCount--;
    if (s_activeViewGroup == i)
        s_activeViewGroup = -1;
    else if (s_activeViewGroup > i)
        s_activeViewGroup--;
    return SUCCESS;
}

/* Renames the view group (an empty new name keeps the old one) and sets its description (NULL keeps it). */
EXPORT int mdlViewGroup_edit (const char *name, const char *newName, const char *description)
{
    char rename[TEXT_SIZE];
    int i = findViewGroup (name), other;
    if (i < 0)
        return VIEWGROUP_NOT_FOUND;
    trimmed (rename, newName);
    other = rename[0] ? findViewGroup (rename) : -1;
    if (other >= 0 && other != i)
        return ERROR;
    if (rename[0])
        strcpy (s_viewGroups[i].name, rename);
    if (description != NULL)
        trimmed (s_viewGroups[i].description, description);
    return SUCCESS;
}

EXPORT int mdlViewGroup_getCount (void) { return s_viewGroupCount; }
EXPORT int mdlViewGroup_getActiveIndex (void) { return s_activeViewGroup; }

/* The name, description and model of the view group at that index, each into a buffer of the size given. */
EXPORT int mdlViewGroup_getByIndex (int index, char *name, char *description, char *model, int size)
{
    if (index < 0 || index >= s_viewGroupCount || size <= 0)
        return VIEWGROUP_NOT_FOUND;
    snprintf (name, size, "%s", s_viewGroups[index].name);
    snprintf (description, size, "%s", s_viewGroups[index].description);
    snprintf (model, size, "%s", s_viewGroups[index].model);
    return SUCCESS;
}

/* The host stand-in keeps no dependency links between elements, so processing the affected dependents has nothing
   to do and succeeds. */
EXPORT int mdlDependency_processAffected (void)
{
    return SUCCESS;
}

/* The host's icon settings: the stand-in host shows small icons, 16 x 16. */
static int s_useLargeIcons = 0;

EXPORT int mdlWindow_useLargeIcons (void)
{
    return s_useLargeIcons;
}

EXPORT int mdlWindow_getCommonIconSize (int *width, int *height)
{
    *width = *height = s_useLargeIcons ? 24 : 16;
    return SUCCESS;
}

/* The command queue: a command queued by number waits here until the host's input loop runs it (the stand-in
   runs none). Sync-queued commands are marked; standin_queuedCommand reads an entry back (0 past the end). */
#define MAX_QUEUED 64
static struct { int commandNumber; int sync; } s_queued[MAX_QUEUED];
static int s_queuedCount;

static void queueCommand (int commandNumber, int sync)
{
    if (s_queuedCount < MAX_QUEUED)
    {
        s_queued[s_queuedCount].commandNumber = commandNumber;
        s_queued[s_queuedCount].sync = sync;
        s_queuedCount++;
    }
}

EXPORT void mdlDialog_cmdNumQueueExt (int atFront, int commandNumber, const char *unparsed, int fromUser, int queueType)
{
    queueCommand (commandNumber, 0);
}

EXPORT void mdlDialog_cmdNumSyncQueueExt (int atFront, int commandNumber, const char *unparsed, int fromUser, int queueType)
{
    queueCommand (commandNumber, 1);
}

EXPORT int standin_queuedCommand (int index, int *sync)
{
    if (index < 0 || index >= s_queuedCount)
        return 0;
    *sync = s_queued[index].sync;
    return s_queued[index].commandNumber;
}

/* ---------------------------------------------------------------- active model */
/* The stand-in's active model is a 3D model (as ModelReference.Is3D answers by default). */
EXPORT int mdlActiveModel_is3d (void) { return 1; }

/* ---------------------------------------------------------------- task navigation (parts 031, 067) */
static char s_taskNavigationPath[1024];
/* A docked bar's native content: detached while the host resizes it, attached again after (flag at offset 36). */
EXPORT int mdlWindow_detachNativeContent (void *w) { if (w != NULL) AT (w, 36, int) = 0; return SUCCESS; }
EXPORT int mdlWindow_attachNativeContent (void *w, int sizeToContent) { if (w != NULL) AT (w, 36, int) = 1; return SUCCESS; }
/* The user's preferences: task navigation by task dialogs (mode 1), no position-mapping aids, focus not kept on home. */
EXPORT int mdlDialog_getTaskNavigationModePref (void) { return 1; }
EXPORT int mdlDialog_isShowPositionMappingAids (void) { return 0; }
EXPORT int mdlDialog_isFocusOnHome (void) { return 0; }
/* The task path the host's task navigation shows, as the managed side sets it. */
EXPORT int mdlDialog_setTaskNavigationPathFromManaged (const char *path) { snprintf (s_taskNavigationPath, sizeof s_taskNavigationPath, "%s", path ? path : ""); return SUCCESS; }

/* ---------------------------------------------------------------- package protection (part 093) */
/* A package password is accepted when it is not empty (the stand-in has no protection engine). */
EXPORT int protectApp_checkValidPassword (const char *password) { return password != NULL && password[0] != '\0' ? 1 : 0; }

/* Find/replace text (part 083): its native blocks are kept as 32-bit values by the managed half, so they are
   allocated below 2 GB, each with its size in the 16 bytes before it. A text modify state holds the found count
   at offset 0 and the replace count at offset 4. The fence manager and view manager are single blocks: the
   fence manager holds "active" at 0 and the locks 511 (overlap), 512 (clip), 513 (void) at 4, 8, 12. */
#include <sys/mman.h>
static int s_fence[4];
static int s_viewManager[4];
static uintptr_t s_lowHint = 0x20000000;
EXPORT void *ustn_new (uint32_t size)
{
    /* Asks for an address below 2 GB (each try a page further on): MAP_32BIT is x86-64 only. */
    size_t total = (size + 16 + 4095) & ~(size_t) 4095;
    for (int tries = 0; tries < 4096; tries++, s_lowHint += total)
    {
        char *p = mmap ((void *) s_lowHint, total, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (p == MAP_FAILED) return NULL;
        if ((uintptr_t) p + total <= 0x7FFFFFFFu) { s_lowHint = (uintptr_t) p + total; AT (p, 0, size_t) = total; return p + 16; }
        munmap (p, total);
    }
    return NULL;
}
EXPORT void ustn_delete (void *p) { if (p != NULL) munmap ((char *) p - 16, AT ((char *) p - 16, 0, size_t)); }
EXPORT int textModifyState_getFoundCount (void *state) { return AT (state, 0, int); }
EXPORT int textModifyState_getReplaceCount (void *state) { return AT (state, 4, int); }
EXPORT void *textModifyState_delete (void *state, uint32_t flags) { if (flags & 1) ustn_delete (state); return state; }
EXPORT void *viewManager_get (void) { return s_viewManager; }
EXPORT void viewManager_dropTransients (void *viewManager, void *transients) { }
EXPORT void *fenceManager_get (void) { return s_fence; }
EXPORT int fenceManager_isActive (void *fenceManager) { return AT (fenceManager, 0, int) != 0; }
EXPORT int fenceManager_getLock (void *fenceManager, int lock) { return lock >= 511 && lock <= 513 ? AT (fenceManager, 4 * (lock - 510), int) : 0; }
EXPORT void mdlParams_setLock (int value, int lock) { if (lock >= 511 && lock <= 513) s_fence[lock - 510] = value; }
EXPORT void elementSetTool_install (void *tool) { }

/* Views: 8 view slots, views 1-4 (indices 0-3) open, view 1 selected; each view keeps a 64-byte flag block
   (viewflags), one bit per display attribute. The current MDL descriptor is one pointer. */
#define VIEW_COUNT 8
static unsigned char s_viewFlags[VIEW_COUNT][64];
static int s_viewOpen[VIEW_COUNT] = { 1, 1, 1, 1, 0, 0, 0, 0 };
static void *s_currMdlDesc;
EXPORT int mdlView_getMaxCount (void) { return VIEW_COUNT; }
EXPORT int mdlView_isValidIndex (int view) { return view >= 0 && view < VIEW_COUNT; }
EXPORT int mdlView_isVisible (int view) { return mdlView_isValidIndex (view) && s_viewOpen[view]; }
EXPORT int mdlWindow_getSelectedViewIndex (void) { return 0; }
EXPORT int mdlView_getFlags (void *flags, int view) { if (!mdlView_isValidIndex (view)) return ERROR; memcpy (flags, s_viewFlags[view], 64); return SUCCESS; }
EXPORT int mdlView_setFlags (const void *flags, int view) { if (!mdlView_isValidIndex (view)) return ERROR; memcpy (s_viewFlags[view], flags, 64); return SUCCESS; }
EXPORT int mdlView_updateSingle (int view) { return mdlView_isValidIndex (view) ? SUCCESS : ERROR; }
EXPORT void mdlUndo_mark (void) { }
EXPORT void *mdlSystem_getCurrMdlDesc (void) { return s_currMdlDesc; }
EXPORT void mdlSystem_setCurrMdlDesc (void *desc) { s_currMdlDesc = desc; }
/* Dynamic view settings of each view: per clip-volume section (forward, back, cut, outside) the attributes
   display, snap, locate (on/off) and display style (an index). */
static int s_clipVolume[VIEW_COUNT][4][4];
EXPORT int mdlView_setClipVolumeAttribute (int view, int direction, int attribute, int value)
{
    if (!mdlView_isValidIndex (view) || direction < 0 || direction > 3 || attribute < 0 || attribute > 3) return ERROR;
    s_clipVolume[view][direction][attribute] = value;
    return SUCCESS;
}
EXPORT int mdlView_getClipVolumeAttribute (int view, int direction, int attribute)
{
    return mdlView_isValidIndex (view) && direction >= 0 && direction <= 3 && attribute >= 0 && attribute <= 3 ? s_clipVolume[view][direction][attribute] : -1;
}
/* The pending tool: the next data point goes to it (there are no data points in the stand-in). */
static void *s_pendingTool;
EXPORT void mdlTool_setPending (void *tool) { s_pendingTool = tool; }
/* Named-view apply preferences (namedVwUserPrefs): ints apply-window and window option, then six one-byte
   apply flags (camera, reference model, view attributes, levels, clip volume, references). */
static unsigned char s_namedViewUserPrefs[64];
EXPORT void *mdlView_getNamedViewUserPrefs (void) { return s_namedViewUserPrefs; }
/* The flyover (status bar) message: UTF-16 text kept as given. */
static uint16_t s_flyoverMsg[512];
EXPORT void mdlOutput_flyoverMsgW (const uint16_t *message)
{
    int i = 0;
    for (; message != NULL && message[i] != 0 && i < 511; i++) s_flyoverMsg[i] = message[i];
    s_flyoverMsg[i] = 0;
}
