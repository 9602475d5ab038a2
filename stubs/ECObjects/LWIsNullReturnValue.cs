// Stand-in for the EC object framework: the answer of an IsNullDelegate.
namespace Bentley.ECObjects.Lightweight
{
    public enum LWIsNullReturnValue
    {
        No = 0,
        Yes = 1,
        NotNull = 2,
        IsNullCanSet = 3,
        False = 0,
        True = 1,
        DACP_PropertyIsNotNull = 2,
        /// <summary>No value applies: the same as True (null).</summary>
        Undefined = 1,
    }
}
