// Stand-in for the host program: a reference attachment is a model reference that another model attaches.
namespace Bentley.Internal.MicroStation
{
    public class ReferenceAttachment : ModelReference
    {
        public ReferenceAttachment (string name)
            : base (name)
        {
            LogicalName = "";
        }

        /// <summary>The attachment's logical name; empty when it has none.</summary>
        public string LogicalName { get; set; }

        /// <summary>The attached file's name as the attachment shows it.</summary>
        public string DisplayAttachName { get; set; }

        /// <summary>Shown in the views.</summary>
        public bool IsDisplayed { get; set; } = true;

        /// <summary>The attached file was found.</summary>
        public bool IsFound { get; set; } = true;

        /// <summary>The attachment's scale: master units of its parent per master unit of the attached model.</summary>
        public double ScaleMasterUnits { get; set; } = 1;

        /// <summary>The attached model's point (its master units) shown at MasterOrigin of the parent (its master units).</summary>
        public Bentley.Geometry.DPoint3d ReferenceOrigin { get; set; }

        public Bentley.Geometry.DPoint3d MasterOrigin { get; set; }

        /// <summary>The clip boundary's vertices, in the parent's master units; null: not clipped.</summary>
        public System.Collections.Generic.List<Bentley.Geometry.DPoint3d> ClipBoundary { get; set; }

        /// <summary>The attached model's levels (by name) this attachment does not display.</summary>
        public System.Collections.Generic.HashSet<string> LevelsNotDisplayed { get; } = new System.Collections.Generic.HashSet<string> (System.StringComparer.OrdinalIgnoreCase);
    }
}
