// Native records the add-in's C++ glue points at: layouts of the native side, opaque to managed code.
namespace c
{

    using System.Runtime.InteropServices;

    internal static class Progress
    {
        internal enum State { NotStarted, Started, Completed }
    }

    /// <summary>gcroot of a string: its handle at the start.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StringRoot
    {
    }

    /// <summary>gcroot of a form: its handle at the start.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct FormRoot
    {
    }

    /// <summary>gcroot of a link list: its handle at the start.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ListRoot
    {
    }

    /// <summary>The COM data object a drop hands over.</summary>
    internal struct IDataObject
    {
    }

    internal struct _EXCEPTION_POINTERS
    {
    }

    internal struct _s__ThrowInfo
    {
    }
}

namespace c.std
{
    using System.Runtime.InteropServices;

    /// <summary>std::string.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct StdString
    {
    }

    /// <summary>std::wstring.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct StdWString
    {
    }

    /// <summary>The element agenda's entry vector.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ElemAgendaEntryVector
    {
    }

    /// <summary>A list of model references.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ModelRefList
    {
    }

    /// <summary>An iterator of a list of model references.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ModelRefListIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct am
    {
    }

    /// <summary>std::exception.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct exception
    {
    }
}

namespace Bentley
{
    using System.Runtime.InteropServices;

    /// <summary>The list of a file's models.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ModelList
    {
    }

    /// <summary>The list of a file's saved views.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NamedViewList
    {
    }

    /// <summary>Holder of an element's detailing symbol.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct DetailingSymbolHolder
    {
    }
}

namespace c
{
    /// <summary>The module's language-support record: the default domain's handle at the start.</summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport
    {
    }
}

namespace Bentley.Managed
{
    /// <summary>Holder of a tool's form root.</summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct FormRootHolder
    {
    }

    /// <summary>Holder of a tool's link-list root.</summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct ListRootHolder
    {
    }
}

namespace Bentley.DesignLinksApp
{
    using System.Runtime.InteropServices;

    /// <summary>Native element-set tool of the add-in that modifies the located elements' links.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 148)]
    internal struct ModifyElementsTool
    {
    }

    /// <summary>Native tool that adds links to elements: its form root at 256, its link-list root at 260.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 264)]
    internal struct AddLinkToElemTool
    {
    }

    /// <summary>Native tool that opens an element's link.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 148)]
    internal struct OpenLinkTool
    {
    }

    /// <summary>Native tool that edits an element's link.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 148)]
    internal struct EditLinkTool
    {
    }

    /// <summary>Native tool that copies an element's links.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 148)]
    internal struct CopyLinkTool
    {
    }

    /// <summary>Native tool that deletes an element's links: its edit context at 148.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 152)]
    internal struct DeleteLinkTool
    {
    }

    /// <summary>Native tool that pastes links onto elements: its link-list root at 148, its edit context at 152.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 156)]
    internal struct PasteLinkTool
    {
    }

    /// <summary>Native view drop handler of the add-in (28 bytes, allocated by DesignLinksApp).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct DgnLinksViewDropHandler
    {
    }
}
