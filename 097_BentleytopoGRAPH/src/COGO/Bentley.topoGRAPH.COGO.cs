/*
 * Five enumerations of option codes with explicit integer values; all but RegressionType put None
 * at 0, which is what an unset field of those types holds.
 */
namespace Bentley.topoGRAPH.COGO {
    public enum DivisionElement {
        None = 0,
        Chainable = 1,
        Traversable = 2,
        Multiple = 3,
        Ellipse = 4,
    }
    public enum DivisionType {
        None = 0,
        Parts = 1,
        Distance = 2,
    }
    public enum FitType {
        None = 0,
        SpCircSp = 1,
        SpSp = 2,
        Sp = 3,
        SpStart = 4,
        SpEnd = 5,
        CircSpCirc = 6,
        SpCircCircSp = 7,
        SpCircSpCircSp = 8,
        CircCirc = 9,
    }
    public enum LocType {
        None = 0,
        LocateBAH = 1,
        LocateAzimuth = 2,
        LocateDxDy = 3,
        LocatePerpendicular = 4,
        LocateTangency = 5,
    }
    /// <summary>
    /// Linear is 0, so a default RegressionType value is Linear, not an absent choice.
    /// </summary>
    public enum RegressionType {
        Linear = 0,
        Circular = 1,
    }
}
