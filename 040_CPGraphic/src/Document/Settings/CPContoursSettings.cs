using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.PointCloud.Contours;
using CPGraphic.Font;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace CPGraphic.Document.Settings
{
	/// <summary>
	/// Class <c>CPContoursSettings</c> define a set of settings for the point cloud display process
	/// </summary>
	public class CPContoursSettings : SysaNix.CPObject
	{
		/// <summary>
		/// Copies every setting from settings when it is given; otherwise fills in defaults. Both
		/// paths read ParentSettings.DrawingSettings to resolve line patterns, so parentSettings
		/// must be non-null and already hold its drawing settings.
		/// </summary>
		public CPContoursSettings(CPSettings parentSettings, CPContoursSettings settings = null)
            : base(ObjectType.Undefined, 1)
        {
            // Must be set before the line properties below, because they are built from
            // ParentSettings.DrawingSettings, which is read through Parent.
            ParentSettings = parentSettings;
            ///if null, create a default object for handlers
            if (settings != null)
            {
                ShowPoints = settings.ShowPoints;
                ColorOption = settings.ColorOption;
                SingleColor = settings.SingleColor;
                MaxPointColor = settings.MaxPointColor;
                MinPointColor = settings.MinPointColor;
                // Bands, filter, azimuth, fonts and line properties get new instances so that
                // editing the copy never changes the source object; plain values and colors are
                // copied directly.
                PointColorBands = new CPColorBandCollection(settings.PointColorBands);
                TriangularMeshType = settings.TriangularMeshType;
                TriangularMeshAlpha = settings.TriangularMeshAlpha;
                TriangularMeshNeighbors = settings.TriangularMeshNeighbors;
                ShowTriangularMesh = settings.ShowTriangularMesh;
                MaximumSideLength = settings.MaximumSideLength;
                BreakLineColor = settings.BreakLineColor;
                ShowBreakLines = settings.ShowBreakLines;
                VertexFilter = new CPTriangularMeshVertexFilter(settings.VertexFilter);
                RectangularMeshColorOption = settings.RectangularMeshColorOption;
                RectangularMeshColor = settings.RectangularMeshColor;
                RectangularMeshMaxColor = settings.RectangularMeshMaxColor;
                RectangularMeshMinColor = settings.RectangularMeshMinColor;
                RectangularMeshColorBands = new CPColorBandCollection(settings.RectangularMeshColorBands);
                RectangularMeshInterval = settings.RectangularMeshInterval;
                RectangularMeshAzimuth = new CPAzimuth(settings.RectangularMeshAzimuth);
                ShowRectangularMesh = settings.ShowRectangularMesh;
                ShowRectangularMeshElevation = settings.ShowRectangularMeshElevation;
                RectangularMeshElevationFont = new CPTextProperties(settings.RectangularMeshElevationFont);
                ContoursBaseMesh = settings.ContoursBaseMesh;
                ContoursInterval = settings.ContoursInterval;
                ContoursSplineType = settings.ContoursSplineType;
                ContoursSmoothing = settings.ContoursSmoothing;
                ContoursTension = settings.ContoursTension;
                // Line properties are rebuilt against this object's drawing settings so the
                // pattern they use comes from the same collection as the parent.
                ContoursLine = new CPLineProperties(settings.ContoursLine, ParentSettings.DrawingSettings);
                ContoursFont = new CPTextProperties(settings.ContoursFont);
                MasterContoursLine = new CPLineProperties(settings.MasterContoursLine, ParentSettings.DrawingSettings);
                MasterContoursFont = new CPTextProperties(settings.MasterContoursFont);
                ShowContours = settings.ShowContours;
                ShowAllContoursElevation = settings.ShowAllContoursElevation;
                // The early return only skips the default branch, which the else already does.
                return;
            }
            else
            {
                ShowPoints = true;
                ColorOption = PointCloudColorOption.SingleColor;
                SingleColor = Color.White;
                MaxPointColor = Color.Red;
                MinPointColor = Color.Green;
                PointColorBands = new CPColorBandCollection();
                TriangularMeshType = CPCGALTriMethod.CPCGALTRI_2D;
                TriangularMeshAlpha = 20.0;
                TriangularMeshNeighbors = 4;
                ShowTriangularMesh = true;
                MaximumSideLength = 1000.0;
                BreakLineColor = Color.Magenta;
                ShowBreakLines = false;
                VertexFilter = new CPTriangularMeshVertexFilter();
                RectangularMeshColorOption = PointCloudColorOption.SingleColor;
                RectangularMeshColor = Color.LightGray;
                RectangularMeshMaxColor = Color.Red;
                RectangularMeshMinColor = Color.Green;
                RectangularMeshColorBands = new CPColorBandCollection();
                RectangularMeshInterval = 5;
                // Default azimuth of PI / 2 radians, which is a quarter turn (90 degrees).
                RectangularMeshAzimuth = new CPAzimuth(Math.PI / 2.0);
                ShowRectangularMesh = true;
                ShowRectangularMeshElevation = false;
                RectangularMeshElevationFont = new CPTextProperties();
                RectangularMeshElevationFont.Color = Color.LightGray;
                RectangularMeshElevationFont.Alignment = TextAlignment.BottomCenter;
                // Shifts the elevation label slightly off its anchor so that, with bottom-center
                // alignment, it does not sit on the grid line.
                RectangularMeshElevationFont.YDisplacement = 0.7;
                ContoursBaseMesh = ContoursBaseMesh.Source;
                ContoursInterval = 1;
                ContoursSplineType = TortaTix.SplineType.BspLine;
                ContoursSmoothing = 5;
                ContoursTension = 5;
                // Both contour lines start from the same pattern, looked up by a fixed id in the
                // drawing pattern collection, and differ only by color (green for ordinary, red
                // for master contours).
                ContoursLine = new CPLineProperties(ParentSettings.DrawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517")));
                ContoursLine.Color = Color.Green;
                ContoursFont = new CPTextProperties();
                ContoursFont.Color = Color.Green;
                MasterContoursLine = new CPLineProperties(ParentSettings.DrawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517")));
                MasterContoursLine.Color = Color.Red;
                MasterContoursFont = new CPTextProperties();
                MasterContoursFont.Color = Color.Red;
                ShowContours = true;
                ShowAllContoursElevation = false;
            }
        }

        /// <summary>
        /// Parent settings
        /// </summary>
        public CPSettings ParentSettings
        {
            get { return (CPSettings)Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// Indicate if the points should be showed
        /// </summary>
        public bool ShowPoints { get; set; }

        /// <summary>
        /// Parameter to identify a color option
        /// </summary>
        public PointCloudColorOption ColorOption { get; set; }

        /// <summary>
        /// Color structure to describe the single color option parameter
        /// </summary>
        public Color SingleColor { get; set; }

        /// <summary>
        /// A display-only string, such as "Green - Red", for a property grid. Named colors show
        /// their name and other colors use Color.ToString(). The empty setter lets the property
        /// appear editable, but assignments are ignored.
        /// </summary>
        public string ColorRange
        {
            get { return $"{(MinPointColor.IsNamedColor ? MinPointColor.Name : MinPointColor.ToString())} - {(MaxPointColor.IsNamedColor ? MaxPointColor.Name : MaxPointColor.ToString())}"; }
            set { }
        }

        /// <summary>
        /// Max color range
        /// </summary>
        public Color MaxPointColor { get; set; }

        /// <summary>
        /// Min color range
        /// </summary>
        public Color MinPointColor { get; set; }

        /// <summary>
        /// Bands color collection, note this shouldn't be changed arbitrarily, use the method CPColorBandCollection.FillColorBands, with the parameters set as needed
        /// </summary>
        public CPColorBandCollection PointColorBands { get; set; }

        /// <summary>
        /// Type of the triangular method (Fast = 1, Alpha = 2, Neighbor = 3)
        /// </summary>
        public CPCGALTriMethod TriangularMeshType { get; set; }

        /// <summary>
        /// Alpha parameter for the triangular mesh
        /// </summary>
        public double TriangularMeshAlpha { get; set; }

        /// <summary>
        /// Number of neighbors for the triangular mesh
        /// </summary>
        public int TriangularMeshNeighbors { get; set; }

        /// <summary>
        /// Indicate if the triangular mesh should be showed
        /// </summary>
        public bool ShowTriangularMesh { get; set; }

        /// <summary>
        /// Parameter used to address a maximum side lenth for the trianguar mesh
        /// </summary>
        public double MaximumSideLength { get; set; }

        /// <summary>
        /// Break line color for the triangular mesh visualization
        /// </summary>
        public Color BreakLineColor { get; set; }

        /// <summary>
        /// Indicate if the break lines (triangular mesh) should be showed
        /// </summary>
        public bool ShowBreakLines { get; set; }

        /// <summary>
        /// Object that defines the settings for a mesh filter
        /// </summary>
        public CPTriangularMeshVertexFilter VertexFilter { get; set; }

        /// <summary>
        /// Parameter to identify a rectangular mesh color option
        /// </summary>
        public PointCloudColorOption RectangularMeshColorOption { get; set; }

        /// <summary>
        /// Rectangular mesh color structure to describe the single color option parameter
        /// </summary>
        public Color RectangularMeshColor { get; set; }

        /// <summary>
        /// Same display-only range text as ColorRange, built from the rectangular mesh min and max
        /// colors; assignments are ignored.
        /// </summary>
        public string RectangularMeshColorRange
        {
            get { return $"{(RectangularMeshMinColor.IsNamedColor ? RectangularMeshMinColor.Name : RectangularMeshMinColor.ToString())} - {(RectangularMeshMaxColor.IsNamedColor ? RectangularMeshMaxColor.Name : RectangularMeshMaxColor.ToString())}"; }
            set { }
        }

        /// <summary>
        /// Max rectangular mesh color range
        /// </summary>
        public Color RectangularMeshMaxColor { get; set; }

        /// <summary>
        /// Rectangular mesh min color range
        /// </summary>
        public Color RectangularMeshMinColor { get; set; }

        /// <summary>
        /// Rectangular mesh bands color collection, note this shouldn't be changed arbitrarily, use the method CPColorBandCollection.FillColorBands, with the parameters set as needed
        /// </summary>
        public CPColorBandCollection RectangularMeshColorBands { get; set; }

        /// <summary>
        /// Rectangular mesh interval
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double RectangularMeshInterval { get; set; }

        /// <summary>
        /// Azimuth settings for the rectangular mesh
        /// </summary>
        public CPAzimuth RectangularMeshAzimuth { get; set; }

        /// <summary>
        /// Indicate if the rectangular mesh should be showed
        /// </summary>
        public bool ShowRectangularMesh { get; set; }

        /// <summary>
        /// Indicate if the rectangular mesh elevation should be showed
        /// </summary>
        public bool ShowRectangularMeshElevation { get; set; }

        /// <summary>
        /// Text properties for the rectangular mesh elevation
        /// </summary>
        public CPTextProperties RectangularMeshElevationFont { get; set; }

        /// <summary>
        /// Parameter to indicate the base mesh used to draw the contours
        /// </summary>
        public ContoursBaseMesh ContoursBaseMesh { get; set; }

        /// <summary>
        /// Contours interval
        /// </summary>
        public double ContoursInterval { get; set; }

        /// <summary>
        /// Type of the spline used to draw the contours
        /// </summary>
        public SplineType ContoursSplineType { get; set; }

        /// <summary>
        /// Smoothing parameter
        /// </summary>
        public int ContoursSmoothing { get; set; }

        /// <summary>
        /// Tension parameter
        /// </summary>
        public int ContoursTension { get; set; }

        /// <summary>
        /// Indicate if contours should be showed
        /// </summary>
        public bool ShowContours { get; set; }

        /// <summary>
        /// Indicate if the a label with the elevation should be showed for all contours
        /// </summary>
        public bool ShowAllContoursElevation { get; set; }

        /// <summary>
        /// Line properties for the contours
        /// </summary>
        public CPLineProperties ContoursLine { get; set; }

        /// <summary>
        /// Text properties for the contour label
        /// </summary>
        [CPTextPropertiesAttribute(false, false, false)]
        public CPTextProperties ContoursFont { get; set; }

        /// <summary>
        /// Line properties for the master contours
        /// </summary>
        public CPLineProperties MasterContoursLine { get; set; }

        /// <summary>
        /// Text properties for the master contour label
        /// </summary>
        [CPTextPropertiesAttribute(false, false, false)]
        public CPTextProperties MasterContoursFont { get; set; }

        /// <summary>
        /// Get color according to elevation and min and max values
        /// </summary>
        /// <param name="elevation"></param>
        /// <param name="maxElevation"></param>
        /// <param name="minElevation"></param>
        /// <returns></returns>
        public Color GetColorByRange(double elevation, double maxElevation, double minElevation)
        {
            // Interpolates between MinPointColor and MaxPointColor according to where elevation
            // falls between minElevation and maxElevation. The rectangular mesh colors are not
            // used here.
            return CPColorBandCollection.CalculateColor(elevation, maxElevation, minElevation, MaxPointColor, MinPointColor);
        }

        /// <summary>
        /// Fill a default list with colors options
        /// </summary>
        /// <param name="options"></param>
        /// <param name="rectangularMesh"></param>
        public static Dictionary<PointCloudColorOption, string> FillPointCloudColorOptionList(List<string> options, bool rectangularMesh = false)
        {
            // options is read by position: 0 single color, 1 color range, 2 bands, 3 by point. It
            // needs at least 3 entries, or 4 when rectangularMesh is false, otherwise the indexer
            // throws.
            Dictionary<PointCloudColorOption, string> optionsList = new Dictionary<PointCloudColorOption, string>();

            optionsList.Add(PointCloudColorOption.SingleColor, options[0]);
            optionsList.Add(PointCloudColorOption.ColorRange, options[1]);
            optionsList.Add(PointCloudColorOption.Bands, options[2]);

            // Per-point coloring is offered only for point clouds, never for the rectangular mesh.
            if (!rectangularMesh)
                optionsList.Add(PointCloudColorOption.ByPoint, options[3]);

            return optionsList;
        }

        /// <summary>
        /// Serialize in this instance
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The base class reads the header, which sets Version; fields are read only for V1,
            // and any other version leaves the current values unchanged.
            base.SerializeIn(binStream);

            if (Version == Versions.V1)
            {
                // The read order must match SerializeOut field for field. Note that ShowContours
                // comes before ContoursBaseMesh in the stream, even though it is assigned later in
                // the constructor.
                ShowPoints = binStream.ReadBoolean();
                ColorOption = (PointCloudColorOption)binStream.ReadInt32();
                SingleColor = SerializeColorIn(binStream);
                MaxPointColor = SerializeColorIn(binStream);
                MinPointColor = SerializeColorIn(binStream);
                // Nested objects are read into the instances that already exist, so the
                // constructor must have created them before SerializeIn is called.
                PointColorBands.SerializeIn(binStream);
                TriangularMeshType = (CPCGALTriMethod)binStream.ReadInt32();
                TriangularMeshAlpha = binStream.ReadDouble();
                TriangularMeshNeighbors = binStream.ReadInt32();
                ShowTriangularMesh = binStream.ReadBoolean();
                MaximumSideLength = binStream.ReadDouble();
                BreakLineColor = SerializeColorIn(binStream);
                ShowBreakLines = binStream.ReadBoolean();
                VertexFilter.SerializeIn(binStream);
                RectangularMeshColorOption = (PointCloudColorOption)binStream.ReadInt32();
                RectangularMeshColor = SerializeColorIn(binStream);
                RectangularMeshMaxColor = SerializeColorIn(binStream);
                RectangularMeshMinColor = SerializeColorIn(binStream);
                RectangularMeshColorBands.SerializeIn(binStream);
                RectangularMeshInterval = binStream.ReadDouble();
                RectangularMeshAzimuth.SerializeIn(binStream);
                ShowRectangularMesh = binStream.ReadBoolean();
                ShowRectangularMeshElevation = binStream.ReadBoolean();
                RectangularMeshElevationFont.SerializeIn(binStream);
                ShowContours = binStream.ReadBoolean();
                ContoursBaseMesh = (ContoursBaseMesh)binStream.ReadInt32();
                ContoursInterval = binStream.ReadDouble();
                ContoursSplineType = (TortaTix.SplineType)binStream.ReadInt32();
                ContoursSmoothing = binStream.ReadInt32();
                ContoursTension = binStream.ReadInt32();
                // Line properties need the parent pattern collection to resolve the pattern they
                // reference, so ParentSettings.DrawingSettings must be loaded before this settings
                // group.
                ContoursLine.SerializeIn(binStream, ParentSettings.DrawingSettings.PatternCollection);
                ContoursFont.SerializeIn(binStream);
                MasterContoursLine.SerializeIn(binStream, ParentSettings.DrawingSettings.PatternCollection);
                MasterContoursFont.SerializeIn(binStream);
                ShowAllContoursElevation = binStream.ReadBoolean();
            }
        }

        /// <summary>
        /// Serialize out this instance
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Writes whatever Version the object currently holds, and SerializeIn only reads
            // fields when that version is V1.
            base.SerializeOut(binStream);

            binStream.Write(ShowPoints);
            binStream.Write((int)ColorOption);
            SerializeColorOut(binStream, SingleColor);
            SerializeColorOut(binStream, MaxPointColor);
            SerializeColorOut(binStream, MinPointColor);
            PointColorBands.SerializeOut(binStream);
            binStream.Write((int)TriangularMeshType);
            binStream.Write(TriangularMeshAlpha);
            binStream.Write(TriangularMeshNeighbors);
            binStream.Write(ShowTriangularMesh);
            binStream.Write(MaximumSideLength);
            SerializeColorOut(binStream, BreakLineColor);
            binStream.Write(ShowBreakLines);
            VertexFilter.SerializeOut(binStream);
            binStream.Write((int)RectangularMeshColorOption);
            SerializeColorOut(binStream, RectangularMeshColor);
            SerializeColorOut(binStream, RectangularMeshMaxColor);
            SerializeColorOut(binStream, RectangularMeshMinColor);
            RectangularMeshColorBands.SerializeOut(binStream);
            binStream.Write(RectangularMeshInterval);
            RectangularMeshAzimuth.SerializeOut(binStream);
            binStream.Write(ShowRectangularMesh);
            binStream.Write(ShowRectangularMeshElevation);
            RectangularMeshElevationFont.SerializeOut(binStream);
            binStream.Write(ShowContours);
            binStream.Write((int)ContoursBaseMesh);
            binStream.Write(ContoursInterval);
            binStream.Write((int)ContoursSplineType);
            binStream.Write(ContoursSmoothing);
            binStream.Write(ContoursTension);
            ContoursLine.SerializeOut(binStream);
            ContoursFont.SerializeOut(binStream);
            MasterContoursLine.SerializeOut(binStream);
            MasterContoursFont.SerializeOut(binStream);
            binStream.Write(ShowAllContoursElevation);
        }
    }
}
