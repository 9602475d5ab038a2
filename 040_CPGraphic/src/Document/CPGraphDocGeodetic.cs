using System;
using System.IO;
using System.Windows.Forms;

using SysaNix;
using TortaTix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.Configurations;
using CPGraphic.Attribute;
using CPGraphic.Document.Settings;
using CPGraphic.Layer;

namespace CPGraphic.Document
{
    /// <summary>
    /// This class represents a geodetic document.
    /// </summary>
    public class CPGraphDocGeodetic : CPGraphDoc
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CPGraphDocGeodetic" /> class.
        /// </summary>
        public CPGraphDocGeodetic(CPProjectDoc projectDoc, string name, string description, CPSettings opt,
                                  string author = null, long ticks = 0)
            : base(projectDoc, name, description, opt, GraphDocType.Geodetic, author, ticks, true, true)
        {
            // Both collections are created here, so they are never null before reading or writing.
            GeodeticPoints = new CPGeodeticPointCollection();
            Georreference = new CPGeoReferenceFrame();
        }
        /// <summary>
        /// Gets or sets the geodetic points.
        /// </summary>
        public CPGeodeticPointCollection GeodeticPoints { set; get; }
        /// <summary>
        /// Gets or sets the georreference.
        /// </summary>
        public CPGeoReferenceFrame Georreference { set; get; }
        /// <summary>
        /// Renumbers the specified start number.
        /// </summary>
        /// <param name="startNumber">The start number.</param>
        /// <param name="step">The step.</param>
        public void Renumber(int startNumber, int step)
        {
            GeodeticPoints.Renumber(startNumber, step);
            // Marks the document as modified so the new numbers get saved.
            Changed = true;
        }
        /// <summary>
        /// Serializes the in.
        /// </summary>
        /// <param name="binStream">The bin stream.</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // call base method
            base.SerializeIn(binStream);
            // serialize the in
            if (Version == 1)
            {
                // serialize the in all points
                GeodeticPoints.SerializeIn(binStream);
                // Points and georeference are read only when Version equals 1; for any other
                // version they keep their values from before the read. The order must match
                // SerializeOut: points first, then the georeference.
                Georreference.SerializeIn(binStream);
            }
        }
        /// <summary>
        /// Serializes the out.
        /// </summary>
        /// <param name="binStream">The bin stream.</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // call base method
            base.SerializeOut(binStream);
            // serialize the out
            GeodeticPoints.SerializeOut(binStream);
            // Written unconditionally, after the base data, in the same order SerializeIn reads
            // them.
            Georreference.SerializeOut(binStream);
        }
    }
}
