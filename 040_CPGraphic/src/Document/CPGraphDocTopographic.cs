/*
 * Shows a topographic coordinates document as graph points and changes its coordinates in place.
 * GetDrawableCollection draws every named, valid coordinate on a cleared "Coordinates" layer and
 * links each point with its graph object both ways. Move and Rotate update the stored coordinates
 * and use those links to flag the graph points for reload. Both also mark the document changed. On
 * top of the base data, the document stores UTM/topographic transformation parameters, which are
 * read only when the stream version is at least 1.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;

using CPEngineControl.Drawable;

using CPGraphic.GraphObject;
using CPGraphic.Style;
using CPGraphic.Document.Settings;

using System.Windows;

namespace CPGraphic.Document
{
    /// <summary>
    /// Class representing a Topographic Document.
    /// </summary>
    public class CPGraphDocTopographic : CPGraphDocCoordinates
    {
        #region -- Members --
        /// <summary>
        /// Transformation parameters of UTM <=> Topographic.
        /// </summary>
        public CPParametersUTMxTopographic UtmxTopogTransfParameter { get; set; }
        #endregion


        #region -- Construction/Destruction --
        /// <summary>
        /// Constructor of class CPGraphDocTopographic.
        /// </summary>
        /// <param name="projectDoc">Project Document</param>
        /// <param name="name">Name</param>
        /// <param name="description">Description</param>
        /// <param name="opt">Settings</param>
        public CPGraphDocTopographic(CPProjectDoc projectDoc, string name, string description,
            CPSettings opt, string author = null, long ticks = 0)
            : base(projectDoc, GraphDocType.Topographic, name, description, opt, author, ticks)
        {
            // Both objects are created here, so they are non-null for a new document. When an
            // older stream is read, the transformation parameters keep these defaults.
            Georreference = new CPGeoReferenceFrame();
            UtmxTopogTransfParameter = new CPParametersUTMxTopographic();
        }
        #endregion

        #region -- Methods --
        /// <summary>
        /// Get collection of drawable.
        /// </summary>
        /// <param name="filter">Filter of drawable</param>
        /// <returns>Collection of drawable</returns>
        public override CPDrawableCollection GetDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            CPCoordinatesSettings settingsCoordinates = this.Settings.SurveyingSettings.CoordinatesSettings;

            CPStylePoint stylePoint = GetPointStyle(GraphDocStrings.CoordinatePoint, settingsCoordinates.CoordinatePoint);
            CPGraphic.Layer.CPLayer layer = GetLayerNew(this.Guid, GraphDocStrings.Coordinates, "", Color.White, 0);
            layer.ObjectCollection.Clear();
            layer.Visible = true;
            LayerCollection.SetCurrentLayer(layer);
            
            foreach (CPCoordinate coordinatePoint in this.CoordinatePoints)
            {
                if (coordinatePoint.Name.Length > 0 && coordinatePoint.Point.IsValid())
                {
                    // A copy is drawn. A coordinate without Z is drawn at elevation 0, while the
                    // stored coordinate keeps its missing Z.
                    CPPoint3D coordinate = new CPPoint3D(coordinatePoint.Point);
                    if(!coordinatePoint.Z.HasValue)
                        coordinate.Z = 0;
                    CPGraphPoint graphPoint = new CPGraphPoint(layer, stylePoint, coordinate, coordinatePoint.Name, coordinatePoint.Description);
                    graphPoint.Reference = coordinatePoint;
                    coordinatePoint.Reference = graphPoint;
                }
            }
            return base.GetDrawableCollection(filter, isLink);
        }

        /// <summary>
        /// Move topographic document.
        /// </summary>
        public void Move(CPPoint3D displacement)
        {
            // An invalid displacement, or one whose Z is positive infinity, leaves every point
            // unmoved and the document unchanged.
            if (!displacement.IsValid() || displacement.Z == Double.PositiveInfinity) return;
            foreach (CPCoordinate coordinate in this.CoordinatePoints)
            {
                if (coordinate.Point.IsValid())
                {
                    // The displacement is added to each valid point. Invalid points are skipped.
                    coordinate.Point = coordinate.Point + displacement;
                    if (coordinate.Reference != null)
                    {
                        ((CPGraphPoint)coordinate.Reference).NeedReload = true;
                    }
                }
            }
            Changed = true;
        }

        /// <summary>
        /// Rotate topographic document.
        /// </summary>
        public void Rotate(CPPoint3D origin, CPAngle angle)
        {
            if (!origin.IsValid() || !angle.IsValid()) return;

            // Cosine and sine are computed once and shared by all points.
            double cos = Math.Cos(angle.Radian);
            double sen = Math.Sin(angle.Radian);

            foreach (CPCoordinate coordinate in this.CoordinatePoints)
            {
                if (coordinate.Point.IsValid())
                {
                    // Rotation is about origin, and the result is shifted back by origin. Z is
                    // untouched.
                    double X = coordinate.Point.X - origin.X;
                    double Y = coordinate.Point.Y - origin.Y;

                    // This is a rotation about origin in the XY plane. For example, origin
                    // (10,10), point (11,10) and an angle of 90° give X=1 and Y=0, and so the new
                    // point (10,11).
                    coordinate.Point.X = (X * cos) - (Y * sen) + origin.X;
                    coordinate.Point.Y = (X * sen) + (Y * cos) + origin.Y;

                    if (coordinate.Reference != null)
                    {
                        ((CPGraphPoint)coordinate.Reference).NeedReload = true;
                    }
                }
            }
            Changed = true;
        }

        /// <summary>
        /// Read data of stream.
        /// </summary>
        /// <param name="binStream">Binary Stream</param>
         public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Streams with a version below 1 carry no transformation parameters, so nothing more
            // is read from them.
            if (Version >= 1)
            {
                this.UtmxTopogTransfParameter.SerializeIn(binStream);
            }
        }
        
        /// <summary>
        /// Write data in stream.
        /// </summary>
        /// <param name="binStream">Binary Stream</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // The parameters are always written after the base data, which is the order
            // SerializeIn reads them in when the version is at least 1.
            this.UtmxTopogTransfParameter.SerializeOut(binStream);
        }
        #endregion
    }
}
