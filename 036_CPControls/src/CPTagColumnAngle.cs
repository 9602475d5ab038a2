using SysaNix;

namespace CPControls
{
    /// <summary>
    /// Column tag of a grid column holding angles: the unit and precision the column shows them in.
    /// </summary>
    public class CPTagColumnAngle
    {
        public AngularUnit AngularUnit { get; set; }
        public int Precision { get; set; }

        public CPTagColumnAngle(AngularUnit angularUnit, int precision)
        {
            AngularUnit = angularUnit;
            Precision = precision;
        }
    }
}
