/*
 * Which agenda entries an operation modifies, passed to NotifyListeners and IObjectAgendaEvents
 * handlers.
 */
namespace Bentley.Civil.CadSystem
    {
    public enum AgendaModify
        {
        Orig            = 0,
        Copy            = 1,
        ClipOrig        = 2,
        ClipCopy        = 3,
        }
    }
