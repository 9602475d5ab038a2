using SysaNix;

namespace CPControls
{
    /// <summary>
    /// Column tag of a grid column holding azimuths: the unit and precision the column shows them in.
    /// </summary>
    public class CPTagColumnAzimuth
    {
        public AngularUnit AngularUnit { get; set; }
        public int Precision { get; set; }

        public CPTagColumnAzimuth(AngularUnit angularUnit, int precision)
        {
            AngularUnit = angularUnit;
            Precision = precision;
        }
    }
}
