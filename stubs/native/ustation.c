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

EXPORT void standin_dialogClosed (void *db);
EXPORT void mdlDialog_closeCommandQueue (void *db) { AT (db, 48, int) = 1; standin_dialogClosed (db); }
EXPORT void mdlDialog_sendDockingStateMessage (void *db, int state) { if (db != NULL) AT (db, 496, int) = state; }
EXPORT void mdlDialog_setNETDocked (void *db, int docked) { if (db != NULL) AT (db, 488, int) = docked; }
EXPORT void mdlDialog_sendAutoHideStateMessage (void *db, int state, int changed) { AT (db, 500, int) = state; AT (db, 504, int) = changed; }
EXPORT void mdlDialog_setAutoHideState (void *db, int state) { AT (db, 492, int) = state; }
/* A pop-up may close unless it holds the input focus. */
EXPORT int mdlDialog_isPopupAllowedToClose (void *db) { return s_inputFocus != db; }
EXPORT void mdlDialog_dialogManagerUnloading (void *mdlDesc) { }

/* ---------------------------------------------------------------- message center */
/* Prints the text as the message center does: level 1 is an error, any other an information. The text is a
   printf format given no arguments, so "%%" prints one "%". */
EXPORT void mdlOutput_printf (int level, const char *text)
{
    printf ("%s: ", level == 1 ? "Error" : "Info");
    for (const char *c = text ? text : ""; *c; ++c)
    {
        if ('%' == c[0] && '%' == c[1])
            ++c;
        putchar (*c);
    }
    putchar ('\n');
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
/* The host is told a task dialog changes task: the stand-in has no other task user to refuse it, so it records the new
   path and allows the change (TRUE). */
EXPORT int ustnmdl_taskNavigationTaskChanging (const char *current, const char *next) { snprintf (s_taskNavigationPath, sizeof s_taskNavigationPath, "%s", next ? next : ""); return 1; }
/* Mouse entering or leaving a task dialog's tool: the host would show its tool tip flyout; none here. */
EXPORT int ustnmdl_taskNavigationMouse (int eventType, int leftX, int rightX, int y, int openOnRight, int window) { return SUCCESS; }
/* Selects the icons of native tool boxes that run the command: the stand-in has no native tool boxes. */
EXPORT void mdlDialog_selectIconsByCmd (void *initiatingGd, int commandNumber, const char *taskId, int selectType) { }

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
/* The application class of a task: the stand-in has no task classes. */
EXPORT int mdlSystem_setMdlAppClass (const char *taskId, int appClass) { (void) taskId; (void) appClass; return SUCCESS; }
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
/* List models (listModel): rows of one UTF-16 string cell each; a row and its cell are the row's slot. */
#define LIST_MAX_ROWS 256
typedef struct { int count; uint16_t *cells[LIST_MAX_ROWS]; } ListModel;
EXPORT void *mdlListModel_create (int columns) { return calloc (1, sizeof (ListModel)); }
EXPORT int mdlListModel_destroy (ListModel *model, int destroyValues)
{
    if (model == NULL) return ERROR;
    for (int i = 0; i < model->count; i++) free (model->cells[i]);
    free (model);
    return SUCCESS;
}
EXPORT int mdlListModel_getRowCount (ListModel *model) { return model == NULL ? 0 : model->count; }
EXPORT void *mdlListModel_getRowAtIndex (ListModel *model, int index) { return model != NULL && index >= 0 && index < model->count ? &model->cells[index] : NULL; }
EXPORT void *mdlListRow_getCellAtIndex (void *row, int index) { return index == 0 ? row : NULL; }
EXPORT uint16_t *mdlListCell_getStringValueW2 (void *cell) { return cell == NULL ? NULL : *(uint16_t **) cell; }
/* Detailing symbol styles of the design file: the stand-in's design file holds none, so the list stays empty. */
EXPORT int detailingSymbolStyles_populateListModel (ListModel *model, int column, int includeNone) { return model == NULL ? ERROR : SUCCESS; }
/* View seed options of each view: 0 detailing symbol style, 1 discipline, 2 purpose (UTF-16, empty when unset). */
static uint16_t s_seedOption[VIEW_COUNT][3][128];
EXPORT int mdlView_getSeedOption (int view, int option, uint16_t *buffer, int size)
{
    if (!mdlView_isValidIndex (view) || option < 0 || option > 2 || size <= 0) return ERROR;
    int i = 0;
    for (; i < size - 1 && s_seedOption[view][option][i] != 0; i++) buffer[i] = s_seedOption[view][option][i];
    buffer[i] = 0;
    return SUCCESS;
}
EXPORT int mdlView_setSeedOption (int view, int option, const uint16_t *value)
{
    if (!mdlView_isValidIndex (view) || option < 0 || option > 2) return ERROR;
    int i = 0;
    for (; value != NULL && value[i] != 0 && i < 127; i++) s_seedOption[view][option][i] = value[i];
    s_seedOption[view][option][i] = 0;
    return SUCCESS;
}

/* Resource files (.rsc) and the fonts they hold. A file is "RSCF" followed by records (type, id, size: 32-bit
   little-endian words, then size bytes); it is read whole when opened and written whole after each change. A font is
   a header record 'ftHD' (the 96-byte font header, the name at byte 96, the description Fd_OffsetToDesc bytes further)
   and a glyph record 'ftGL' of the same id: a 16-bit count, then per glyph its 16-bit code, width, height (one byte
   each) and its rows of (width + 7) / 8 bytes, high bit leftmost. Handles are 1-based; status 0 success, 32768 error. */
#include <strings.h>
typedef struct { uint32_t type, id, size; unsigned char *data; } RscRecord;
typedef struct { int open; char path[1024]; int count; RscRecord *records; } RscFile;
static RscFile s_rscFiles[64];
static RscFile *rscFile (uint32_t hdl) { return hdl >= 1 && hdl <= 64 && s_rscFiles[hdl - 1].open ? &s_rscFiles[hdl - 1] : NULL; }
static int rscWrite (RscFile *f)
{
    FILE *fp = fopen (f->path, "wb");
    if (fp == NULL) return ERROR;
    fwrite ("RSCF", 1, 4, fp);
    for (int i = 0; i < f->count; i++)
    {
        fwrite (&f->records[i], 4, 3, fp);
        fwrite (f->records[i].data, 1, f->records[i].size, fp);
    }
    return fclose (fp) == 0 ? SUCCESS : ERROR;
}
EXPORT int mdlResource_createFile (const char *path, int type, int overwrite)
{
    FILE *fp = fopen (path, "rb");
    if (fp != NULL) { fclose (fp); if (!overwrite) return ERROR; }
    RscFile f = { 1, "", 0, NULL };
    snprintf (f.path, sizeof f.path, "%s", path);
    return rscWrite (&f);
}
EXPORT int mdlResource_openFile (uint32_t *hdl, const char *path, int readWrite)
{
    FILE *fp = fopen (path, "rb");
    char magic[4];
    if (fp == NULL) return ERROR;
    int slot = 0;
    while (slot < 64 && s_rscFiles[slot].open) slot++;
    if (slot == 64 || fread (magic, 1, 4, fp) != 4 || memcmp (magic, "RSCF", 4) != 0) { fclose (fp); return ERROR; }
    RscFile *f = &s_rscFiles[slot];
    memset (f, 0, sizeof *f);
    snprintf (f->path, sizeof f->path, "%s", path);
    RscRecord r;
    while (fread (&r, 4, 3, fp) == 3)
    {
        r.data = malloc (r.size ? r.size : 1);
        if (fread (r.data, 1, r.size, fp) != r.size) { free (r.data); break; }
        f->records = realloc (f->records, (f->count + 1) * sizeof r);
        f->records[f->count++] = r;
    }
    fclose (fp);
    f->open = 1;
    *hdl = slot + 1;
    return SUCCESS;
}
EXPORT int mdlResource_closeFile (uint32_t hdl)
{
    RscFile *f = rscFile (hdl);
    if (f == NULL) return ERROR;
    for (int i = 0; i < f->count; i++) free (f->records[i].data);
    free (f->records);
    memset (f, 0, sizeof *f);
    return SUCCESS;
}
static RscRecord *rscFind (RscFile *f, uint32_t type, uint32_t id)
{
    for (int i = 0; f != NULL && i < f->count; i++)
        if (f->records[i].type == type && f->records[i].id == id) return &f->records[i];
    return NULL;
}
/* A copy of the resource, freed with mdlResource_free; NULL when the file holds none. */
EXPORT void *mdlResource_load (uint32_t hdl, uint32_t type, uint32_t id)
{
    RscRecord *r = rscFind (rscFile (hdl), type, id);
    if (r == NULL) return NULL;
    void *copy = malloc (r->size ? r->size : 1);
    memcpy (copy, r->data, r->size);
    return copy;
}
EXPORT void mdlResource_free (void *data) { free (data); }
/* Adds the resource, or replaces the one of that type and id, and writes the file. */
EXPORT int mdlResource_add (uint32_t hdl, uint32_t type, uint32_t id, const void *data, uint32_t size)
{
    RscFile *f = rscFile (hdl);
    if (f == NULL || data == NULL) return ERROR;
    RscRecord *r = rscFind (f, type, id);
    if (r == NULL)
    {
        f->records = realloc (f->records, (f->count + 1) * sizeof *r);
        r = &f->records[f->count++];
        r->type = type, r->id = id, r->data = NULL;
    }
    free (r->data);
    r->data = malloc (size ? size : 1);
    memcpy (r->data, data, size);
    r->size = size;
    return rscWrite (f);
}
EXPORT int mdlResource_delete (uint32_t hdl, uint32_t type, uint32_t id)
{
    RscFile *f = rscFile (hdl);
    RscRecord *r = rscFind (f, type, id);
    if (r == NULL) return ERROR;
    free (r->data);
    *r = f->records[--f->count];
    return rscWrite (f);
}
/* The id of the index'th resource of a type in file order: SUCCESS, or ERROR past the last one. */
EXPORT int mdlResource_idByIndex (uint32_t hdl, uint32_t type, int index, uint32_t *id)
{
    RscFile *f = rscFile (hdl);
    for (int i = 0; f != NULL && i < f->count; i++)
        if (f->records[i].type == type && index-- == 0) { *id = f->records[i].id; return SUCCESS; }
    return ERROR;
}

#define RSC_FONT_HEADER 0x66744844u /* 'ftHD' */
#define RSC_FONT_GLYPHS 0x6674474Cu /* 'ftGL' */
#define RSC_FONT_HEADER_SIZE 96
typedef struct { uint16_t code; int width, height; const unsigned char *rows; } Glyph;
typedef struct { int count; Glyph *glyphs; unsigned char *data; } GlyphMap;
typedef struct RscFont { int refs; uint32_t hdl, id; GlyphMap map; struct RscFont *next; } RscFont;
typedef struct { RscFont *fonts; } RscManager;
typedef struct { GlyphMap *map; int position; uint16_t index; } GlyphMapIter;
typedef struct { int width, height; } FontGlyphViewPort;
static RscManager s_rscManager;

EXPORT RscManager *rscManager_get (void) { return &s_rscManager; }
static void rscFontLoadGlyphs (RscFont *font)
{
    RscRecord *r = rscFind (rscFile (font->hdl), RSC_FONT_GLYPHS, font->id);
    free (font->map.glyphs), free (font->map.data);
    memset (&font->map, 0, sizeof font->map);
    if (r == NULL || r->size < 2) return;
    font->map.data = malloc (r->size);
    memcpy (font->map.data, r->data, r->size);
    const unsigned char *p = font->map.data, *end = p + r->size;
    int count = p[0] | p[1] << 8;
    p += 2;
    font->map.glyphs = calloc (count ? count : 1, sizeof (Glyph));
    while (font->map.count < count && p + 4 <= end)
    {
        Glyph *g = &font->map.glyphs[font->map.count];
        g->code = p[0] | p[1] << 8, g->width = p[2], g->height = p[3], g->rows = p + 4;
        p += 4 + (g->width + 7) / 8 * g->height;
        if (p > end) break;
        font->map.count++;
    }
}
/* The font of that name (case ignored) in an open resource file, its glyphs read afresh; NULL when there is none. */
EXPORT RscFont *rscManager_findFont (RscManager *mgr, uint32_t hdl, const char *name)
{
    RscFile *f = rscFile (hdl);
    for (int i = 0; f != NULL && name != NULL && i < f->count; i++)
    {
        RscRecord *r = &f->records[i];
        if (r->type != RSC_FONT_HEADER || r->size <= RSC_FONT_HEADER_SIZE
            || strncasecmp ((const char *) r->data + RSC_FONT_HEADER_SIZE, name, r->size - RSC_FONT_HEADER_SIZE) != 0)
            continue;
        RscFont *font = mgr->fonts;
        while (font != NULL && !(font->hdl == hdl && font->id == r->id)) font = font->next;
        if (font == NULL)
        {
            font = calloc (1, sizeof *font);
            font->hdl = hdl, font->id = r->id, font->next = mgr->fonts;
            mgr->fonts = font;
        }
        rscFontLoadGlyphs (font);
        return font;
    }
    return NULL;
}
EXPORT void font_Inc (RscFont *font) { if (font != NULL) font->refs++; }
EXPORT GlyphMap *GetGlyphMapFromFont (RscFont *font) { return font == NULL ? NULL : &font->map; }
EXPORT uint32_t GlyphMapSize (GlyphMap *map) { return map == NULL ? 0 : map->count; }
EXPORT GlyphMapIter *GlyphMapBegin (GlyphMap *map)
{
    GlyphMapIter *iter = calloc (1, sizeof *iter);
    iter->map = map, iter->position = -1;
    return iter;
}
/* Steps to the next glyph: 1, or 0 past the last one. */
EXPORT int GlyphMapIterNext (GlyphMapIter *iter)
{
    if (iter == NULL || iter->map == NULL || ++iter->position >= iter->map->count) return 0;
    iter->index = iter->map->glyphs[iter->position].code;
    return 1;
}
EXPORT uint16_t *glyphIndexFromGlyphMapIter (GlyphMapIter *iter) { return &iter->index; }
EXPORT void GlyphMapIterDelete (GlyphMapIter *iter) { free (iter); }
EXPORT FontGlyphViewPort *fontGlyphViewPort_create (int width, int height)
{
    FontGlyphViewPort *vp = malloc (sizeof *vp);
    vp->width = width, vp->height = height;
    return vp;
}
EXPORT void fontGlyphViewPort_free (FontGlyphViewPort *vp) { free (vp); }
/* Draws the glyph scaled to the view port into width * height grey bytes, 255 paper, 0 ink; ERROR without it. */
EXPORT int fontGlyphViewPort_render (FontGlyphViewPort *vp, RscFont *font, uint32_t code, unsigned char *pixels)
{
    if (vp == NULL || font == NULL) return ERROR;
    for (int i = 0; i < font->map.count; i++)
    {
        Glyph *g = &font->map.glyphs[i];
        if (g->code != code) continue;
        for (int y = 0; y < vp->height; y++)
            for (int x = 0; x < vp->width; x++)
            {
                int gx = x * g->width / vp->width, gy = y * g->height / vp->height;
                int ink = g->width > 0 && (g->rows[gy * ((g->width + 7) / 8) + gx / 8] & (0x80 >> (gx % 8)));
                pixels[y * vp->width + x] = ink ? 0 : 255;
            }
        return SUCCESS;
    }
    return ERROR;
}

/* The design files, for the print-style glue: the active file (Untitled.dgn in the current folder, as the session
   names it) and the dgnlibs opened by name. A file keeps its XAttributes (each on an element of its own) in memory
   and on disk, where each one is a line "xattr MAJOR MINOR ELEMENTID BYTES" followed by its UTF-16 text; a file that
   is not on disk starts empty. Only the active file is writeable. Names and texts are UTF-16, as the glue passes them. */
#include <unistd.h>
#define DGNFILE_NAME_MAX 1024
typedef struct DgnFileRec DgnFileRec;
typedef struct { DgnFileRec *file; uint64_t id; uint16_t major, minor; uint16_t *data; int deleted; } DgnElement;
struct DgnFileRec { int fileId; uint16_t name[DGNFILE_NAME_MAX]; int active, refs, count; DgnElement **elements; uint64_t nextId; DgnFileRec *next; };
static DgnFileRec *s_dgnFiles, *s_activeDgnFile;
static int s_nextFileId = 1;

static size_t wlen (const uint16_t *s) { size_t n = 0; while (s != NULL && s[n]) n++; return n; }
static uint16_t *wdup (const uint16_t *s) { size_t n = wlen (s); uint16_t *d = malloc ((n + 1) * 2); memcpy (d, s, n * 2); d[n] = 0; return d; }
/* Copies at most size - 1 characters and the terminator. */
static void wcopy (uint16_t *to, const uint16_t *from, int size) { int i = 0; for (; from != NULL && from[i] && i < size - 1; i++) to[i] = from[i]; to[i] = 0; }
static int wequal (const uint16_t *a, const uint16_t *b) { for (; *a && *a == *b; a++, b++); return *a == *b; }
static int wcaseeq (const uint16_t *a, const uint16_t *b)
{
    for (;; a++, b++)
    {
        uint16_t x = *a < 128 ? tolower (*a) : *a, y = *b < 128 ? tolower (*b) : *b;
        if (x != y) return 0;
        if (x == 0) return 1;
    }
}
static void dgnPath (const DgnFileRec *f, char *path)
{
    size_t i = 0;
    for (; f->name[i] && i < DGNFILE_NAME_MAX - 1; i++) path[i] = f->name[i] < 128 ? (char) f->name[i] : '_';
    path[i] = 0;
}
static DgnElement *dgnAddElement (DgnFileRec *f, uint64_t id, uint16_t major, uint16_t minor, uint16_t *data)
{
    DgnElement *e = calloc (1, sizeof *e);
    e->file = f, e->id = id, e->major = major, e->minor = minor, e->data = data;
    f->elements = realloc (f->elements, (f->count + 1) * sizeof *f->elements);
    f->elements[f->count++] = e;
    if (id >= f->nextId) f->nextId = id + 1;
    return e;
}
static int dgnSave (DgnFileRec *f)
{
    char path[DGNFILE_NAME_MAX];
    dgnPath (f, path);
    FILE *out = fopen (path, "wb");
    if (out == NULL) return ERROR;
    for (int i = 0; i < f->count; i++)
    {
        DgnElement *e = f->elements[i];
        if (e->deleted) continue;
        size_t bytes = wlen (e->data) * 2;
        fprintf (out, "xattr %u %u %llu %zu\n", e->major, e->minor, (unsigned long long) e->id, bytes);
        fwrite (e->data, 1, bytes, out);
        fputc ('\n', out);
    }
    fclose (out);
    return SUCCESS;
}
static DgnFileRec *dgnOpen (const uint16_t *name, int active)
{
    DgnFileRec *f = calloc (1, sizeof *f);
    size_t n = wlen (name);
    if (n >= DGNFILE_NAME_MAX) n = DGNFILE_NAME_MAX - 1;
    memcpy (f->name, name, n * 2);
    f->fileId = s_nextFileId++, f->active = active, f->refs = 1, f->nextId = 1;
    char path[DGNFILE_NAME_MAX];
    dgnPath (f, path);
    FILE *in = fopen (path, "rb");
    unsigned major, minor;
    unsigned long long id;
    size_t bytes;
    while (in != NULL && fscanf (in, "xattr %u %u %llu %zu", &major, &minor, &id, &bytes) == 4 && fgetc (in) == '\n')
    {
        uint16_t *data = calloc (bytes / 2 + 1, 2);
        if (fread (data, 1, bytes, in) != bytes) { free (data); break; }
        fgetc (in);
        dgnAddElement (f, id, (uint16_t) major, (uint16_t) minor, data);
    }
    if (in != NULL) fclose (in);
    f->next = s_dgnFiles, s_dgnFiles = f;
    return f;
}
static DgnElement *dgnFindElement (DgnFileRec *f, uint64_t id)
{
    for (int i = 0; f != NULL && i < f->count; i++)
        if (f->elements[i]->id == id && !f->elements[i]->deleted) return f->elements[i];
    return NULL;
}
/* The n'th live XAttribute of the handler in the file, NULL past the last one. */
static DgnElement *dgnXAttribute (DgnFileRec *f, uint16_t major, uint16_t minor, int index)
{
    for (int i = 0; f != NULL && i < f->count; i++)
    {
        DgnElement *e = f->elements[i];
        if (!e->deleted && e->data != NULL && e->major == major && e->minor == minor && index-- == 0) return e;
    }
    return NULL;
}

/* The active design file, opened at the first call. */
EXPORT DgnFileRec *mdlDgnFileObj_getMasterFile (void)
{
    if (s_activeDgnFile == NULL)
    {
        char cwd[DGNFILE_NAME_MAX - 16];
        uint16_t name[DGNFILE_NAME_MAX];
        if (getcwd (cwd, sizeof cwd) == NULL) strcpy (cwd, ".");
        char path[DGNFILE_NAME_MAX];
        snprintf (path, sizeof path, "%s/Untitled.dgn", cwd);
        size_t i = 0;
        for (; path[i]; i++) name[i] = (unsigned char) path[i];
        name[i] = 0;
        s_activeDgnFile = dgnOpen (name, 1);
    }
    return s_activeDgnFile;
}
EXPORT const uint16_t *dgnFileObj_wGetName (DgnFileRec *f) { return f == NULL ? NULL : f->name; }
EXPORT int mdlDgnFileObj_isActive (DgnFileRec *f) { return f != NULL && f->active; }
EXPORT int dgnFileObj_isWriteable (DgnFileRec *f) { return f != NULL && f->active; }
/* 0 when the file grants the rights (the active file grants all), else ERROR. */
EXPORT int mdlDgnFileObj_checkRights (DgnFileRec *f, uint32_t rights, int messageDestination) { return f != NULL && f->active ? SUCCESS : ERROR; }
/* Whether a file of that name can be read. */
static int dgnReadable (const uint16_t *name)
{
    DgnFileRec probe;
    char path[DGNFILE_NAME_MAX];
    size_t n;
    if (name == NULL || (n = wlen (name)) >= DGNFILE_NAME_MAX) return 0;
    memcpy (probe.name, name, (n + 1) * 2);
    dgnPath (&probe, path);
    return access (path, R_OK) == 0;
}
/* The named file is the active design file, in place of the previous one. */
static void dgnActivate (const uint16_t *name)
{
    if (s_activeDgnFile != NULL) s_activeDgnFile->active = 0;
    s_activeDgnFile = dgnOpen (name, 1);
}
/* The dgnlib of that name, one more reference to it when already open; NULL when there is no such file. */
EXPORT DgnFileRec *mdlDgnLib_open (const uint16_t *name)
{
    for (DgnFileRec *f = s_dgnFiles; f != NULL && name != NULL; f = f->next)
        if (!f->active && wcaseeq (f->name, name)) { f->refs++; return f; }
    return dgnReadable (name) ? dgnOpen (name, 0) : NULL;
}
/* Makes the named file the active design file, in place of the previous one; ERROR when there is no such file. */
EXPORT int mdlSystem_loadDesignFile (const uint16_t *name, int readOnly)
{
    if (!dgnReadable (name)) return ERROR;
    dgnActivate (name);
    return SUCCESS;
}
/* The name of the active design file's level filter at that index: the stand-in's design files keep no level filters. */
EXPORT int mdlLevelFilter_getName (int index, uint16_t *name, int size) { (void) index; (void) name; (void) size; return ERROR; }
/* Graphics are up when there is a display to draw on. */
EXPORT int mdlSystem_isGraphicsInitialized (void) { const char *d = getenv ("DISPLAY"); return d != NULL && *d != 0; }
/* The host never runs in its file-only (no views) mode. */
EXPORT int mdlSystem_fbOnly (void) { return 0; }
/* The work mode: 0 for design files, 1 for DWG; the stand-in works on design files. */
EXPORT int mdlSystem_getWorkmode (void) { return 0; }
/* Closes the active design file: none is active afterwards. */
EXPORT void mdlSystem_closeDesignFile (void)
{
    if (s_activeDgnFile != NULL) s_activeDgnFile->active = 0;
    s_activeDgnFile = NULL;
}
/* Ends the host's process (its output flushed first). */
EXPORT void mdlSystem_exitMicroStation (int status, int error, int arg) { (void) status; (void) error; fflush (NULL); exit (arg); }
/* The host opened the named file as the active design file (RD=, SAVEAS): the master file follows it, on disk or not. */
EXPORT void standin_designFileOpened (const uint16_t *name)
{
    if (name == NULL || wlen (name) >= DGNFILE_NAME_MAX || (s_activeDgnFile != NULL && wcaseeq (s_activeDgnFile->name, name))) return;
    dgnActivate (name);
}
/* Drops a reference; a dgnlib is closed with its last one. */
EXPORT void msDgnFile_release (DgnFileRec *f)
{
    if (f == NULL || f->active || --f->refs > 0) return;
    for (DgnFileRec **p = &s_dgnFiles; *p != NULL; p = &(*p)->next)
        if (*p == f) { *p = f->next; break; }
    for (int i = 0; i < f->count; i++) free (f->elements[i]->data), free (f->elements[i]);
    free (f->elements), free (f);
}
EXPORT DgnElement *dgnFileObj_findElemByID (DgnFileRec *f, uint64_t id, int dictionary) { return dgnFindElement (f, id); }
/* The stand-in's elements keep no associations (dependency links): none is associative or an associative instance. */
EXPORT int elementRef_isAssociative (void *elemRef) { return 0; }
EXPORT int elementRef_isAssociativeInstance (void *elemRef) { return 0; }
EXPORT uint32_t elementRef_getFilePos (DgnElement *e)
{
    for (int i = 0; e != NULL && i < e->file->count; i++)
        if (e->file->elements[i] == e) return (uint32_t) i;
    return (uint32_t) -1;
}
/* A model's element at a file position: the managed elements' file position is their id, and an element reference
   names a managed element by its id. */
EXPORT void *mdlModelRef_getElementRef (void *modelRef, uint32_t filePos) { return (void *) (uintptr_t) filePos; }
/* Deletes the element at that position of the active file (a descriptor is not used: 0). */
EXPORT int mdlElmdscr_undoableDelete (int elemDscr, uint32_t filePos, int display)
{
    DgnFileRec *f = mdlDgnFileObj_getMasterFile ();
    if (filePos >= (uint32_t) f->count || f->elements[filePos]->deleted) return ERROR;
    f->elements[filePos]->deleted = 1;
    return dgnSave (f);
}
EXPORT int mdlXAttribute_countInFile (DgnFileRec *f, uint16_t major, uint16_t minor)
{
    int n = 0;
    while (dgnXAttribute (f, major, minor, n) != NULL) n++;
    return n;
}
EXPORT const uint16_t *mdlXAttribute_getInFile (DgnFileRec *f, uint16_t major, uint16_t minor, int index, uint64_t *elementId)
{
    DgnElement *e = dgnXAttribute (f, major, minor, index);
    *elementId = e == NULL ? 0 : e->id;
    return e == NULL ? NULL : e->data;
}
EXPORT const uint16_t *mdlXAttribute_extract (DgnElement *e, uint16_t major, uint16_t minor)
{
    return e == NULL || e->deleted || e->major != major || e->minor != minor ? NULL : e->data;
}
EXPORT int mdlXAttribute_delete (DgnElement *e, uint16_t major, uint16_t minor)
{
    if (mdlXAttribute_extract (e, major, minor) == NULL || !e->file->active) return ERROR;
    free (e->data);
    e->data = NULL;
    return dgnSave (e->file);
}
/* Writes the text on the element of that id, or on a new element whose id is handed back; the file is saved. */
EXPORT int mdlXAttribute_writeInFile (DgnFileRec *f, uint16_t major, uint16_t minor, const uint16_t *data, uint64_t *elementId)
{
    if (f == NULL || !f->active || data == NULL) return ERROR;
    DgnElement *e = *elementId != 0 ? dgnFindElement (f, *elementId) : NULL;
    if (e == NULL)
        e = dgnAddElement (f, f->nextId, major, minor, NULL);
    free (e->data);
    e->major = major, e->minor = minor, e->data = wdup (data);
    *elementId = e->id;
    return dgnSave (f);
}
/* Capabilities: the host runs as the full product, so every capability it knows is enabled. */
EXPORT int mdlCapability_isEnabled (unsigned int capability) { return 1; }
/* The rendering tools' MDL task: one descriptor block kept for the session. */
static char s_mptoolsMdlDesc[64];
EXPORT void *render_getMptoolsTaskId (void) { return s_mptoolsMdlDesc; }
/* The document-library add-in's start: system functions kept by type (0..63), the busy cursor (none), the current
   task's id, the add-in's document manager put in place of the host's (no active document: no design file is open
   through it), the modes block (byte 5: read-only mode), reference-only mode (off), the worker mode (HOST_WORKER_MODE). */
static void *s_systemFunction[64];
EXPORT int mdlSystem_setFunction (int type, void *function)
{
    if (type < 0 || type >= 64) return ERROR;
    s_systemFunction[type] = function;
    return SUCCESS;
}
EXPORT void mdlSystem_startBusyCursor (void) { }
/* The host records no input journal. */
EXPORT int mdlSystem_CADInputJournalActive (void) { return 0; }
static char s_currTaskId[] = "HOST";
EXPORT char *mdlSystem_getCurrTaskID (void) { return s_currTaskId; }
/* The document manager the host asks on open and save. A manager block (an add-in's, put in place by SetManager)
   starts with its table of functions, and so does each document block it hands back, whose next word is the local
   file the document is open from (the manager sets it). Without a manager, or when it makes no moniker of a name, the
   host opens the name as a plain file and there is no active document. */
typedef struct { void **vtable; int taskId; } DocumentManagerBlock;
typedef struct { void **vtable; uint16_t *fileName; } DocumentBlock;
enum { DM_CREATE_MONIKER = 0, DM_DOCUMENT_FROM_MONIKER = 1, DM_CREATE_NEW_DOCUMENT_DIALOG = 2 };
enum { DOC_FETCH = 0, DOC_PUT = 1, DOC_ON_FILE_SAVED = 2, DOC_ON_NEW_FILE_CREATED = 3 };
enum { FETCH_OPEN = 1, OPEN_MODE_WRITE = 6, SYSTEM_FILE_SAVEAS = 2 };
typedef void *(*CreateMonikerFunction) (void *manager, const uint16_t *name, const uint16_t *basePath, const char *envvar, int fullPathFirst);
typedef DocumentBlock *(*DocumentFromMonikerFunction) (void *manager, void *moniker, int defFileId, int openMode);
typedef int (*DocumentModeFunction) (DocumentBlock *document, int mode);
typedef void (*DocumentSavedFunction) (DocumentBlock *document, int reason);
typedef DocumentBlock *(*CreateNewDocumentDialogFunction) (void *manager, void *params, int options);
typedef int (*DocumentFunction) (DocumentBlock *document);
typedef void (*FileSaveAsFunction) (int postSave, const char *destination);
static DocumentManagerBlock *s_documentManager;
static DocumentBlock *s_activeDocument;
EXPORT void *SPDocumentManager_Construct (DocumentManagerBlock *block, const char *taskId)
{
    if (block != NULL) block->vtable = NULL, block->taskId = 0;
    return block;
}
EXPORT void MSDocumentManager_SetManager (void *manager) { s_documentManager = manager, s_activeDocument = NULL; }
EXPORT void *MSDocumentManager_GetManager (void) { return s_documentManager; }
EXPORT void *MSDocumentManager_GetActiveDocument (void *manager) { return s_activeDocument; }
EXPORT void MSDocumentManager_CloseAll (void) { s_activeDocument = NULL; }
/* The host's own monikers: it opens plain names itself and makes none. */
EXPORT void *MSDocumentManager_CreateMonikerFromString (void *manager, const uint16_t *name, const uint16_t *basePath, const char *envvar, int fullPathFirst) { return NULL; }
EXPORT void MSDocument_SetFileName (DocumentBlock *document, const uint16_t *fileName) { free (document->fileName); document->fileName = fileName == NULL ? NULL : wdup (fileName); }
/* The host's Put: the document's own put. */
EXPORT int MSDocument_Put (DocumentBlock *document, int putMode)
{
    return ((DocumentModeFunction) document->vtable[DOC_PUT]) (document, putMode);
}
/* The manager's document of that name, fetched in that mode; NULL: no manager, not its document, or not fetched. */
static DocumentBlock *fetchDocument (const uint16_t *name, int openMode, int fetchMode)
{
    DocumentManagerBlock *m = s_documentManager;
    if (m == NULL || m->vtable == NULL) return NULL;
    void *moniker = ((CreateMonikerFunction) m->vtable[DM_CREATE_MONIKER]) (m, name, NULL, NULL, 0);
    DocumentBlock *d = moniker == NULL ? NULL : ((DocumentFromMonikerFunction) m->vtable[DM_DOCUMENT_FROM_MONIKER]) (m, moniker, 0, openMode);
    return d == NULL || ((DocumentModeFunction) d->vtable[DOC_FETCH]) (d, fetchMode) != SUCCESS || d->fileName == NULL ? NULL : d;
}
/* RD=name: the manager's document of that name, fetched to open; the local file it names is what the host opens. */
EXPORT const uint16_t *standin_openDocument (const uint16_t *name)
{
    s_activeDocument = fetchDocument (name, OPEN_MODE_WRITE, FETCH_OPEN);
    return s_activeDocument == NULL ? NULL : s_activeDocument->fileName;
}
/* REFERENCE ATTACH name: the manager's document of that name, fetched as a reference; the host attaches the local file
   it names. Each attachment the host makes gets its record (id, file, flags: none set), and the reference-attached
   system function is told of it (cause 0: a new attachment). */
enum { OPEN_MODE_REFERENCE = 5, FETCH_REFERENCE = 11, SYSTEM_REFERENCE_ATTACHED = 4, REFATTACHED_NEW = 0 };
typedef struct { uint64_t referenceID; uint16_t fileName[260]; uint32_t MRFlags; } ReferenceFileInfo;
typedef int (*ReferenceAttachedFunction) (intptr_t modelRef, int cause);
static struct { intptr_t modelRef; ReferenceFileInfo info; } s_references[64];
static int s_referenceCount;
EXPORT const uint16_t *standin_referenceDocument (const uint16_t *name)
{
    DocumentBlock *d = fetchDocument (name, OPEN_MODE_REFERENCE, FETCH_REFERENCE);
    return d == NULL ? NULL : d->fileName;
}
EXPORT void *mdlRefFile_getInfo (intptr_t modelRef)
{
    for (int i = 0; i < s_referenceCount; i++)
        if (s_references[i].modelRef == modelRef) return &s_references[i].info;
    return NULL;
}
EXPORT int standin_referenceAttached (intptr_t modelRef, const uint16_t *fileName)
{
    if (mdlRefFile_getInfo (modelRef) == NULL && s_referenceCount < 64)
    {
        ReferenceFileInfo *info = &s_references[s_referenceCount].info;
        size_t n = wlen (fileName);
        s_references[s_referenceCount++].modelRef = modelRef;
        info->referenceID = (uint64_t) modelRef;
        memcpy (info->fileName, fileName, (n < 259 ? n : 259) * 2);
    }
    if (s_systemFunction[SYSTEM_REFERENCE_ATTACHED] == NULL) return SUCCESS;
    return ((ReferenceAttachedFunction) s_systemFunction[SYSTEM_REFERENCE_ATTACHED]) (modelRef, REFATTACHED_NEW);
}
/* The host saved the active design file: its document is told why (a DgnSaveReasons value). */
EXPORT void standin_documentSaved (int reason)
{
    if (s_activeDocument != NULL) ((DocumentSavedFunction) s_activeDocument->vtable[DOC_ON_FILE_SAVED]) (s_activeDocument, reason);
}
/* SAVEAS: the manager's create dialog names the new document, whose local file the host writes (-1: no manager, the
   host's own dialog names the file; 0: none named). The save-as system function is told before and after the write;
   then the document is told it was created, and it is the active document. */
static DocumentBlock *s_newDocument;
static char s_newDocumentName[1024];
static void fileSaveAs (int postSave)
{
    if (s_systemFunction[SYSTEM_FILE_SAVEAS] != NULL) ((FileSaveAsFunction) s_systemFunction[SYSTEM_FILE_SAVEAS]) (postSave, s_newDocumentName);
}
EXPORT int standin_createNewDocument (const uint16_t **fileName)
{
    DocumentManagerBlock *m = s_documentManager;
    *fileName = NULL;
    if (m == NULL || m->vtable == NULL) return -1;
    s_newDocument = ((CreateNewDocumentDialogFunction) m->vtable[DM_CREATE_NEW_DOCUMENT_DIALOG]) (m, NULL, 0);
    if (s_newDocument == NULL || s_newDocument->fileName == NULL) return s_newDocument = NULL, 0;
    size_t i, n = wlen (s_newDocument->fileName);
    for (i = 0; i < n && i < sizeof s_newDocumentName - 1; i++) s_newDocumentName[i] = (char) s_newDocument->fileName[i];
    s_newDocumentName[i] = 0;
    fileSaveAs (0);
    *fileName = s_newDocument->fileName;
    return 1;
}
EXPORT int standin_newDocumentWritten (void)
{
    DocumentBlock *d = s_newDocument;
    if (d == NULL) return ERROR;
    s_newDocument = NULL;
    fileSaveAs (1);
    s_activeDocument = d;
    return ((DocumentFunction) d->vtable[DOC_ON_NEW_FILE_CREATED]) (d);
}
/* The stand-in writes design files in the current format only, and its models hold no references to make relative. */
EXPORT int dgnFileObj_getTargetFormat (intptr_t file) { return 0; }
EXPORT int mdlRefFile_makeAllRelative (intptr_t modelRef, void *queryChange) { return SUCCESS; }
static unsigned char s_modes[64];
EXPORT unsigned char *mdlSystem_getModes (void) { return s_modes; }
EXPORT int mdlSession_isReferenceActiveOnly (void) { return 0; }
EXPORT void mdlOutput_errorNum (int messageNumber) { printf ("Error %d\n", messageNumber); fflush (stdout); }
EXPORT int mdlSystem_getWorkerMode (void) { const char *m = getenv ("HOST_WORKER_MODE"); return m != NULL ? atoi (m) : 0; }

/* ---------------------------------------------------------------- model references (part 008) */
/* A DgnModelRef* is the handle of a model of the managed host's model table, and the file pointer of a model is the
   same handle; the managed half registers the query that answers about them (0 for every question until then). */
typedef intptr_t (*ModelQuery) (int question, intptr_t modelRef);
enum { MQ_ACTIVE = 0, MQ_READONLY = 1, MQ_IS3D = 2, MQ_ISREFERENCE = 3, MQ_MODELID = 4, MQ_ROOTPARENT = 5 };
static ModelQuery s_modelQuery;
EXPORT void standin_setModelQuery (ModelQuery query) { s_modelQuery = query; }
static intptr_t modelQuery (int question, intptr_t modelRef) { return s_modelQuery == NULL ? 0 : s_modelQuery (question, modelRef); }

EXPORT intptr_t mdlModelRef_getActive (void) { return modelQuery (MQ_ACTIVE, 0); }
EXPORT intptr_t mdlModelRef_getRootParent (intptr_t m) { return m == 0 ? 0 : modelQuery (MQ_ROOTPARENT, m); }
EXPORT intptr_t mdlModelRef_getDgnFile (intptr_t m) { return m; }
EXPORT int mdlModelRef_isActiveModel (intptr_t m) { return m != 0 && m == mdlModelRef_getActive (); }
EXPORT int mdlModelRef_areSame (intptr_t a, intptr_t b) { return a == b; }
EXPORT int mdlModelRef_isReadOnly (intptr_t m) { return (int) modelQuery (MQ_READONLY, m); }
EXPORT int mdlModelRef_is3D (intptr_t m) { return (int) modelQuery (MQ_IS3D, m); }
EXPORT int mdlModelRef_isReference (intptr_t m) { return (int) modelQuery (MQ_ISREFERENCE, m); }
EXPORT int mdlModelRef_getModelID (intptr_t m) { return (int) modelQuery (MQ_MODELID, m); }
/* Units of resolution per master unit (part 056); the stand-in's master unit is the meter. */
enum { MQ_UORPERMASTER = 10 };
EXPORT double mdlModelRef_getUorPerMaster (intptr_t m) { return (double) modelQuery (MQ_UORPERMASTER, m); }
EXPORT double mdlModelRef_getUorPerMeter (intptr_t m) { return mdlModelRef_getUorPerMaster (m); }
/* 0: a model of the file; 1: a reference attachment. */
EXPORT int mdlModelRef_getType (intptr_t m) { return (int) modelQuery (MQ_ISREFERENCE, m); }
EXPORT int dgnFileObj_isReadOnly (intptr_t f) { return (int) modelQuery (MQ_READONLY, f); }
EXPORT int dgnFileObj_isOverlay (intptr_t f) { return 0; }
/* References can be attached to any model that is not read-only. */
EXPORT int mdlReference_attachmentsAllowed (intptr_t m) { return m != 0 && !mdlModelRef_isReadOnly (m); }
/* The stand-in's files hold no dimension styles: there is no active one. */
EXPORT void *mdlDimStyle_getActive (void) { return NULL; }
/* A model's element cache and its model are its handle too; every model of the session is shown, none is a clip. */
EXPORT intptr_t mdlModelRef_getDgnCache (intptr_t m) { return m; }
EXPORT intptr_t mdlModelRef_getDgnModel (intptr_t m) { return m; }
EXPORT int mdlModelRef_isInVisibleChain (intptr_t m) { return m != 0; }
EXPORT int mdlModelRef_isClip (intptr_t m) { return 0; }
EXPORT int mdlModelRef_getModelFlag (intptr_t m, int flag) { return 0; }
/* The default model is the file's first: model id 0. */
EXPORT int mdlModelRef_isDefault (intptr_t m) { return m != 0 && modelQuery (MQ_MODELID, m) == 0; }
/* The cache of a model of the file by its id (the model id is the handle less one); every model is loaded. */
EXPORT intptr_t getDgnCacheAttachment (intptr_t dgnFile, int modelId, int load) { return dgnFile == 0 || modelId < 0 ? 0 : (intptr_t) modelId + 1; }
EXPORT int dgnCache_isFilled (intptr_t cache, int sections) { return cache != 0; }

/* ---------------------------------------------------------------- keyins sent by the parts (part 008) */
/* The host's keyin dispatch (CoreHook), registered by the managed half; a keyin sent is run at once. */
typedef int (*KeyinSink) (const uint16_t *keyin);
static KeyinSink s_keyinSink;
EXPORT void standin_setKeyinSink (KeyinSink sink) { s_keyinSink = sink; }
EXPORT int mdlInput_startDispatchLoop (void) { return SUCCESS; }
EXPORT int mdlInput_endDispatchLoop (void) { return SUCCESS; }
EXPORT int mdlInput_vbaMainLoop (void) { return SUCCESS; }
EXPORT int mdlInput_sendKeyinExtended (const char *keyin, int literal, int position, int taskId, int wait, int kind, int extra)
{
    uint16_t text[1024];
    size_t i = 0;
    if (keyin == NULL || s_keyinSink == NULL) return ERROR;
    for (; keyin[i] && i < 1023; i++) text[i] = (unsigned char) keyin[i];
    text[i] = 0;
    return s_keyinSink (text) ? SUCCESS : ERROR;
}

/* ---------------------------------------------------------------- display paths and the selection set (part 008) */
/* A display path of one element (an element reference is the element's id in the managed model table); drawing it
   highlighted or normal marks the element so; selecting by reference adds it to the managed selection set. */
enum { MQ_HILITE = 6, MQ_UNHILITE = 7, MQ_SELECT = 8, MQ_CLEARSELECTION = 9 };
typedef struct { intptr_t elemRef, modelRef; int flags, drawMode; } DisplayPathRec;
EXPORT DisplayPathRec *mdlDisplayPath_new (intptr_t elemRef, intptr_t modelRef)
{
    DisplayPathRec *path = calloc (1, sizeof (DisplayPathRec));
    path->elemRef = elemRef, path->modelRef = modelRef;
    return path;
}
EXPORT void mdlDisplayPath_release (DisplayPathRec *path) { free (path); }
EXPORT void mdlDisplayPath_setFlags (DisplayPathRec *path, int flags) { if (path != NULL) path->flags = flags; }
EXPORT void mdlDisplayPath_setDrawMode (DisplayPathRec *path, int drawMode) { if (path != NULL) path->drawMode = drawMode; }
EXPORT int mdlDisplayPath_getCount (DisplayPathRec *path) { return path == NULL ? 0 : 1; }
EXPORT intptr_t mdlDisplayPath_getElem (DisplayPathRec *path, int index) { return path == NULL || index != 0 ? 0 : path->elemRef; }
EXPORT intptr_t mdlDisplayPath_getCursorElem (DisplayPathRec *path) { return path == NULL ? 0 : path->elemRef; }
EXPORT intptr_t mdlDisplayPath_getPathRoot (DisplayPathRec *path) { return path == NULL ? 0 : path->modelRef; }
/* Draw mode 2 highlights, any other draws normally. */
EXPORT void mdlDisplayPath_drawInViews (DisplayPathRec *path, int viewMask, int drawMode, int purpose)
{
    if (path != NULL && viewMask != 0) modelQuery (drawMode == 2 ? MQ_HILITE : MQ_UNHILITE, path->elemRef);
}
EXPORT int mdlSelect_addElementByRef (intptr_t elemRef, intptr_t modelRef, int display, int action, int hilite)
{
    return modelQuery (MQ_SELECT, elemRef) ? SUCCESS : ERROR;
}
EXPORT int mdlSelect_freeAll (void) { modelQuery (MQ_CLEARSELECTION, 0); return SUCCESS; }

/* ---------------------------------------------------------------- dialogs by id, command state (part 088) */
/* A dialog opened by id is a host window block (id at 0, close queued at 48); the managed half registers a hook that
   shows it as a window (open 1) and closes it (open 0). Closing queues the close: the dialog is gone at once. */
#define MAX_DIALOGS 64
typedef void (*DialogHook) (int dialogId, int open);
static void *s_dialogs[MAX_DIALOGS];
static DialogHook s_dialogHook;
EXPORT void standin_setDialogHook (DialogHook hook) { s_dialogHook = hook; }
EXPORT void *mdlDialog_find (int dialogId, void *mdlDesc)
{
    for (int i = 0; i < MAX_DIALOGS; i++)
        if (s_dialogs[i] != NULL && AT (s_dialogs[i], 0, int) == dialogId && !AT (s_dialogs[i], 48, int))
            return s_dialogs[i];
    return NULL;
}
EXPORT void *mdlDialog_open (uint32_t rscFileHandle, int dialogId)
{
    void *db = mdlDialog_find (dialogId, NULL);
    if (db != NULL) return db;
    for (int i = 0; i < MAX_DIALOGS; i++)
        if (s_dialogs[i] == NULL || AT (s_dialogs[i], 48, int))
        {
            free (s_dialogs[i]);
            s_dialogs[i] = db = newWindow (dialogId, 300, 200);
            if (s_dialogHook != NULL) s_dialogHook (dialogId, 1);
            return db;
        }
    return NULL;
}
/* Closing a dialog opened by id tells the hook. */
EXPORT void standin_dialogClosed (void *db) { if (db != NULL && s_dialogHook != NULL) s_dialogHook (AT (db, 0, int), 0); }
EXPORT void *mdlDialog_getToolSettings (void) { return mdlDialog_find (-4, NULL); }
EXPORT void *mdlDialog_itemGetByTypeAndId (void *db, int type, int id, int start) { return NULL; }
EXPORT int mdlDialog_toolBoxChildSetEnabledByTypeAndId (void *db, int type, int id, int instance, int enabled, int redraw) { return db == NULL ? ERROR : SUCCESS; }
EXPORT void mdlDialog_itemsSynch (void *db) { }
EXPORT int mdlWindow_getDocked (int window) { return 0; }

/* The command state: the primitive's data point, reset and dynamics functions; the managed half registers the hook
   that feeds it the queued data points (started 1, ended 0). */
typedef void (*PointFunction) (void *point, int view);
typedef void (*StateHook) (int started);
static void *s_stateFunction[16];
static StateHook s_stateHook;
static int s_commandRestarts;
EXPORT void standin_setStateHook (StateHook hook) { s_stateHook = hook; }
EXPORT void *standin_stateFunction (int type) { return type >= 0 && type < 16 ? s_stateFunction[type] : NULL; }
EXPORT int mdlState_setFunction (int type, void *function)
{
    if (type < 0 || type >= 16) return ERROR;
    s_stateFunction[type] = function;
    return SUCCESS;
}
EXPORT void mdlState_startDefaultCommand (void)
{
    memset (s_stateFunction, 0, sizeof s_stateFunction);
    if (s_stateHook != NULL) s_stateHook (0);
}
/* Type 0 holds the data point function, 1 the reset, 4 the dynamics. */
EXPORT int mdlState_startPrimitive (void *dataPoint, void *reset, int messageId, int promptId)
{
    memset (s_stateFunction, 0, sizeof s_stateFunction);
    s_stateFunction[0] = dataPoint, s_stateFunction[1] = reset;
    if (s_stateHook != NULL) s_stateHook (1);
    return SUCCESS;
}
EXPORT int mdlState_startModifyCommand (void *reset, void *accept, void *dynamics, void *show, void *clean, int messageId, int promptId, int modifyOriginal, int pointsRequired)
{
    return mdlState_startPrimitive (accept, reset, messageId, promptId);
}
EXPORT void mdlState_restartCurrentCommand (void) { s_commandRestarts++; }
EXPORT int mdlModelRef_getModelType (intptr_t m) { return m == 0 ? -1 : 1; }
EXPORT void mdlAccuSnap_enableSnap (int enable) { }
EXPORT void mdlAutoLocate_enable (int locate, int hilite, int snap) { }
EXPORT void mdlLocate_clear (void) { }
EXPORT void mdlLocate_normal (void) { }
EXPORT void mdlLocate_setCursor (void) { }
EXPORT int mdlLocate_setFunction (int type, void *function) { return SUCCESS; }
EXPORT void mdlOutput_rscPrintf (int field, uint32_t rscFile, int listId, int stringIndex)
{
    printf ("Info: message %d of list %d\n", stringIndex, listId);
    fflush (stdout);
}
/* Transients: a chain of the descriptors shown, freed as a whole. */
typedef struct Transient { struct Transient *next; void *descr; } Transient;
EXPORT void *mdlTransient_addElemDescr (void *transients, void *descr, int displayable, unsigned int viewMask, int drawMode, int drawNow, int mask, int symbology)
{
    Transient *t = malloc (sizeof *t);
    t->next = transients, t->descr = descr;
    return t;
}
EXPORT void *mdlTransient_free (void **transients, int eraseFirst)
{
    for (Transient *t = *transients, *n; t != NULL; t = n) n = t->next, free (t);
    *transients = NULL;
    return NULL;
}

/* ---------------------------------------------------------------- geometry, units, configuration (part 088) */
#include <math.h>
typedef struct { double x, y, z; } Point3;
/* The rotation of a matrix about z. */
EXPORT double mdlRMatrix_toAngle (const double *matrix) { return atan2 (matrix[3], matrix[0]); }
EXPORT void mdlTMatrix_getIdentity (double *t) { memset (t, 0, 12 * sizeof (double)); t[0] = t[5] = t[10] = 1; }
EXPORT void mdlTMatrix_transformPoint (Point3 *p, const double *t)
{
    Point3 q = *p;
    p->x = t[0] * q.x + t[1] * q.y + t[2] * q.z + t[3];
    p->y = t[4] * q.x + t[5] * q.y + t[6] * q.z + t[7];
    p->z = t[8] * q.x + t[9] * q.y + t[10] * q.z + t[11];
}
EXPORT void mdlTMatrix_transformPointArray (Point3 *points, const double *t, int count) { for (int i = 0; i < count; i++) mdlTMatrix_transformPoint (&points[i], t); }
EXPORT void mdlVec_zero (Point3 *v) { v->x = v->y = v->z = 0; }
/* 1 inside or on the edge (within tolerance), 0 outside. */
EXPORT int mdlPolygon_pointInsideXY (const Point3 *p, const Point3 *points, int count, double tolerance)
{
    int inside = 0;
    for (int i = 0, j = count - 1; i < count; j = i++)
    {
        const Point3 *a = &points[i], *b = &points[j];
        double cross = (b->x - a->x) * (p->y - a->y) - (b->y - a->y) * (p->x - a->x);
        double length = hypot (b->x - a->x, b->y - a->y);
        if (length > 0 && fabs (cross) / length <= tolerance && p->x >= fmin (a->x, b->x) - tolerance && p->x <= fmax (a->x, b->x) + tolerance
            && p->y >= fmin (a->y, b->y) - tolerance && p->y <= fmax (a->y, b->y) + tolerance)
            return 1;
        if ((a->y > p->y) != (b->y > p->y) && p->x < (b->x - a->x) * (p->y - a->y) / (b->y - a->y) + a->x)
            inside = !inside;
    }
    return inside;
}
/* Configuration variables come from the environment; the buffer is the caller's to free. */
EXPORT char *mdlSystem_getExpandedCfgVar (const char *name)
{
    const char *value = name == NULL ? NULL : getenv (name);
    return value == NULL ? NULL : strdup (value);
}
/* $(NAME) references are replaced by their values. */
EXPORT char *mdlSystem_expandCfgVar (const char *expression)
{
    if (expression == NULL) return NULL;
    size_t size = strlen (expression) + 1;
    char *out = malloc (size);
    size_t n = 0;
    for (const char *p = expression; *p; )
    {
        const char *end = p[0] == '$' && p[1] == '(' ? strchr (p, ')') : NULL;
        char name[256];
        const char *value = NULL;
        if (end != NULL && end - p - 2 < (long) sizeof name)
        {
            memcpy (name, p + 2, end - p - 2), name[end - p - 2] = 0;
            value = getenv (name);
            p = end + 1;
        }
        else
        {
            char c[2] = { *p++, 0 };
            value = c;
            if (n + 2 > size) out = realloc (out, size = size * 2 + 2);
            out[n++] = c[0];
            continue;
        }
        if (value != NULL)
        {
            size_t length = strlen (value);
            if (n + length + 1 > size) out = realloc (out, size = n + length + size + 1);
            memcpy (out + n, value, length), n += length;
        }
    }
    out[n] = 0;
    return out;
}
EXPORT void mdlSystem_freeCfgVarBuffer (char *buffer) { free (buffer); }
/* A unit: numerator/denominator of the unit per meter. */
#pragma pack(push, 4)
typedef struct { uint32_t flags; double numerator, denominator; char label[32]; } UnitInfo;
#pragma pack(pop)
EXPORT int mdlUnits_getStandard (UnitInfo *unit, int number)
{
    static const struct { int number; double perMeter; const char *label; } units[] = {
        { 1050, 1 / 1609.344, "mi" }, { 1075, 1 / 0.9144, "yd" }, { 1100, 1 / 0.3048, "'" }, { 1125, 1 / 0.0254, "\"" },
        { 1150, 1 / 0.0000254, "mil" }, { 1175, 1 / 0.0000000254, "uin" }, { 2050, 0.001, "km" }, { 2075, 1, "m" },
        { 2100, 100, "cm" }, { 2125, 1000, "mm" }, { 2150, 1000000, "um" } };
    for (size_t i = 0; i < sizeof units / sizeof units[0]; i++)
        if (units[i].number == number)
        {
            memset (unit, 0, sizeof *unit);
            unit->numerator = units[i].perMeter, unit->denominator = 1;
            snprintf (unit->label, sizeof unit->label, "%s", units[i].label);
            return SUCCESS;
        }
    return ERROR;
}
/* The factor that takes a value in unit a to unit b. */
EXPORT int mdlUnits_getConversionFactor (double *factor, const UnitInfo *a, const UnitInfo *b)
{
    if (a->numerator == 0 || b->denominator == 0) return ERROR;
    *factor = (b->numerator / b->denominator) / (a->numerator / a->denominator);
    return SUCCESS;
}
/* Calls a primitive's data point, dynamics or reset function (managed code cannot call a function pointer made from
   another assembly's delegate under Mono). */
EXPORT void standin_callPointFunction (void (*function) (void *point, int view), void *point, int view) { if (function != NULL) function (point, view); }
EXPORT void standin_callDynamicsFunction (void (*function) (void *point, int view, int drawMode), void *point, int view, int drawMode)
{
    if (function != NULL) function (point, view, drawMode);
}
EXPORT void standin_callResetFunction (void (*function) (void)) { if (function != NULL) function (); }

/* ---------------------------------------------------------------- undo groups and command restart (part 056) */
/* An undo group gathers the changes between start and end into one undo step; the stand-in keeps no undo buffer,
   only the nesting depth. */
static int s_undoGroupDepth;
EXPORT void mdlUndo_startGroup (void) { s_undoGroupDepth++; }
EXPORT void mdlUndo_endGroup (void) { if (s_undoGroupDepth > 0) s_undoGroupDepth--; }
EXPORT void mdlState_restartCurrentCommandNoHome (void) { mdlState_restartCurrentCommand (); }

/* ---------------------------------------------------------------- raster engine (parts 029, 059) */
/* The raster user preferences: one block the add-ins read and write by byte offset; save keeps a copy of it. */
static unsigned char s_rasterUserprefs[4096];
static unsigned char s_rasterUserprefsSaved[4096];
static int s_rasterEventGroupDepth;
EXPORT void *mdlRasterUserprefs_get (void) { return s_rasterUserprefs; }
EXPORT int mdlRasterUserprefs_save (int dummy) { memcpy (s_rasterUserprefsSaved, s_rasterUserprefs, sizeof (s_rasterUserprefs)); return 0; }
/* An event group gathers raster changes into one notification; the stand-in keeps only the nesting depth. */
EXPORT void mdlRaster_eventGroupStart (int eventType, int option) { s_rasterEventGroupDepth++; }
EXPORT void mdlRaster_eventGroupEnd (int eventType) { if (s_rasterEventGroupDepth > 0) s_rasterEventGroupDepth--; }
/* Whether opening a protected raster may ask for its password (configuration variable MS_RASTER_PASSWORDDIALOG). */
EXPORT int RasterOpenCommon_GetEnablePasswordDialog (void) { const char *v = getenv ("MS_RASTER_PASSWORDDIALOG"); return v == NULL || strcmp (v, "0") != 0; }

/* Raster engine units (059 RasterManager): contrast/brightness are kept as a signed byte -127..127 and shown as
   a percentage -100..100; DEM filters exist only for elevation rasters, which the stand-in never loads. */
EXPORT double rlUtilUnits_getPercentFromSignedRange (signed char value) { return value * 100.0 / 127.0; }
EXPORT signed char rlUtilUnits_getSignedRangeFromPercent (double percent)
{
    double v = percent * 127.0 / 100.0;
    if (v > 127.0) v = 127.0;
    if (v < -127.0) v = -127.0;
    return (signed char)(v >= 0.0 ? v + 0.5 : v - 0.5);
}
EXPORT int mdlRaster_HasDEMFilters (void *rasterP) { return 0; }
/* Whether the raster multi-page selection previews the page (059 RasterManager); on until switched off. */
static int s_rasterPreview = 1;
EXPORT int pubDlgSettings_getRasterPreview (void) { return s_rasterPreview; }
EXPORT void pubDlgSettings_setRasterPreview (int preview) { s_rasterPreview = preview; }

/* Raster save-as settings (059 RasterManager): the record MRasterSaveAsSettings wraps, read and written field by
   field; fileTypes lists the types a raster can be saved as. */
typedef struct { unsigned int count; unsigned int items[32]; } RasterMFileTypeList;
typedef struct
{
    unsigned int fileType;
    unsigned int colorMode;
    unsigned int colorModeMask;
    unsigned int compression;
    unsigned char tiled;
    unsigned char resampled;
    unsigned char resampledEnableState;
    unsigned char reprojected;
    unsigned char reprojectedEnableState;
    unsigned int maxColor;
    unsigned int backFillColor;
    unsigned int sisterFileType;
    int takeGCSFrom;
    unsigned char takeGCSFromEnableState;
    char rasterFileGCSName[512];
    RasterMFileTypeList fileTypes;
} RasterSaveAsSettings;
EXPORT unsigned int getRasterSaveAsSettingsFileType (RasterSaveAsSettings *s) { return s->fileType; }
EXPORT void setRasterSaveAsSettingsFileType (RasterSaveAsSettings *s, unsigned int value) { s->fileType = value; }
EXPORT unsigned int getRasterSaveAsSettingsColorMode (RasterSaveAsSettings *s) { return s->colorMode; }
EXPORT void setRasterSaveAsSettingsColorMode (RasterSaveAsSettings *s, unsigned int value) { s->colorMode = value; }
EXPORT unsigned int getRasterSaveAsSettingsColorModeMask (RasterSaveAsSettings *s) { return s->colorModeMask; }
EXPORT void setRasterSaveAsSettingsColorModeMask (RasterSaveAsSettings *s, unsigned int value) { s->colorModeMask = value; }
EXPORT unsigned int getRasterSaveAsSettingsCompression (RasterSaveAsSettings *s) { return s->compression; }
EXPORT void setRasterSaveAsSettingsCompression (RasterSaveAsSettings *s, unsigned int value) { s->compression = value; }
EXPORT unsigned char getRasterSaveAsSettingsTiled (RasterSaveAsSettings *s) { return s->tiled; }
EXPORT void setRasterSaveAsSettingsTiled (RasterSaveAsSettings *s, unsigned char value) { s->tiled = value; }
EXPORT unsigned char getRasterSaveAsSettingsResampled (RasterSaveAsSettings *s) { return s->resampled; }
EXPORT void setRasterSaveAsSettingsResampled (RasterSaveAsSettings *s, unsigned char value) { s->resampled = value; }
EXPORT unsigned char getRasterSaveAsSettingsResampledEnableState (RasterSaveAsSettings *s) { return s->resampledEnableState; }
EXPORT void setRasterSaveAsSettingsResampledEnableState (RasterSaveAsSettings *s, unsigned char value) { s->resampledEnableState = value; }
EXPORT unsigned char getRasterSaveAsSettingsReprojected (RasterSaveAsSettings *s) { return s->reprojected; }
EXPORT void setRasterSaveAsSettingsReprojected (RasterSaveAsSettings *s, unsigned char value) { s->reprojected = value; }
EXPORT unsigned char getRasterSaveAsSettingsReprojectedEnableState (RasterSaveAsSettings *s) { return s->reprojectedEnableState; }
EXPORT void setRasterSaveAsSettingsReprojectedEnableState (RasterSaveAsSettings *s, unsigned char value) { s->reprojectedEnableState = value; }
EXPORT unsigned int getRasterSaveAsSettingsMaxColor (RasterSaveAsSettings *s) { return s->maxColor; }
EXPORT void setRasterSaveAsSettingsMaxColor (RasterSaveAsSettings *s, unsigned int value) { s->maxColor = value; }
EXPORT unsigned int getRasterSaveAsSettingsBackFillColor (RasterSaveAsSettings *s) { return s->backFillColor; }
EXPORT void setRasterSaveAsSettingsBackFillColor (RasterSaveAsSettings *s, unsigned int value) { s->backFillColor = value; }
EXPORT unsigned int getRasterSaveAsSettingsSisterFileType (RasterSaveAsSettings *s) { return s->sisterFileType; }
EXPORT void setRasterSaveAsSettingsSisterFileType (RasterSaveAsSettings *s, unsigned int value) { s->sisterFileType = value; }
EXPORT int getRasterSaveAsSettingsTakeGCSFrom (RasterSaveAsSettings *s) { return s->takeGCSFrom; }
EXPORT void setRasterSaveAsSettingsTakeGCSFrom (RasterSaveAsSettings *s, int value) { s->takeGCSFrom = value; }
EXPORT unsigned char getRasterSaveAsSettingsTakeGCSFromEnableState (RasterSaveAsSettings *s) { return s->takeGCSFromEnableState; }
EXPORT void setRasterSaveAsSettingsTakeGCSFromEnableState (RasterSaveAsSettings *s, unsigned char value) { s->takeGCSFromEnableState = value; }
EXPORT void setRasterSaveAsSettingsRasterFileGCSName (RasterSaveAsSettings *s, const char *name)
{
    strncpy (s->rasterFileGCSName, name ? name : "", sizeof (s->rasterFileGCSName) - 1);
    s->rasterFileGCSName[sizeof (s->rasterFileGCSName) - 1] = 0;
}
EXPORT RasterMFileTypeList *getRasterSaveAsSettingsFileTypeListPtr (RasterSaveAsSettings *s) { return &s->fileTypes; }
EXPORT unsigned int getRasterMFileTypeListSize (RasterMFileTypeList *l) { return l->count; }
EXPORT unsigned int getRasterMFileTypeListItemAt (RasterMFileTypeList *l, unsigned int index) { return l->items[index]; }
/* The host's save-as settings, edited by the raster manager's settings dialog (059): the hook is that dialog, bound
   when the add-in loads. Defaults: TIFF, true colour, LZW, tiled; every colour mode and the seven file types offered. */
typedef int (*RasterSaveAsHook) (RasterSaveAsSettings *settings);
static RasterSaveAsHook s_rasterSaveAsHook;
static RasterSaveAsSettings s_rasterSaveAsSettings = { .fileType = 0, .colorMode = 3, .colorModeMask = 0x1f, .compression = 1,
    .tiled = 1, .resampledEnableState = 1, .reprojectedEnableState = 1, .maxColor = 256, .takeGCSFrom = 1,
    .takeGCSFromEnableState = 1, .fileTypes = { 7, { 0, 1, 2, 3, 4, 5, 6 } } };
EXPORT void standin_setRasterSaveAsHook (RasterSaveAsHook hook) { s_rasterSaveAsHook = hook; }
/* As the host does: the dialog edits a copy, kept when it is left with OK (0) and dropped on Cancel. */
EXPORT void rimg_SetSaveAsFileSettings (int dummy)
{
    RasterSaveAsSettings edited = s_rasterSaveAsSettings;
    if (s_rasterSaveAsHook != NULL && 0 == s_rasterSaveAsHook (&edited)) s_rasterSaveAsSettings = edited;
}

/* The core critical section: one recursive lock of the host, entered by threads that call into the core.
   Released in full by a thread that holds it (the count of its entries comes back) and entered again as often. */
#include <pthread.h>
static pthread_mutex_t s_coreLock = PTHREAD_MUTEX_INITIALIZER;
static pthread_t s_coreOwner;
static int s_coreDepth;
EXPORT int mdlWin32_enterCoreCriticalSection (const char *caller)
{
    if (s_coreDepth > 0 && pthread_equal (s_coreOwner, pthread_self ()))
        return ++s_coreDepth;
    pthread_mutex_lock (&s_coreLock);
    s_coreOwner = pthread_self ();
    return s_coreDepth = 1;
}
EXPORT void mdlWin32_leaveCoreCriticalSection (const char *caller)
{
    if (s_coreDepth <= 0 || !pthread_equal (s_coreOwner, pthread_self ()))
        return;
    if (0 == --s_coreDepth)
        pthread_mutex_unlock (&s_coreLock);
}
EXPORT int mdlWin32_conditionallyReleaseCoreCriticalSection (const char *caller)
{
    int calls = 0;
    while (s_coreDepth > 0 && pthread_equal (s_coreOwner, pthread_self ()))
    {
        mdlWin32_leaveCoreCriticalSection (caller);
        calls++;
    }
    return calls;
}
EXPORT void mdlWin32_restoreCoreCriticalSection (const char *caller, int calls)
{
    while (calls-- > 0)
        mdlWin32_enterCoreCriticalSection (caller);
}

/* Part 009: the module's C++ operator new and delete (its native view drop handler is allocated through them), and
   the balloon tooltip of a window, which the stand-in never shows. */
EXPORT void *new (uint32_t size) { return calloc (1, size == 0 ? 1 : size); }
EXPORT void delete (void *p) { free (p); }
EXPORT int mdlWindow_closeBalloonTooltip (void) { return 0; }

/* ---------------------------------------------------------------- monitors, status bar, licensing client (098) */
/* The session, transaction and view monitors, view transients and native expression providers add-ins hand the
   host: a list per kind (added once, dropped by pointer); hostMonitor_count tells how many of a kind are held. */
enum { MONITOR_SESSION, MONITOR_TXN, MONITOR_VIEW, MONITOR_TRANSIENTS, MONITOR_EXPRESSION, MONITOR_KINDS };
#define MAX_MONITORS 64
static void *s_monitors[MONITOR_KINDS][MAX_MONITORS];
static int s_monitorCount[MONITOR_KINDS];
static int monitor_add (int kind, void *m)
{
    if (m == NULL || s_monitorCount[kind] == MAX_MONITORS) return ERROR;
    for (int i = 0; i < s_monitorCount[kind]; i++) if (s_monitors[kind][i] == m) return SUCCESS;
    s_monitors[kind][s_monitorCount[kind]++] = m;
    return SUCCESS;
}
static int monitor_drop (int kind, void *m)
{
    for (int i = 0; i < s_monitorCount[kind]; i++)
        if (s_monitors[kind][i] == m) { s_monitors[kind][i] = s_monitors[kind][--s_monitorCount[kind]]; return SUCCESS; }
    return ERROR;
}
EXPORT int hostMonitor_count (int kind) { return kind >= 0 && kind < MONITOR_KINDS ? s_monitorCount[kind] : 0; }
EXPORT int sessionManager_addSessionMonitor (void *m) { return monitor_add (MONITOR_SESSION, m); }
EXPORT int sessionManager_dropSessionMonitor (void *m) { return monitor_drop (MONITOR_SESSION, m); }
EXPORT int txnManager_addTxnMonitor (void *m) { return monitor_add (MONITOR_TXN, m); }
EXPORT int txnManager_dropTxnMonitor (void *m) { return monitor_drop (MONITOR_TXN, m); }
EXPORT int viewManager_addViewMonitor (void *vm, void *m) { return monitor_add (MONITOR_VIEW, m); }
EXPORT int viewManager_dropViewMonitor (void *vm, void *m) { return monitor_drop (MONITOR_VIEW, m); }
EXPORT int viewManager_addTransients (void *vm, void *t) { return monitor_add (MONITOR_TRANSIENTS, t); }
EXPORT int viewManager_dropTransients (void *vm, void *t) { return monitor_drop (MONITOR_TRANSIENTS, t); }
EXPORT int expressionManager_addProvider (void *p) { return monitor_add (MONITOR_EXPRESSION, p); }
EXPORT int expressionManager_dropProvider (void *p) { return monitor_drop (MONITOR_EXPRESSION, p); }

/* The status bar: the text last shown in each field (UTF-16), printed as it is shown, one line per line. */
#define STATUS_FIELDS 4
#define STATUS_SIZE 4096
static uint16_t s_statusText[STATUS_FIELDS][STATUS_SIZE];
EXPORT void mdlOutput_statusFieldW (int field, const uint16_t *text)
{
    if (field < 0 || field >= STATUS_FIELDS) return;
    wcopy (s_statusText[field], text, STATUS_SIZE);
    int start = 1;
    for (const uint16_t *t = s_statusText[field]; *t; t++)
    {
        uint16_t c = *t;
        if (c == '\r') continue;
        if (start && c != '\n') printf ("Status: "), start = 0;
        if (c == '\n') { if (!start) putchar ('\n'); start = 1; }
        else putchar (c < 128 ? (int) c : '?');
    }
    if (!start) putchar ('\n');
    fflush (stdout);
}
/* Copies the field's text into the buffer (size in characters); returns its length. */
EXPORT int mdlOutput_getStatusFieldW (int field, uint16_t *buffer, int size)
{
    if (field < 0 || field >= STATUS_FIELDS || buffer == NULL || size <= 0) return 0;
    wcopy (buffer, s_statusText[field], size);
    return (int) wlen (buffer);
}

/* The licensing client: no licence can be had here, so every call is refused (status 1, no instance). The host
   publishes the same at start (stubs/Host.Core LicensingClient). */
#define LICENSE_REFUSED 1
EXPORT int LicenseClient_MarkFeature (const void *featureId) { (void) featureId; return LICENSE_REFUSED; }
EXPORT int LicenseClient_StartFeature (const void *featureId, int *instanceId) { (void) featureId; if (instanceId) *instanceId = 0; return LICENSE_REFUSED; }
EXPORT int LicenseClient_EndFeature (int instanceId) { (void) instanceId; return LICENSE_REFUSED; }

/* Views (098): turning views on and off, the area and rotation each shows, its model, named views, the fence.
   A viewport is a block per view holding its view info: the model it shows, its area and rotation. */
typedef struct { intptr_t modelRef; double origin[3], delta[3], rotation[9]; } ViewInfoBlock;
typedef struct { ViewInfoBlock info; } ViewportBlock;
static ViewportBlock s_viewports[VIEW_COUNT];
EXPORT int mdlView_turnOn (int view) { if (!mdlView_isValidIndex (view)) return ERROR; s_viewOpen[view] = 1; return SUCCESS; }
EXPORT int mdlView_turnOff (int view) { if (!mdlView_isValidIndex (view)) return ERROR; s_viewOpen[view] = 0; return SUCCESS; }
EXPORT int mdlView_isActive (int view) { return mdlView_isVisible (view); }
/* The stand-in draws nothing: fitting an open view keeps its area. */
EXPORT int mdlView_fit (int view, int options) { return mdlView_isVisible (view) ? SUCCESS : ERROR; }
EXPORT void *mdlView_getViewport (int view) { return mdlView_isVisible (view) ? &s_viewports[view] : NULL; }
EXPORT void *viewport_getViewInfo (void *viewport) { return viewport == NULL ? NULL : &((ViewportBlock *) viewport)->info; }
EXPORT int mdlViewInfo_setModelRef (void *viewInfo, intptr_t modelRef) { if (viewInfo == NULL || modelRef == 0) return ERROR; ((ViewInfoBlock *) viewInfo)->modelRef = modelRef; return SUCCESS; }
EXPORT int mdlView_setModel (intptr_t modelRef, int view) { return mdlView_isValidIndex (view) ? mdlViewInfo_setModelRef (&s_viewports[view].info, modelRef) : ERROR; }
EXPORT intptr_t mdlView_getModel (int view) { return mdlView_isValidIndex (view) ? s_viewports[view].info.modelRef : 0; }
EXPORT int mdlView_setArea (int view, const double *origin, const double *delta)
{
    if (!mdlView_isValidIndex (view) || origin == NULL || delta == NULL) return ERROR;
    memcpy (s_viewports[view].info.origin, origin, sizeof (double) * 3);
    memcpy (s_viewports[view].info.delta, delta, sizeof (double) * 3);
    return SUCCESS;
}
EXPORT int mdlView_getArea (int view, double *origin, double *delta)
{
    if (!mdlView_isValidIndex (view)) return ERROR;
    memcpy (origin, s_viewports[view].info.origin, sizeof (double) * 3);
    memcpy (delta, s_viewports[view].info.delta, sizeof (double) * 3);
    return SUCCESS;
}
EXPORT int mdlView_rotateToRMatrix (const double *rotation, int view)
{
    if (!mdlView_isValidIndex (view) || rotation == NULL) return ERROR;
    memcpy (s_viewports[view].info.rotation, rotation, sizeof (double) * 9);
    return SUCCESS;
}
EXPORT int mdlView_getRotation (double *rotation, int view)
{
    if (!mdlView_isValidIndex (view)) return ERROR;
    memcpy (rotation, s_viewports[view].info.rotation, sizeof (double) * 9);
    return SUCCESS;
}
/* Named views: name, description and namespace (UTF-16), saved from a view; one attached to a view shows there. */
#define MAX_NAMEDVIEWS 64
typedef struct { uint16_t name[128], description[256], nameSpace[128]; ViewInfoBlock info; } NamedView;
static NamedView s_namedViews[MAX_NAMEDVIEWS];
static int s_namedViewCount;
static NamedView *findNamedView (const uint16_t *name, const uint16_t *nameSpace)
{
    for (int i = 0; i < s_namedViewCount; i++)
        if (wequal (s_namedViews[i].name, name) && (nameSpace == NULL || nameSpace[0] == 0 || wequal (s_namedViews[i].nameSpace, nameSpace))) return &s_namedViews[i];
    return NULL;
}
EXPORT int mdlView_saveNamed (const uint16_t *name, const uint16_t *description, const uint16_t *nameSpace, int view)
{
    if (!mdlView_isValidIndex (view) || name == NULL || name[0] == 0) return ERROR;
    NamedView *v = findNamedView (name, nameSpace);
    if (v == NULL) { if (s_namedViewCount == MAX_NAMEDVIEWS) return ERROR; v = &s_namedViews[s_namedViewCount++]; }
    wcopy (v->name, name, 128), wcopy (v->description, description, 256), wcopy (v->nameSpace, nameSpace, 128);
    v->info = s_viewports[view].info;
    return SUCCESS;
}
EXPORT int mdlView_attachNamed (const uint16_t *name, const uint16_t *nameSpace, int view)
{
    NamedView *v = name == NULL ? NULL : findNamedView (name, nameSpace);
    if (v == NULL || !mdlView_isValidIndex (view)) return ERROR;
    s_viewports[view].info = v->info;
    return SUCCESS;
}
/* The fence: its vertices (UORs) and view; defining one makes it active (fenceManager_isActive). */
#define MAX_FENCE_POINTS 1000
static double s_fencePoints[MAX_FENCE_POINTS][3];
static int s_fencePointCount, s_fenceView;
EXPORT int mdlFence_define (const double *points, int numPoints, int view, int display)
{
    if (!mdlView_isValidIndex (view) || points == NULL || numPoints < 3 || numPoints > MAX_FENCE_POINTS) return ERROR;
    memcpy (s_fencePoints, points, sizeof (double) * 3 * numPoints);
    s_fencePointCount = numPoints, s_fenceView = view, s_fence[0] = 1;
    return SUCCESS;
}
EXPORT int mdlFence_getPointCount (void) { return s_fence[0] ? s_fencePointCount : 0; }
/* The fence's vertices (x, y, z each) copied into points; their count, 0 with no fence (the object model's Fence). */
EXPORT int standin_getFencePoints (double *points)
{
    if (points != NULL && s_fence[0]) memcpy (points, s_fencePoints, sizeof (double) * 3 * s_fencePointCount);
    return mdlFence_getPointCount ();
}

/* Models (098): the models of a design file one by one (an iterator item holds the model handle), and making one
   active (the managed model table does it and tells the add-ins). */
enum { MQ_ACTIVATE = 11 };
typedef struct { intptr_t next; } ModelIterator;
typedef struct { intptr_t modelRef; } ModelItem;
static ModelItem s_modelItem;
EXPORT void *mdlModelIterator_create (intptr_t dgnFile) { ModelIterator *it = calloc (1, sizeof *it); it->next = 1; return it; }
EXPORT void *mdlModelIterator_getNext (ModelIterator *it)
{
    for (intptr_t m; it != NULL && (m = modelQuery (MQ_ROOTPARENT, it->next)) != 0; )
        if (m == it->next++) { s_modelItem.modelRef = m; return &s_modelItem; }
    return NULL;
}
EXPORT void mdlModelIterator_free (ModelIterator *it) { free (it); }
EXPORT intptr_t mdlModelItem_getModelRef (ModelItem *item) { return item == NULL ? 0 : item->modelRef; }
EXPORT int mdlModelRef_activateAndDisplay (intptr_t m) { return m != 0 && modelQuery (MQ_ACTIVATE, m) ? SUCCESS : ERROR; }
/* The name of a design file's index'th model (057's print glue), from the managed model table (asked with a block:
   the file's name, then the index; it answers the name, kept until its next answer); ERROR past the last model. */
enum { MQ_MODELNAME = 14 };
EXPORT int mdlDgnFileObj_getModelName (const uint16_t *fileName, int index, uint16_t *name, int size)
{
    struct { const uint16_t *fileName; int64_t index; } question = { fileName, index };
    const uint16_t *found = (const uint16_t *) modelQuery (MQ_MODELNAME, (intptr_t) &question);
    if (found == NULL || name == NULL) return ERROR;
    wcopy (name, found, size);
    return SUCCESS;
}

/* Sheet definitions (098): a block of a sheet's forms, origin, sizes and scales, kept per model handle. */
typedef struct { uint16_t formName[128], paperFormName[128]; double origin[2], paperSize[2], size[2], scales[4]; } SheetDef;
#define MAX_SHEETMODELS 256
static SheetDef s_sheetDefs[MAX_SHEETMODELS];
EXPORT SheetDef *mdlSheetDef_new (void) { SheetDef *d = calloc (1, sizeof *d); for (int i = 0; i < 4; i++) d->scales[i] = 1.0; return d; }
EXPORT int mdlSheetDef_free (SheetDef **d) { if (d == NULL) return ERROR; free (*d); *d = NULL; return SUCCESS; }
EXPORT int mdlModelRef_getSheetDef (intptr_t m, SheetDef *d)
{
    if (m <= 0 || m >= MAX_SHEETMODELS || d == NULL) return ERROR;
    if (s_sheetDefs[m].scales[0] == 0) for (int i = 0; i < 4; i++) s_sheetDefs[m].scales[i] = 1.0;
    *d = s_sheetDefs[m];
    return SUCCESS;
}
EXPORT int mdlModelRef_setSheetDef (intptr_t m, const SheetDef *d) { if (m <= 0 || m >= MAX_SHEETMODELS || d == NULL) return ERROR; s_sheetDefs[m] = *d; return SUCCESS; }
EXPORT int mdlSheetDef_setFormName (SheetDef *d, const uint16_t *name) { wcopy (d->formName, name, 128); return SUCCESS; }
EXPORT int mdlSheetDef_setPaperFormName (SheetDef *d, const uint16_t *name) { wcopy (d->paperFormName, name, 128); return SUCCESS; }
EXPORT int mdlSheetDef_getFormName (SheetDef *d, uint16_t *name, int size) { wcopy (name, d->formName, size); return SUCCESS; }
EXPORT int mdlSheetDef_getPaperFormName (SheetDef *d, uint16_t *name, int size) { wcopy (name, d->paperFormName, size); return SUCCESS; }
EXPORT int mdlSheetDef_setOrigin (SheetDef *d, double x, double y) { d->origin[0] = x, d->origin[1] = y; return SUCCESS; }
EXPORT int mdlSheetDef_getOrigin (SheetDef *d, double *x, double *y) { *x = d->origin[0], *y = d->origin[1]; return SUCCESS; }
EXPORT int mdlSheetDef_setPaperSize (SheetDef *d, double w, double h) { if (w <= 0 || h <= 0) return ERROR; d->paperSize[0] = w, d->paperSize[1] = h; return SUCCESS; }
EXPORT int mdlSheetDef_getPaperSize (SheetDef *d, double *w, double *h) { *w = d->paperSize[0], *h = d->paperSize[1]; return SUCCESS; }
EXPORT int mdlSheetDef_setSize (SheetDef *d, double w, double h) { if (w <= 0 || h <= 0) return ERROR; d->size[0] = w, d->size[1] = h; return SUCCESS; }
EXPORT int mdlSheetDef_getSize (SheetDef *d, double *w, double *h) { *w = d->size[0], *h = d->size[1]; return SUCCESS; }
/* A model's annotation scale is its sheet definition's, 1 until one is set. */
EXPORT double mdlModelRef_getEffectiveAnnotationScale (intptr_t m) { return m > 0 && m < MAX_SHEETMODELS && s_sheetDefs[m].scales[2] > 0 ? s_sheetDefs[m].scales[2] : 1.0; }
/* Scales: 0 drawing, 1 geometry, 2 annotation, 3 plot; a scale must be positive. */
EXPORT int mdlSheetDef_setScale (SheetDef *d, int which, double scale) { if (which < 0 || which > 3 || scale <= 0) return ERROR; d->scales[which] = scale; return SUCCESS; }
EXPORT double mdlSheetDef_getScale (SheetDef *d, int which) { return which < 0 || which > 3 ? 0 : d->scales[which]; }

/* The completion bar (098): one at a time, its message and percent printed as they change. */
typedef struct { int open, percent; char message[256]; } CompletionBar;
static CompletionBar s_completionBar;
EXPORT void *mdlDialog_completionBarOpen (const char *message)
{
    s_completionBar.open = 1, s_completionBar.percent = 0;
    snprintf (s_completionBar.message, sizeof s_completionBar.message, "%s", message ? message : "");
    printf ("Progress: %s\n", s_completionBar.message);
    fflush (stdout);
    return &s_completionBar;
}
EXPORT void mdlDialog_completionBarUpdate (CompletionBar *bar, const char *message, int percent)
{
    if (bar == NULL || !bar->open) return;
    bar->percent = percent < 0 ? 0 : percent > 100 ? 100 : percent;
    if (message != NULL) snprintf (bar->message, sizeof bar->message, "%s", message);
    printf ("Progress: %d%% %s\n", bar->percent, bar->message);
    fflush (stdout);
}
EXPORT void mdlDialog_completionBarClose (CompletionBar *bar) { if (bar != NULL) bar->open = 0; }
/* The bar's state: open or not, its percent and message. */
EXPORT int standin_completionBarState (int *percent, char *message, int size)
{
    if (percent) *percent = s_completionBar.percent;
    if (message && size > 0) snprintf (message, size, "%s", s_completionBar.message);
    return s_completionBar.open;
}

/* Element descriptors (098's object converter): a chain of descriptors, each with its first and next. Appending to
   no chain (0) is refused. */
typedef struct Dscr { struct Dscr *firstElem, *next; void *modelRef, *elementRef; } Dscr;
EXPORT int mdlElmdscr_appendDscr (intptr_t header, Dscr *descr)
{
    Dscr *last = (Dscr *) header;
    if (last == NULL || descr == NULL) return ERROR;
    while (last->next != NULL) last = last->next;
    last->next = descr, descr->firstElem = (Dscr *) header, descr->next = NULL;
    return SUCCESS;
}
/* The C runtime's bounded copy of a wide (16-bit) string (098's utilities): at most count characters and the
   terminator; a string that does not fit leaves the destination empty (ERANGE). */
EXPORT int wcsncpy_s (uint16_t *destination, uint32_t size, const uint16_t *source, uint32_t count)
{
    size_t n = wlen (source);
    if (destination == NULL || size == 0) return 22;
    if (n > count) n = count;
    if (n >= size) { destination[0] = 0; return 34; }
    memcpy (destination, source, n * 2), destination[n] = 0;
    return 0;
}

/* Parallel copies (098's utilities): the managed half hands a descriptor's vertices in units of resolution (a block:
   the descriptor, their count, closed or not, then x, y, z each) and makes a descriptor like it through the block's
   vertices, freeing the block (a count of 0 makes none). */
enum { MQ_DESCRVERTICES = 12, MQ_DESCRFROMVERTICES = 13 };
typedef struct { int64_t descr; int32_t count, closed; double xyz[][3]; } DscrVertices;
static double dot3 (const double *a, const double *b) { return a[0] * b[0] + a[1] * b[1] + a[2] * b[2]; }
/* A copy of a line, line string, shape or complex shape of lines parallel to it in the plane of normal, at distance
   on the side of point (through point when distance is 0): each side moved square to itself, each vertex to where
   its moved sides meet. */
EXPORT int mdlElmdscr_copyParallel (intptr_t *copy, intptr_t descr, const double *point, double distance, const double *normal)
{
    DscrVertices *v = (DscrVertices *) modelQuery (MQ_DESCRVERTICES, descr);
    if (v == NULL) return ERROR;
    int n = v->count, sides, nearest = 0;
    double (*p)[3] = v->xyz, (*side)[3], best = INFINITY, offset = 0;
    if (v->closed && n > 1 && p[0][0] == p[n - 1][0] && p[0][1] == p[n - 1][1] && p[0][2] == p[n - 1][2]) n--;
    sides = v->closed ? n : n - 1;
    side = malloc ((sides > 0 ? sides : 1) * sizeof *side);
    for (int i = 0; i < sides; i++)
    {
        const double *a = p[i], *b = p[(i + 1) % n];
        double d[3] = { b[0] - a[0], b[1] - a[1], b[2] - a[2] }, w[3] = { point[0] - a[0], point[1] - a[1], point[2] - a[2] };
        double s[3] = { normal[1] * d[2] - normal[2] * d[1], normal[2] * d[0] - normal[0] * d[2], normal[0] * d[1] - normal[1] * d[0] };
        double length = sqrt (dot3 (s, s)), t = dot3 (d, d) > 0 ? fmax (0, fmin (1, dot3 (w, d) / dot3 (d, d))) : 0;
        if (length == 0) { sides = 0; break; }
        for (int k = 0; k < 3; k++) side[i][k] = s[k] / length, w[k] -= t * d[k];
        if (dot3 (w, w) < best) best = dot3 (w, w), nearest = i;
    }
    if (sides > 0)
    {
        double w[3] = { point[0] - p[nearest][0], point[1] - p[nearest][1], point[2] - p[nearest][2] }, through = dot3 (w, side[nearest]);
        offset = distance == 0 ? through : through < 0 ? -fabs (distance) : fabs (distance);
        for (int j = 0; j < n; j++)
        {
            const double *a = side[v->closed ? (j + sides - 1) % sides : j > 0 ? j - 1 : 0], *b = side[v->closed || j < sides ? j % sides : sides - 1];
            double k = 1 + dot3 (a, b);
            for (int c = 0; c < 3; c++) p[j][c] += offset * (k < 1e-9 ? b[c] : (a[c] + b[c]) / k);
        }
        if (n < v->count) memcpy (p[n], p[0], sizeof p[0]);
    }
    else v->count = 0;
    free (side);
    *copy = modelQuery (MQ_DESCRFROMVERTICES, (intptr_t) v);
    return *copy != 0 ? SUCCESS : ERROR;
}
/* The intersection, nearest near1, of the lines through the sides of two descriptors' elements (lines, line strings,
   shapes) extended; ERROR when every pair of sides is parallel. The other points and the iterations are not needed
   for straight sides. */
EXPORT int mdlIntersect_closestBetweenExtendedElms (double *intersection, intptr_t descr1, intptr_t descr2, int maxIterations, double tolerance,
                                                     const double *near1, const double *near2, const double *near3)
{
    DscrVertices *v[2] = { (DscrVertices *) modelQuery (MQ_DESCRVERTICES, descr1), (DscrVertices *) modelQuery (MQ_DESCRVERTICES, descr2) };
    double best = INFINITY;
    for (int i = 0; v[0] != NULL && v[1] != NULL && i + 1 < v[0]->count; i++)
        for (int j = 0; j + 1 < v[1]->count; j++)
        {
            const double *p = v[0]->xyz[i], *q = v[1]->xyz[j];
            double d[3] = { v[0]->xyz[i + 1][0] - p[0], v[0]->xyz[i + 1][1] - p[1], v[0]->xyz[i + 1][2] - p[2] };
            double e[2] = { v[1]->xyz[j + 1][0] - q[0], v[1]->xyz[j + 1][1] - q[1] }, cross = d[0] * e[1] - d[1] * e[0];
            if (fabs (cross) <= 1e-12 * (fabs (d[0]) + fabs (d[1])) * (fabs (e[0]) + fabs (e[1]))) continue;
            double t = ((q[0] - p[0]) * e[1] - (q[1] - p[1]) * e[0]) / cross, x[3] = { p[0] + t * d[0], p[1] + t * d[1], p[2] + t * d[2] };
            double w[3] = { x[0] - near1[0], x[1] - near1[1], x[2] - near1[2] };
            if (dot3 (w, w) < best) best = dot3 (w, w), memcpy (intersection, x, sizeof x);
        }
    for (int k = 0; k < 2; k++)
        if (v[k] != NULL) v[k]->count = 0, modelQuery (MQ_DESCRFROMVERTICES, (intptr_t) v[k]);
    return best < INFINITY ? SUCCESS : ERROR;
}
