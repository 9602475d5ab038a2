/// <summary>
/// The C++/CLI glue of the native value: its copy and its destruction. The value is four plain bytes that own
/// nothing.
/// </summary>
internal static unsafe class Module1
{
    internal static void CopyNativeValue(Bentley.NativeValue* target, Bentley.NativeValue* source)
    {
        *(int*)target = *(int*)source;
    }

    internal static void DestroyNativeValue(Bentley.NativeValue* target)
    {
    }
}
