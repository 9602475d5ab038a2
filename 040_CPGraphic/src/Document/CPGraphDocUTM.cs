/*
 * Shows a UTM coordinates document as graph points. It also stores its georeference frame after
 * the base data, and reads that frame only when the stream version is at least 1. To draw, it
 * registers a "Coordinates" point style that shows descriptions and elevations. It then clears and
 * shows a "Coordinates" layer, puts one graph point on it for each named, valid coordinate, links
 * each point with its coordinate both ways, and lets the base collect the drawables.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;
using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;

using CPEngineControl.Drawable;

using CPGraphic.GraphObject;
using CPGraphic.Style;
using CPGraphic.Document.Settings;


namespace CPGraphic.Document
{
    /// <summary>
    /// Class representing a Coordinates Document.
    /// </summary>
    public class CPGraphDocUTM : CPGraphDocCoordinates
    {
        #region -- Construction/Destruction --
        /// <summary>
        /// Constructor of class CPGraphDocUTM.
        /// </summary>
        /// <param name="projectDoc">Project Document</param>
        /// <param name="name">Name</param>
        /// <param name="description">Description</param>
        /// <param name="opt">Settings</param>
        public CPGraphDocUTM(CPProjectDoc projectDoc, string name, string description,
            CPSettings opt, string author = null, long ticks = 0)
            : base(projectDoc, GraphDocType.UTM, name, description, opt, author, ticks)
        { }
        #endregion

        #region -- Methods ------
        /// <summary>
        /// Read data of stream.
        /// </summary>
        /// <param name="binStream">Binary Stream</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version >= 1)
            {
                // Older streams have no georeference data, so the frame is left as it is.
                this.Georreference.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Write data in stream.
        /// </summary>
        /// <param name="binStream">Binary Stream</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            this.Georreference.SerializeOut(binStream);
        }

        /// <summary>
        /// Get collection of drawable.
        /// </summary>
        /// <param name="filter">Filter of drawable.</param>
        /// <returns>Collection of drawable</returns>
        public override CPDrawableCollection GetDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            CPStylePoint stylePoint = new CPStylePoint("Coordinates", "", this.Settings.DrawingSettings);
            stylePoint.ShowDescription = true;
            stylePoint.ShowElevation = true;
            // The style returned by Add is the one used from here on, and it is made the current
            // point style.
            stylePoint = (CPStylePoint)StyleCollection.Add(stylePoint);
            StyleCollection.SetCurrentStyle(StyleType.Point, stylePoint);
            
            CPGraphic.Layer.CPLayer layer = GetLayerNew(this.Guid, "Coordinates", "", Color.White, 0);
            layer.ObjectCollection.Clear();
            layer.Visible = true;
            LayerCollection.SetCurrentLayer(layer);
            foreach (CPCoordinate coordinatePoint in this.CoordinatePoints)
            {
                // Coordinates with an empty name or an invalid point are not drawn.
                if (coordinatePoint.Name.Length > 0 && coordinatePoint.Point.IsValid())
                {
                    CPGraphPoint graphPoint = new CPGraphPoint(layer, stylePoint, coordinatePoint.Point, coordinatePoint.Name, coordinatePoint.Description);
                    coordinatePoint.Reference = graphPoint;
                    graphPoint.Reference = coordinatePoint;
                }
            }
            return base.GetDrawableCollection(filter, isLink);
        }
        #endregion
    }
}
