using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.PointCloud;
using TortaTix.PointCloud.Contours;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using CPGraphic.Attribute;
using CPGraphic.Document.Settings;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;
using CPEngineControl.Drawable;

namespace CPGraphic.Document
{
    /// <summary>
    /// Documentos gráficos tipo PointsCoud (desenhos).
    /// </summary>
    public class CPGraphDocPointsCloud : CPGraphDoc
    {
        #region Propriedades
        /// <summary> Gets or sets the <see cref="PointCloud.CPPointsCloud"/> associated with these <see cref="CPGraphDocPointsCloud"/>. </summary>
        public CPPointsCloud PointsCloud { get; set; }

        /// <summary> Gets the number of point for this <see cref="CPPointsCloud"/>. </summary>
        new public int Count
        {
            // Hides the base Count; callers holding a CPGraphDoc reference get the base value, not
            // the number of points.
            get { return PointsCloud.Count; }
        }

        /// <summary> Gets or sets a value indicating whether the contour lines on current document are showed; otherwise, <b>false</b>. </summary>
        public bool ShowContourLines
        {
            get
            {
                // The layer is looked up by name each time; with no such layer the getter gives
                // false and the setter does nothing.
                CPLayer layerContourLines = LayerCollection.GetLayer(GraphDocStrings.Contour_Line, Guid);
                return layerContourLines != null && layerContourLines.Visible;
            }
            set
            {
                CPLayer layerContourLines = LayerCollection.GetLayer(GraphDocStrings.Contour_Line, Guid);

                if (layerContourLines != null)
                {
                    layerContourLines.Visible = value;
                }
            }
        }

        /// <summary> Gets or sets a value indicating whether the rectangular mesh on current document are showed; otherwise, <b>false</b>. </summary>
        public bool ShowRectangularMesh
        {
            get
            {
                // Same lookup rule as ShowContourLines: a missing layer reads as hidden and
                // setting it is ignored.
                CPLayer layerRectangularMesh = LayerCollection.GetLayer(GraphDocStrings.Rectangular_Mesh, Guid);
                return layerRectangularMesh != null && layerRectangularMesh.Visible;
            }
            set
            {
                CPLayer layerRectangularMesh = LayerCollection.GetLayer(GraphDocStrings.Rectangular_Mesh, Guid);

                if (layerRectangularMesh != null)
                {
                    layerRectangularMesh.Visible = value;
                }
            }
        }

        /// <summary> 
        /// Sets or gets the translation coordinate of drawing in relation to the true coordinate, used in 
        /// integration with some externals applications that don't support the true coordinates sistems with high values like UTM coordinates with backup. 
        /// </summary>
        /// <remarks>This value should be applied to all points that are going to be exported, and subtracted to all points that are going to be imported.</remarks>
        public CPPoint3D LinkTranslation { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Create a new instance of the <see cref="CPGraphDocPointsCloud"/> class.
        /// </summary>
        public CPGraphDocPointsCloud(CPProjectDoc projectDoc, string name = null, string description = null, CPSettings opt = null, string author = null, long ticks = 0)
            : base(projectDoc, name, description, opt, GraphDocType.PointsCloud, author, ticks)
        {
            PointsCloud = new CPPointsCloud();
            LinkTranslation = null;
        }

        #endregion

        /// <summary> Draws the KD-Tree nodes. </summary>
        public void DrawKDTree()
        {
            if (PointsCloud.KDTree == null || PointsCloud.KDTree.Count == 0)
            {
                return;
            }

            // Each call creates a new layer, so calling twice leaves two layers with the tree.
            CPLayer tempLayer = CreateNewLayer("Árvore", "", Guid, Color.Red, 0);
            List<double> loLines = PointsCloud.KDTree.GetLinhas();

            // GetLinhas returns four values per segment (x1, y1, x2, y2), so the loop steps by 4;
            // a list whose length is not a multiple of 4 would index past the end.
            for (int i = 0; i < loLines.Count; i += 4)
            {
                // KD-tree coordinates are relative, so PtTranslation is added to place segments in
                // drawing coordinates.
                CPGraphPolyline lineTree = new CPGraphPolyline(tempLayer, StyleCollection.GetCurrentStyle(StyleType.Line), loLines[i] + PtTranslation.X, loLines[i + 1] + PtTranslation.Y, loLines[i + 2] + PtTranslation.X, loLines[i + 3] + PtTranslation.Y, false);
                CPAttributeLine attr = lineTree.GetLineAttribute(0);
                attr.Color = Color.Yellow;
                attr[Attribute.AttributeLineFlagType.Color] = true;
                lineTree.SetAttribute(attr, 0);
                tempLayer.AddGraphObject(lineTree);

                // ponto inicial da linha
                CPGraphLabel labelTree = new CPGraphLabel(tempLayer, StyleCollection.GetCurrentStyle(StyleType.Label), new CPPoint3D(loLines[i] + PtTranslation.X, loLines[i + 1] + PtTranslation.Y), "X", false);
                tempLayer.AddGraphObject(labelTree);
            }

            tempLayer.Visible = true;
        }

        #region Save To Text Files

        public virtual CPStatus SavePointsToTextFileXYZ(string _filePath, string _linePrefix, bool _exportColors = false, string _separator = ";", string _dec = ".")
        {
            StreamWriter _fileStream = null;
            try
            {
                _fileStream = new StreamWriter(_filePath);
            }
            catch (Exception)
            {
                return CPStatus.Generic;
            }

            // The stream is closed only on this path; an exception while writing leaves it open.
            SavePointsToStreamXYZ(ref _fileStream, _linePrefix, _exportColors, _separator, _dec);

            _fileStream.Close();

            return CPStatus.OK;
        }

        public virtual CPStatus SavePointsToTextFileXYZ(string _filePath, string _linePrefix)
        {
            return SavePointsToTextFileXYZ(_filePath, _linePrefix, false);
        }

        public CPStatus SavePointsToStreamXYZ(ref StreamWriter _fileStream, string _linePrefix, bool _exportColors = false, string _separator = ";", string _dec = ".")
        {
            NumberFormatInfo _numberFormat = null;
            System.Globalization.CultureInfo currentCulture = System.Globalization.CultureInfo.CurrentUICulture;
            // The culture's NumberFormat is cloned because it may be read-only and must not be
            // changed globally; only the decimal separator is replaced.
            _numberFormat = (System.Globalization.NumberFormatInfo)currentCulture.NumberFormat.Clone();

            _numberFormat.NumberDecimalSeparator = _dec.ToString();
            string sLine = string.Empty;

            for (int i = 0; i < PointsCloud.Count; i++)
            {
                if (_linePrefix.Length > 0)
                    _fileStream.Write(_linePrefix);

                //Ponto cartesiano
                CPPoint3D pPointCloud = PointsCloud[i];
                // Fixed 6 decimals; e.g. X = 1234.5 with _dec "," gives "1234,500000".
                sLine = pPointCloud.X.ToString("F6", _numberFormat) + _separator +
                    pPointCloud.Y.ToString("F6", _numberFormat) + _separator +
                    pPointCloud.Z.ToString("F6", _numberFormat);

                // Colors are written only for indices that have one, so if fewer colors than
                // points exist, later lines have three fields instead of four.
                if ((_exportColors && PointsCloud.HasColors()) && i < PointsCloud.GetColorsSize())
                {
                    // The color goes out as a signed ARGB integer, e.g. opaque red is -65536.
                    sLine += _separator + PointsCloud.GetColorAt(i).ToArgb();
                }

                _fileStream.WriteLine(sLine);
            }

            return CPStatus.OK;
        }

        public CPStatus SavePointsCloudToObjStream(ref StreamWriter _fileStream)
        {
            // OBJ vertex lines are "v x y z", space-separated with '.' as the decimal mark.
            SavePointsToStreamXYZ(ref _fileStream, "v ", false, " ");
            _fileStream.WriteLine("#" + PointsCloud.Count + " points");
            _fileStream.WriteLine();

            if (PointsCloud.TriangularMesh.TriangleCount > 0)
            {
                _fileStream.WriteLine("g Plane01");
                _fileStream.WriteLine("s 1");

                for (int i = 0; i < PointsCloud.TriangularMesh.TriangleCount; i++)
                {
                    // Triangles is a flat array of three vertex indices per triangle.
                    uint _vertex1 = PointsCloud.TriangularMesh.Triangles[3 * i];
                    uint _vertex2 = PointsCloud.TriangularMesh.Triangles[3 * i + 1];
                    uint _vertex3 = PointsCloud.TriangularMesh.Triangles[3 * i + 2];

                    // OBJ face indices are 1-based, so the 0-based triangle indices are shifted by
                    // one; e.g. vertices 0,1,2 become "f 1 2 3".
                    _fileStream.WriteLine("f " + (_vertex1 + 1) + " " + (_vertex2 + 1) + " " + (_vertex3 + 1));
                }

                _fileStream.WriteLine("#" + PointsCloud.TriangularMesh.TriangleCount + " faces");
            }

            return CPStatus.OK;
        }

        public CPStatus SavePointsCloudToObjFile(string _filePath)
        {
            StreamWriter _fileStream = null;
            try
            {
                _fileStream = new StreamWriter(_filePath);
            }
            catch (Exception)
            {
                return CPStatus.Generic;
            }

            SavePointsCloudToObjStream(ref _fileStream);
            _fileStream.Close();

            return CPStatus.OK;
        }

        public CPStatus SaveTriangulationCellsToStream(ref StreamWriter _fileStream)
        {
            return CPStatus.OK;
        }

        #endregion

        /// <summary> Triangulates the <see cref="CPPointsCloud"/> using <paramref name="filter"/>. </summary>
        /// <returns><see cref="CPStatus"/></returns>
        public CPStatus Triangulate(CPTriangularMeshVertexFilter filter)
        {
            CPStatus status = CPStatus.OK;
            CPContoursSettings settings = Settings.ContourSettings;

            // Changed is set only on success, so a failed triangulation does not mark the document
            // as modified.
            if ((status = PointsCloud.CreateTriangularMesh(settings.TriangularMeshType,
                  settings.MaximumSideLength, filter, settings.TriangularMeshAlpha, settings.TriangularMeshNeighbors)) == CPStatus.OK)
            {
                Changed = true;
            }

            return status;
        }

        /// <summary> Creates the contour lines objects on this drawing. </summary>
        public void CreateContourLinesObjects()
        {
            // find or create the contour lines layer on this drawing
            // necessário procurar a camada pois a mesma pode já ter sido criada anteriormente
            CPLayer layerContours = GetLayerNew(Guid, GraphDocStrings.Contour_Line, "", Color.Green, 0);
            if (layerContours != null)
            {
                // The layer may be reused from an earlier call, so old contour objects are cleared
                // before new ones are added to avoid duplicates.
                layerContours.ObjectCollection.Clear();
                if (PointsCloud.ContourLines != null && PointsCloud.ContourLines.Count > 0)
                {
                    // The layer's Tag links back to the cloud the contours came from.
                    layerContours.Tag = PointsCloud;

                    CPStyleLine masterLineStyle = GetLineStyle(GraphDocStrings.MasterContours, Settings.ContourSettings.MasterContoursLine);
                    CPStyleLabel masterLabelStyle = GetLabelStyle(GraphDocStrings.MasterContours, Settings.ContourSettings.MasterContoursFont);
                    CPStyleLine lineStyle = GetLineStyle(GraphDocStrings.OrdinaryContours, Settings.ContourSettings.ContoursLine);
                    CPStyleLabel labelStyle = GetLabelStyle(GraphDocStrings.OrdinaryContours, Settings.ContourSettings.ContoursFont);

                    // creates the contour line object for each contour line
                    CPContourLineCollection contourLines = PointsCloud.ContourLines;
                    for (int i = 0; i < contourLines.Count; i++)
                    {
                        CPContourLine contourLine = contourLines.GetContourLineAt(i);
                        if (contourLine != null)
                        {
                            // Spline type and smoothing from the current settings are written into
                            // the shared contour data itself, not only into the graphic object.
                            contourLine.SplineType = this.Settings.ContourSettings.ContoursSplineType;
                            contourLine.Smoothing = this.Settings.ContourSettings.ContoursSmoothing;
                            // creates the contour line object
                            CPGraphContourLine contourLineObj = new CPGraphContourLine(layerContours, contourLine.IsMainLine ? masterLineStyle : lineStyle, contourLine, false);
                            contourLineObj.LabelStyle = contourLine.IsMainLine ? masterLabelStyle : labelStyle;
                            contourLineObj.Parent = this;
                            // FollowLayer is false so each contour keeps its master or ordinary
                            // style instead of the layer's.
                            contourLineObj.FollowLayer = false;
                            layerContours.AddGraphObject(contourLineObj);
                        }
                    }

                    // Returning here keeps the layer; falling through deletes it when there are no
                    // contour lines, so no empty layer is left behind.
                    return;
                }

                LayerCollection.DeleteLayer(layerContours);
            }
        }

        /// <summary> Deletes the contour lines objects on this drawing. </summary>
        public void DeleteContourLinesObjects()
        {
            // Rebuilds the layer from the current PointsCloud.ContourLines; it removes the objects
            // only when that collection is null or empty.
            CreateContourLinesObjects();
        }

        /// <summary> Gets the <see cref="CPContourLine"/> object that has the <paramref name="index"/>. </summary>
        /// <returns>Return a <see cref="CPContourLine"/> object with the specified <paramref name="index"/>, if any; otherwise, <b>null</b>.</returns>
        public CPContourLine GetContourLineAt(int index)
        {
            // Returns null only when the collection is empty; an out-of-range index is left to
            // GetContourLineAt.
            if (PointsCloud.ContourLines.Count == 0)
            {
                return null;
            }

            return PointsCloud.ContourLines.GetContourLineAt(index);
        }

        /// <summary> Gets the <see cref="CPContourLine"/> object that has the specified <paramref name="guid"/>. </summary>
        /// <returns>Return a <see cref="CPContourLine"/> object with the specified <paramref name="guid"/>, if any; otherwise, <b>null</b>.</returns>
        public CPContourLine GetContourLine(Guid guid)
        {
            if (PointsCloud.ContourLines.Count == 0)
            {
                return null;
            }

            return PointsCloud.ContourLines.GetContourLine(guid);
        }

        /// <summary> Asks the user if he wants to add new points. </summary>
        /// <returns></returns>
        private bool AskAddNewPoints()
        {
            // With an empty cloud no question is shown and the import always proceeds; new points
            // are appended, never replacing existing ones.
            if( PointsCloud.Count > 0 )
            {
                if (CPUserMessage.ShowQuestion(GraphDocStrings.AddPoints) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary> Imports coordinates from a .coo file <paramref name="coordinateDoc"/>. </summary>
        /// <returns><b>True</b> if the coordinates has been imported; otherwise, <b>false</b>.</returns>
        public bool ImportCoordinates(CPGraphDocCoordinates coordinateDoc)
        {
            if(!AskAddNewPoints())
            {
                return false;
            }

            foreach (CPCoordinate coordinate in coordinateDoc.CoordinatePoints)
            {
                if (coordinate.Point.IsValid3D())
                {
                    // The first valid 3D point becomes the translation origin; SetTranslationPoint
                    // itself ignores it once the cloud holds points.
                    if (!PtTranslation.IsValid())
                    {
                        SetTranslationPoint(new CPPoint3D(coordinate.Point));
                    }

                    // Points are added with their own coordinates; PtTranslation is not subtracted
                    // here.
                    PointsCloud.AddPoint(coordinate.Point.X, coordinate.Point.Y, coordinate.Point.Z);
                }
            }

            Changed = true;
            return true;
        }

        /// <summary> Exports the current coordinates to <paramref name="coordinateDoc"/>. </summary>
        /// <returns><b>True</b> if the coordinates has been exported; otherwise, <b>false</b>.</returns>
        public bool ExportCoordinates(CPGraphDocCoordinates coordinateDoc)
        {
            for (int i = 0; i < PointsCloud.Count; i++)
            {
                CPPoint3D point = PointsCloud[i];
                // Coordinate names are 1-based positions in the cloud, so point 0 is exported as
                // "1".
                coordinateDoc.CoordinatePoints.Add(new CPCoordinate((i + 1).ToString(), "", point));
            }

            // Export always appends to the target document and always reports success, even with
            // zero points.
            coordinateDoc.Changed = true;
            return true;
        }

        /// <summary> Imports the radial shots from a <paramref name="radialShots"/> object. </summary>
        /// <returns><b>True</b> if the radial shots has been imported; otherwise, <b>false</b>.</returns>
        public bool ImportRadialShots(CPSurveyRadialShots radialShots)
        {
            if(!AskAddNewPoints())
            {
                return false;
            }

            foreach (CPRadialShotStation station in radialShots.Stations)
            {
                foreach (CPSurveyRadialShotPoint shotPoint in station.RadialShots)
                {
                    if (shotPoint.Point.IsValid3D())
                    {
                        // Same rule as ImportCoordinates: the first valid shot fixes the
                        // translation origin.
                        if (!PtTranslation.IsValid())
                        {
                            SetTranslationPoint(new CPPoint3D(shotPoint.Point));
                        }

                        PointsCloud.AddPoint(shotPoint.Point.X, shotPoint.Point.Y, shotPoint.Point.Z);
                    }
                }
            }

            Changed = true;
            return true;
        }

        public override CPDrawableCollection GetDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            CPStyle style = StyleCollection.GetCurrentStyle(StyleType.Point);
            if (PointsCloud.GraphPointsCloud == null)
            {
                // The constructed object is not kept here; the code relies on the constructor
                // registering itself as PointsCloud.GraphPointsCloud, which the next null check
                // reads.
                new CPGraphPointsCloud(LayerCollection.CurrentLayer, style, PointsCloud, false);
            }

            CPDrawableCollection col = base.GetDrawableCollection(filter, isLink);
            if (PointsCloud.GraphPointsCloud != null)
            {
                // Cloud drawables are appended after the base collection, so they come after the
                // layer objects in the returned list.
                col.AddRange(((CPGraphPointsCloud)PointsCloud.GraphPointsCloud).PopulateDrawableCollection(filter, isLink));
            }

            return col;
        }

        public override void SetTranslationPoint(CPPoint3D point)
        {
            // The translation point can only be set while the cloud is empty; once points exist,
            // later calls are ignored so stored points keep the same origin.
            if (PointsCloud == null || PointsCloud.Count == 0)
            {
                if (point.IsValid())
                {
                    // Copies are stored so the document and the cloud never share one mutable
                    // point instance with the caller.
                    PtTranslation = new CPPoint3D(point);
                    if (PointsCloud != null)
                    {
                        PointsCloud.PtTranslation = new CPPoint3D(point);
                    }
                }
            }
        }

        public override string ToString()
        {
            return PointsCloud.ToString();
        }

        public bool HasDtm()
        {
            if (PointsCloud.HasDTMReferences)
            {
                return true;
            }

            // A DTM exists if the cloud has DTM references or if its triangular mesh has been
            // calculated.
            return PointsCloud.TriangularMesh.Calculated;
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Only version 1 reads the point cloud block; for any other version the points stay
            // empty even though SerializeOut always writes the block.
            if (Version == 1)
            {
                PointsCloud.SerializeIn(binStream);
                // Must run after the layers and the cloud are both read, so the CPGraphPointsCloud
                // objects restored from the layers are rebound to this cloud instead of an orphan
                // copy.
                PosSerializeIn();
            }
        }

        private void PosSerializeIn()
        {
            // deixa os pontos em sintonia com os objetos gráficos
            foreach (CPLayer layer in LayerCollection.Layers)
            {
                foreach (CPGraphObject gObj in layer.ObjectCollection)
                {
                    if (gObj is CPGraphPointsCloud)
                    {
                        // If several layers hold a CPGraphPointsCloud, the last one found becomes
                        // the cloud's graphic object.
                        PointsCloud.GraphPointsCloud = gObj;
                        (gObj as CPGraphPointsCloud).PointsCloud = this.PointsCloud;
                    }
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            PointsCloud.SerializeOut(binStream);
        }
    }
}
