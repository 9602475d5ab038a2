namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// The lock state a lock property holds (its integer value): unlocked, locked by the user, linked to another
    /// value, or fixed (read-only, no lock shown).
    /// </summary>
    public enum LockedStatus
    {
        Unlocked = 0,
        Locked = 1,
        Linked = 2,
        Fixed = 3,
    }
}
