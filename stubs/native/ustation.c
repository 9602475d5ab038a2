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
/* The dgnlib of that name, one more reference to it when already open; NULL when there is no such file. */
EXPORT DgnFileRec *mdlDgnLib_open (const uint16_t *name)
{
    for (DgnFileRec *f = s_dgnFiles; f != NULL && name != NULL; f = f->next)
        if (!f->active && wcaseeq (f->name, name)) { f->refs++; return f; }
    DgnFileRec probe;
    size_t n = wlen (name);
    if (name == NULL || n >= DGNFILE_NAME_MAX) return NULL;
    memcpy (probe.name, name, (n + 1) * 2);
    char path[DGNFILE_NAME_MAX];
    dgnPath (&probe, path);
    if (access (path, R_OK) != 0) return NULL;
    return dgnOpen (name, 0);
}
/* Makes the named file the active design file, in place of the previous one; ERROR when there is no such file. */
EXPORT int mdlSystem_loadDesignFile (const uint16_t *name, int readOnly)
{
    DgnFileRec probe;
    size_t n = wlen (name);
    if (name == NULL || n >= DGNFILE_NAME_MAX) return ERROR;
    memcpy (probe.name, name, (n + 1) * 2);
    char path[DGNFILE_NAME_MAX];
    dgnPath (&probe, path);
    if (access (path, R_OK) != 0) return ERROR;
    if (s_activeDgnFile != NULL) s_activeDgnFile->active = 0;
    s_activeDgnFile = dgnOpen (name, 1);
    return SUCCESS;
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
EXPORT uint32_t elementRef_getFilePos (DgnElement *e)
{
    for (int i = 0; e != NULL && i < e->file->count; i++)
        if (e->file->elements[i] == e) return (uint32_t) i;
    return (uint32_t) -1;
}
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
static char s_currTaskId[] = "HOST";
EXPORT char *mdlSystem_getCurrTaskID (void) { return s_currTaskId; }
typedef struct { int vtable, taskId; } DocumentManagerBlock;
static void *s_documentManager;
EXPORT void *SPDocumentManager_Construct (DocumentManagerBlock *block, const char *taskId)
{
    if (block != NULL) block->vtable = 0, block->taskId = 0;
    return block;
}
EXPORT void MSDocumentManager_SetManager (void *manager) { s_documentManager = manager; }
EXPORT void *MSDocumentManager_GetManager (void) { return s_documentManager; }
EXPORT void *MSDocumentManager_GetActiveDocument (void *manager) { return NULL; }
EXPORT void MSDocumentManager_CloseAll (void) { }
static unsigned char s_modes[64];
EXPORT unsigned char *mdlSystem_getModes (void) { return s_modes; }
EXPORT int mdlSession_isReferenceActiveOnly (void) { return 0; }
EXPORT void mdlOutput_errorNum (int messageNumber) { printf ("Error %d\n", messageNumber); fflush (stdout); }
EXPORT int mdlSystem_getWorkerMode (void) { const char *m = getenv ("HOST_WORKER_MODE"); return m != NULL ? atoi (m) : 0; }
