// The module's own native layouts that its glue (Module1) points at: opaque blocks managed code only passes back to
// the native side, each sized for the fields the glue reads.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EditingContextPtr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NamedViewPtr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NamedViewPropMaskPtr { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NamedViewPropMask { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NamedViewCollection { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct INamedViewTraverseHandler { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct viewflags { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct StringRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PresentationPanelRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CommonPanelRoot { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct DgnIndexItem { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct DgnIndexIterator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HUDMarkerTreeNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HUDMarkerTreeRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct MstnHUDManager { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDisplayStyleEventHandler { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct DisplayStyleList { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct ScopedString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct listRow { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct listCell { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ReferenceSynchOption { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct namedVwUserPrefs
{
    public int m_applyWindowSettingsOption;
    public int m_windowSettingsOption;
    public bool m_applyCameraPositionSettings;
    public bool m_applyReferenceModelToggle;
    public bool m_applyBackgroundAttributes;
    public bool m_applyLevelDisplaySetting;
    public bool m_applyClipVolumeSettings;
    public bool m_applyReferenceSettings;
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ViewGeomInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ClipVolumePass { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DisplayStyleApplyValiditiy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct VADPresentationPanelChangeMask { }
// Global, not in Bentley.Ustn: there the name would hide the part's own DynamicViewSettings namespace.
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct DynamicViewSettings { }
// A view's settings as the glue reads them: its dynamic view settings, then the number of its viewport.
[StructLayout(LayoutKind.Sequential)] internal struct ViewInfo { public DynamicViewSettings DynamicViewSettings; public int ViewPort; }
internal enum BentleyStatus { Success = 0, Error = 32768 }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct VADSettingsData { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal unsafe struct _EXCEPTION_POINTERS { public void* ExceptionRecord; public void* ContextRecord; }

namespace Bentley.Ustn
{
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct DisplayStyle { }
}

namespace Bentley.Ustn.Element
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ViewHandler { }
}

namespace Bentley.ViewAttributesDialog.Core
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DisplayStyleEventHandlerProxy { }
    [StructLayout(LayoutKind.Sequential, Size = 68)] internal struct ApplyToViewTool { }
}

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DisplayStyleEventHandlerProxy { }
}

namespace Bentley.ViewAttributesDialog.SavedViewsPanels
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NamedViewTraverser { }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct WideString { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct WStringList { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct WStringListIteratorBase { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct WStringListIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct DisplayStyleVector { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DisplayStyleIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ModelRefList { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ModelRefListIteratorBase { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ModelRefListIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct NamedViewList { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NamedViewListIteratorBase { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NamedViewListIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ReferenceSynchOptionVector { }
}

namespace CrtImplementationDetails
{
    internal static class Progress
    {
        internal enum State { NotStarted, Started, Completed }
    }
}
