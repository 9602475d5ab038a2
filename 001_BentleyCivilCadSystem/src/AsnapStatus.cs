/*
 * Result code returned by IAccuSnapEvents.OnHover and OnSnap; zero is Ok.
 */
namespace Bentley.Civil.CadSystem
    {
    public enum AsnapStatus : int
        {
        Ok          = 0,
        DontShow    = 1
        }
    }
