// Stand-in for the host program: a raster attachment as an element of a model, holding the attachment's values as
// the raster engine keeps them (file facts, display and print settings, placement by origin and extent vectors).
using System;
using System.Runtime.InteropServices;
using Bentley.Geometry;

namespace Bentley.Internal.MicroStation.Elements
{
    public class RasterElement : Element
    {
        private IntPtr m_rasterP;

        public RasterElement (ModelReference model, string fileSpec, int pixelsX, int pixelsY) : base (model, ElementType.Raster)
        {
            FileSpec = fileSpec;
            LogicalName = System.IO.Path.GetFileNameWithoutExtension (fileSpec);
            PixelsX = pixelsX;
            PixelsY = pixelsY;
            UVector = new DPoint3d (pixelsX, 0, 0);
            VVector = new DPoint3d (0, pixelsY, 0);
        }

        public string FileSpec { get; set; }
        public string Format { get; set; } = "";
        public string ColorMode { get; set; } = "";
        public string Compression { get; set; } = "";
        public string ScanlineOrientation { get; set; } = "";
        public long FileSize { get; set; }
        public int PageNumber { get; set; }
        public string LogicalName { get; set; }
        public string Description { get; set; } = "";
        public bool ReadOnly { get; set; }
        public int Brightness { get; set; }
        public int Contrast { get; set; }
        public bool Invert { get; set; }
        public bool Transparent { get; set; }
        public bool Clip { get; set; }
        public bool Print { get; set; } = true;
        public bool InvertPrint { get; set; }
        public bool IgnoreRotation { get; set; }
        public bool Draping { get; set; }
        public double DisplayGamma { get; set; } = 1.0;
        public double PrintGamma { get; set; } = 1.0;
        /// <summary>1 back, 2 design, 3 front plane.</summary>
        public int Plane { get; set; } = 2;
        /// <summary>Display in views 1 to 8.</summary>
        public bool[] Views { get; } = { true, true, true, true, true, true, true, true };
        public int Tint { get; set; }
        public int Foreground { get; set; } = 1;
        public int Background { get; set; }
        public int BackgroundIndex { get; set; }
        public int TransparentColor { get; set; }
        public double TransparencyPercent { get; set; }
        public int PixelsX { get; private set; }
        public int PixelsY { get; private set; }
        /// <summary>Lower-left corner, in design units.</summary>
        public DPoint3d Origin { get; set; }
        /// <summary>The image's width and height as vectors along its lower and left edges.</summary>
        public DPoint3d UVector { get; set; }
        public DPoint3d VVector { get; set; }
        /// <summary>0 the attachment, 1 the file's geocoding, 2 its world file.</summary>
        public int GeoPriority { get; set; }
        public string GCSName { get; set; } = "";
        public string GCSDescription { get; set; } = "";
        public bool GCSInherited { get; set; }
        /// <summary>The attachment's coordinate system (a native MstnGCS*); zero when it has none.</summary>
        public IntPtr GCS { get; set; }

        /// <summary>The layers of a layered raster; empty for others.</summary>
        public System.Collections.Generic.List<RasterLayer> Layers { get; } = new System.Collections.Generic.List<RasterLayer> ();
        /// <summary>What the layers are: "PDF" (a document's layers) or "WMS" (a map server's); empty when none.</summary>
        public string LayersFormat { get; set; } = "";

        /// <summary>The raster engine's native record of this attachment (its handle is the element id).</summary>
        public unsafe Bentley.Ustn.Raster.HIERaster* RasterP
        {
            get
            {
                if (IntPtr.Zero == m_rasterP)
                {
                    m_rasterP = Marshal.AllocHGlobal (sizeof (Bentley.Ustn.Raster.HIERaster));
                    ((Bentley.Ustn.Raster.HIERaster*)m_rasterP)->handle = (int)ElementId;
                }
                return (Bentley.Ustn.Raster.HIERaster*)m_rasterP;
            }
        }

        /// <summary>The attachment a native raster record names; null when none.</summary>
        public static unsafe RasterElement FromRasterP (Bentley.Ustn.Raster.HIERaster* rasterP)
        {
            return null == rasterP ? null : FromElementId (rasterP->handle) as RasterElement;
        }
    }
}
