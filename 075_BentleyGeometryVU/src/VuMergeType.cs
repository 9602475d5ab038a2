/*
 * Declares an internal enum with two merge kinds, Parity and Full.
 */
namespace Bentley.Geometry.VU
{
internal enum VuMergeType
{
Parity,
Full
}
}
