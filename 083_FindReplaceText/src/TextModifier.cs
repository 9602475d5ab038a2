using System.Runtime.InteropServices;

/// <summary>The native text modifier: the model it changes text in is held at offset 44.</summary>
[StructLayout (LayoutKind.Explicit, Size = 48)]
public struct TextModifier
{
    [FieldOffset (44)] public int m_modelRef;
}

/// <summary>The find/replace element set tool: the host's element set tool block.</summary>
public struct FindReplaceTextTool
{
    public MstnElementSetTool m_base;
}
