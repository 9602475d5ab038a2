// Stand-in for the print API: the enum OrthoRotation (which way a form turns a print that does not fit).
namespace Bentley.Print
{
    public enum OrthoRotation
    {
        None = 0,
        Orthogonal = 1,
        NonOrthogonal = 2,
    }
}
