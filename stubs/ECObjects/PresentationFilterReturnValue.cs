// Stand-in for the EC object framework: what a presentation filter answers for one property.
namespace Bentley.ECObjects.UI
{
    public enum PresentationFilterReturnValue
    {
        Unknown = 0,
        UnDefined = 0,
        /// <summary>Shown as other filters say.</summary>
        Show = 0,
        Hide = 1,
        Disable = 2,
        ReadOnly = 2,
        ShowReadOnly = 2,
        ShowPropertyReadOnly = 2,
        ShowNoDisplay = 1,
        /// <summary>Shown and editable, whatever other filters say.</summary>
        ShowEditable = 3,
        ReadWrite = 3,
    }
}
