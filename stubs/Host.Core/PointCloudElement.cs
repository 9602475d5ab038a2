// Stand-in for the host program: a point cloud attachment as an element of a model, holding the values the point
// cloud engine keeps for it: its file, point count and extent, channels, placement, density, views and metadata.
using System.Collections.Generic;
using Bentley.Geometry;

namespace Bentley.Internal.MicroStation.Elements
{
    public class PointCloudElement : Element
    {
        public PointCloudElement (ModelReference model, string fileName) : base (model, ElementType.PointCloud)
        {
            Text = fileName;
            Name = System.IO.Path.GetFileNameWithoutExtension (fileName);
        }

        public string FileName { get { return Text; } }
        public string Name { get; set; }
        public long NumPoints { get; set; }
        public int NumClouds { get; set; } = 1;
        public DPoint3d LowerExtent { get; set; }
        public DPoint3d UpperExtent { get; set; }
        public bool HasRGB { get; set; }
        public bool HasIntensity { get; set; }
        public bool HasNormals { get; set; }
        public bool HasClassification { get; set; }
        public DPoint3d Origin { get; set; }
        public DPoint3d ScaleFactor { get; set; } = new DPoint3d (1, 1, 1);
        public bool Anchored { get; set; }
        public bool CanLocate { get; set; } = true;
        /// <summary>Share of the points displayed, 0 to 100.</summary>
        public int Density { get; set; } = 100;
        /// <summary>Display in views 1 to 8.</summary>
        public bool[] Views { get; } = { true, true, true, true, true, true, true, true };
        /// <summary>The file's metadata (scanner, survey, description, audit and user values) by name.</summary>
        public IDictionary<string, string> Metadata { get; } = new Dictionary<string, string> ();
    }
}
