/*
 * Lists the kinds of blip markers: none, origin, start, end and middle points, centre, photo mark,
 * eight limit-box vertices (V0 to V7) and six per-axis limit-box minimum and maximum entries.
 */
namespace CPEngineControl
{
    public enum CPBlipType
    {
        None,
        Origin,
        StartPoint,
        EndPoint,
        MiddlePoint,
        Center,
        PhotoMark,
        LimitBoxV0,
        LimitBoxV1,
        LimitBoxV2,
        LimitBoxV3,
        LimitBoxV4,
        LimitBoxV5,
        LimitBoxV6,
        LimitBoxV7,
        LimitBoxMxMin,
        LimitBoxMxMax,
        LimitBoxMyMin,
        LimitBoxMyMax,
        LimitBoxMzMin,
        LimitBoxMzMax,
    }
}
