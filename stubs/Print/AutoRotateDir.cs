// Stand-in for the print API: the enum AutoRotateDir (the direction a form turns a print to fit).
namespace Bentley.MicroStation.Print
{
    public enum AutoRotateDir
    {
        NoAutoRotate = 0,
        AutoRotateDirX = 1,
        AutoRotateDirY = 2,
    }
}
