// Stand-in for the host program's WinForms controls: what owns a colour picker; told when the pick is finished.
namespace Bentley.MicroStation.WinForms.Controls
{
    public interface IColorControlUser
    {
        bool Finished (bool update);
    }
}
