/*
 * Holds one unit choice per measured quantity, fourteen in all, for
 * CPLxConfigurator.ConfigMetricOrImperial to turn into unit attributes. Each property is an enum
 * from the LandXML namespace, and the writer maps each one through its own 1-based keyword table.
 * A value outside its table therefore ends up as an omitted attribute rather than an error. Angles
 * appear twice: AngularUnit and DirectionUnit share the CPLxAngularType enum, while latitude and
 * longitude angles use a separate enum.
 */
using TortaTix.Roads.Exchange.LandXML;

namespace TortaTix.Roads.Exchange.DocBuilder.LX
{
    /// <summary>
    /// 
    /// </summary>
    public class CPLxUnitsConfig
    {
        #region PROPERTIES

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetArea AreaUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetLinear LinearUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetVolume VolumeUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetTemperature TemperatureUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetPressure PressureUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetDiameter DiameterUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetWidth WidthUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetHeight HeightUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetVelocity VelocityUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxMetFlow FlowUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxAngularType AngularUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxAngularType DirectionUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxLatLongAngularType LatLongAngularUnit { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CPLxElevationType ElevationUnit { get; set; }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="areaUnit"></param>
        /// <param name="linearUnit"></param>
        /// <param name="volumeUnit"></param>
        /// <param name="temperatureUnit"></param>
        /// <param name="pressureUnit"></param>
        /// <param name="diameterUnit"></param>
        /// <param name="widthUnit"></param>
        /// <param name="heightUnit"></param>
        /// <param name="velocityUnit"></param>
        /// <param name="flowUnit"></param>
        /// <param name="angularUnit"></param>
        /// <param name="directionUnit"></param>
        /// <param name="latLongAngularUnit"></param>
        /// <param name="elevationUnit"></param>
        public CPLxUnitsConfig(
            CPLxMetArea areaUnit, CPLxMetLinear linearUnit, CPLxMetVolume volumeUnit,
            CPLxMetTemperature temperatureUnit, CPLxMetPressure pressureUnit,
            CPLxMetDiameter diameterUnit = CPLxMetDiameter.Undefined,
            CPLxMetWidth widthUnit = CPLxMetWidth.Undefined, CPLxMetHeight heightUnit = CPLxMetHeight.Undefined,
            CPLxMetVelocity velocityUnit = CPLxMetVelocity.Undefined, CPLxMetFlow flowUnit = CPLxMetFlow.Undefined,
            CPLxAngularType angularUnit = CPLxAngularType.Undefined, CPLxAngularType directionUnit = CPLxAngularType.Undefined,
            CPLxLatLongAngularType latLongAngularUnit = CPLxLatLongAngularType.Undefined,
            CPLxElevationType elevationUnit = CPLxElevationType.Undefined)
        {
            // The area, linear, volume, temperature and pressure units must be given. The other
            // nine default to their Undefined member, so a caller can name only the quantities it
            // uses.
            AreaUnit = areaUnit;
            LinearUnit = linearUnit;
            VolumeUnit = volumeUnit;
            TemperatureUnit = temperatureUnit;
            PressureUnit = pressureUnit;
            DiameterUnit = diameterUnit;
            WidthUnit = widthUnit;
            HeightUnit = heightUnit;
            VelocityUnit = velocityUnit;
            FlowUnit = flowUnit;
            AngularUnit = angularUnit;
            // DirectionUnit is set independently of AngularUnit even though both use
            // CPLxAngularType, so the two may hold different units.
            DirectionUnit = directionUnit;
            LatLongAngularUnit = latLongAngularUnit;
            ElevationUnit = elevationUnit;
        }

        #endregion
    }
}
