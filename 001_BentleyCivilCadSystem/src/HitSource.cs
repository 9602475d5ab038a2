/*
 * Origin of a hit, read from IHitPath.HitSource; None is zero, the default.
 */
namespace Bentley.Civil.CadSystem
    {
    public enum HitSource
        {
        None            = 0,
        FromUser        = 1,
        MotionLocate    = 2,
        AccuSnap        = 3,
        TentativeSnap   = 4,
        DataPoint       = 5,
        Application     = 6,
        EditAction      = 7,
        EditActionSS    = 8,
        }
    }
