// Stand-in for the host program's COM-style object model: the axis a rotation turns about (Application.Matrix3dFromAxisAndRotationAngle: 0 x, 1 y, 2 z).
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdRotationAxis
    {
        msdRotationAxisX = 0,
        msdRotationAxisY = 1,
        msdRotationAxisZ = 2,
        msdAxisX = 0,
        msdAxisY = 1,
        msdAxisZ = 2,
    }
}
