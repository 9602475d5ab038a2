namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The models a task or tool is shown in (the Dimension value of its instance).
    /// </summary>
    public enum DimensionUse
        {
        None = 0,
        DimensionIndependent = 0,
        TwoD = 1,
        Use2dOnly = 1,
        ThreeD = 2,
        Use3dOnly = 2,
        }
    }
