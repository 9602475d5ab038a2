// The print foundation's own native layouts that its glue (Module1) points at: opaque blocks, each sized to hold
// the byte offsets the glue reads and writes (32-bit layout: pointers are 4 bytes).
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IntCell
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IntValueD
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct DoubleIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CommandIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CustomPropertyIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct FontIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct FormIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct PenMapIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct SymbolAssignIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct TreeNodeIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct TreeNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct DoubleVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct FontVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct FormVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct PenMapVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct SymbolAssignVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IntPairB
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IntPairC
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct IntPairD
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct SizeHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct StringBuffer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct StringStorage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct ScopedString
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueA
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueA2
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueB
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueB2
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueC
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueC2
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueD
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueD2
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueE
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeValueE2
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Nonscalar_ptr_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Range_checked_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Scalar_ptr_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct random_access_iterator_tag
    {
    }

    internal struct TreeNodeContainer
    {
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        internal struct _Node
        {
        }
    
    }
}

namespace Bentley.Ustn.Plot
{
    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct IPlotterForm
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct IPrivatePlotter
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct IPrivatePlotterForm
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct IPlotPreferences
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct PlotFeatureUsage
    {
        internal int m_featureType;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeMessageSink
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NotifyMessageDetails
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ObjectHandle
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct SelectFileHandle
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct PlotPropertyPublishingService
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct PrintNotificationManager
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1024)]
    internal struct PrinterConfiguration
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct PrinterConfigurationCommand
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct PrinterConfigurationCustomProperty
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct PrinterConfigurationFontMap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct PrinterConfigurationForm
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct PrinterConfigurationPenMap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct PrinterConfigurationProgram
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct PrinterConfigurationSymbolAssign
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct MSDgnFile
    {
    }

    public enum tagPltrDriver
    {
        kNone,
        kWindowsStandard,
        kWindowsFile,
        kWindowsFileWithGdiPlotOff,
        kWindowsPostScriptOff,
        kVectorFile,
        kVectorFileWithDefaultSettings,
        kRasterFile,
        kRasterFileWithDefaultSettings,
        kApplicationFileOff,
    }
}

public enum BentleyStatus
{
    SUCCESS = 0,
    BSISUCCESS = 0,
    Success = 0,
    ERROR = 32768,
}
