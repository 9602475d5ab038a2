/*
 * Holds what a traverse dialog works with in small holder classes. The settings holders build
 * fresh objects or defaults in their constructors, so callers can read them without creating them
 * first. The grid row classes start with empty or null values instead. They hide their internal
 * links with Browsable(false) from property grids that honor System.ComponentModel attributes.
 */
using TortaTix;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
	internal class ReferenceData
	{
	    public CPStationInfoCollection SequencePoints { get; set; }
	    public CPTraverseStartFinish StartFinish { get; set; }
	    public ReferenceData()
		{
			SequencePoints = new CPStationInfoCollection();
			StartFinish = new CPTraverseStartFinish("no name", "no description");
		}
	}
    internal class TolerancesData
    {
        public CPClosureTolerance Tolerances { get; set; }
        public CoordinateSystem CoordinateSystem { get; set; }
        public bool UseAbnt { get; set; }
        public TolerancesData()
        {
            Tolerances = new CPClosureTolerance();
            CoordinateSystem = CoordinateSystem.Topographical;
            UseAbnt = false;
        }
    }

    internal class AbntData
    {
        public CPParametersABNT Abnt { get; set; }
        public AbntData()
        {
            Abnt = new CPParametersABNT("no name", "no description");
        }
    }

    internal class GeoReferenceFrameData
    {
        public CPGeoReferenceFrame Georreferencing { get; set; }
        public GeoReferenceFrameData()
        {
            Georreferencing = new CPGeoReferenceFrame();
        }
    }

    internal class LSMData
    {
        /// <summary>
        /// Not assigned in the constructor, so this keeps its type's default value until a caller
        /// sets it.
        /// </summary>
        public MethodOfAdjustment AdjustmentMethod { get; set; }
        public CPParametersLSM ParameterLSM { get; set; }

        public LSMData()
        {
            ParameterLSM = new CPParametersLSM("no name", "no description");
        }
    }

    internal class TagGridTraverse
    {
        public string PointName { get; set; }
        public string Pointdescription { get; set; }
        /// <summary>
        /// Nullable so an unset coordinate stays null and is not mistaken for 0.
        /// </summary>
        public double? Y { get; set; }
        public double? X { get; set; }
        public double? Z { get; set; }
        public string PlanAzimuth { get; set; }
        public double? PlanDistance { get; set; }
        /// <summary>
        /// Hidden from grids that honor Browsable; stays null until a traverse point is attached.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public CPSurveyTraversePoint TraversePoint { get; set; }

        public TagGridTraverse()
        {
            PointName = "";
            Pointdescription = "";
            Y=null;
            X=null;
            Z=null;
            PlanAzimuth = "";
            PlanDistance = null;
            TraversePoint = null;
    }
    }

	internal class TagGridTraverseSequence
	{
		public string StationName { get; set; }
		#region PropertiesNotBrowsable

		/// <summary>
		/// The two sight names are hidden, so a grid shows only StationName for this row.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string BackSightName { get; set; }
		[System.ComponentModel.Browsable(false)]
		public string ForeSightName { get; set; }
		#endregion
		/// <summary>
		/// Leaves all three strings null, unlike TagGridTraverse, which sets its strings to "".
		/// </summary>
		public TagGridTraverseSequence()
		{
		}
	}
}
