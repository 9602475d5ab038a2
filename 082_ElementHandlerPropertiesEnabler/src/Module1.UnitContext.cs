internal partial class Module1
{
    /// <summary>The unit context of the element: its model (DgnModelRef*).</summary>
    internal static unsafe System.IntPtr GetElementModelRef(Bentley.Ustn.Element.ElemHandle* eh)
    {
        return eh->ModelRef;
    }
}
