// Stand-in for the UI control library (design-explorer framework's tree): what adds a named image to a list.
namespace Bentley.UI.Controls.WinForms
{
    public interface IImageHandler
    {
        /// <summary>The index of the added image; -1 when none is found.</summary>
        int AddNamedImage (NamedImageList imageListIO, string nameIn);
    }
}
