// Stand-in for the host program: a model of the open design file, kept in memory: its levels, line styles, display
// styles, working units and the active settings (level, colour, weight, line style) new elements take.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bentley.Geometry;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation
{
    public class ModelReference
    {
        private static readonly List<ModelReference> s_models = new List<ModelReference> ();
        private static ModelReference s_active;

        private readonly IntPtr m_handle;
        private readonly List<Level> m_levels = new List<Level> ();
        private readonly List<string> m_lineStyleNames = new List<string> ();
        private readonly List<DisplayStyleHolder> m_displayStyles = new List<DisplayStyleHolder> ();
        private readonly List<ModelReference> m_references = new List<ModelReference> ();
        private readonly List<Bentley.ECObjects.Instance.IECInstance> m_ecInstances = new List<Bentley.ECObjects.Instance.IECInstance> ();
        private List<Element> m_elements = new List<Element> ();
        /// <summary>On an attachment: the attached file's model as the session holds it; null: none.</summary>
        private ModelReference m_attached;
        private IntPtr m_geoCoordinateSystem;
        /// <summary>The design file the model belongs to (the active one when it was made).</summary>
        private string m_fileName = Session.Instance.GetActiveFileName ();

        public ModelReference (string name)
        {
            NativeModelQuery.Register ();
            lock (s_models)
            {
                s_models.Add (this);
                m_handle = new IntPtr (s_models.Count);
            }
            Name = name;
            UorPerMaster = 1000.0;
            ActiveLevelFilterString = "(All Levels)";
            ActiveColor = new ElementColor (0);
            ActiveLevel = AddLevel ("Default", LevelID.Default).Number;
        }

        /// <summary>The active model; created on first use with the default level.</summary>
        public static ModelReference Active
        {
            get
            {
                if (null == s_active)
                    s_active = new ModelReference ("Default");
                return s_active;
            }
            set { s_active = value; }
        }

        /// <summary>
        /// The active design file became another (the host's RD=): its active model is the one it had when it was last
        /// left, else its default model, new and empty; moved (SAVEAS), the old file's models move with it.
        /// </summary>
        internal static void DesignFileChanged (string oldFileName, string newFileName, bool moved)
        {
            lock (s_models)
            {
                if (moved)
                {
                    s_models.ForEach (m => m.m_fileName = m.m_fileName == oldFileName ? newFileName : m.m_fileName);
                    return;
                }
                if (null != s_active && !s_active.m_deleted)
                    s_lastActive[oldFileName] = s_active;
                ModelReference last;
                s_active = s_lastActive.TryGetValue (newFileName, out last) && !last.m_deleted ? last : new ModelReference ("Default") { m_fileName = newFileName };
            }
        }

        private static readonly Dictionary<string, ModelReference> s_lastActive = new Dictionary<string, ModelReference> (StringComparer.OrdinalIgnoreCase);

        public static ModelReference FromHandle (IntPtr handle)
        {
            lock (s_models)
            {
                int index = handle.ToInt32 () - 1;
                return index >= 0 && index < s_models.Count ? s_models[index] : null;
            }
        }

        public IntPtr Handle
        {
            get { return m_handle; }
        }

        /// <summary>The native model reference (DgnModelRef*): the handle.</summary>
        /// <summary>The model seen through the COM-style object model.</summary>
        public Bentley.Interop.MicroStationDGN.ModelReference GetInteropModelReference ()
        {
            return new Bentley.Interop.MicroStationDGN.ModelReference (this);
        }

        public IntPtr DgnModelRefPtr
        {
            get { return m_handle; }
        }

        /// <summary>The native design file (DgnFile*) of the model: its handle.</summary>
        public IntPtr MSDgnFileIntPtr
        {
            get { return m_handle; }
        }

        /// <summary>The native coordinate system stored with the model (IntPtr.Zero: none); the geo-coordinate code owns it.
        /// An attachment's is the attached model's.</summary>
        public IntPtr GeoCoordinateSystem
        {
            get { return null != m_attached ? m_attached.GeoCoordinateSystem : m_geoCoordinateSystem; }
            set
            {
                if (null != m_attached)
                    m_attached.GeoCoordinateSystem = value;
                else
                    m_geoCoordinateSystem = value;
            }
        }

        /// <summary>The spatial reference (WKT) the model took from an attached GIS source; null: none.</summary>
        public string SpatialReference { get; set; }

        /// <summary>The model this one is attached to as a reference; null for a model that is not a reference.</summary>
        public ModelReference Parent { get; private set; }

        /// <summary>The references attached to this model.</summary>
        public IList<ModelReference> References
        {
            get { return m_references; }
        }

        /// <summary>The EC instances stored on the model (on a reference: on its attachment).</summary>
        public IList<Bentley.ECObjects.Instance.IECInstance> ECInstances
        {
            get { return m_ecInstances; }
        }

        /// <summary>Raised on a model after a reference was attached to it (the reference is passed).</summary>
        public event Action<ModelReference> ReferenceAttached;

        /// <summary>Raised on a model before a reference is detached from it, and after.</summary>
        public event Action<ModelReference> ReferenceDetaching, ReferenceDetached;

        /// <summary>Attaches the model as a reference of this one: a design file's first model as the session holds it
        /// (its elements and coordinate system), else an empty model.</summary>
        public ModelReference AttachReference (string name)
        {
            ModelReference attached = string.IsNullOrEmpty (name) ? null : FromDesignFile (name);
            ModelReference reference = new ReferenceAttachment (name) { DisplayAttachName = name, m_attached = attached };
            if (null != attached)
                reference.m_elements = attached.m_elements;
            reference.Parent = this;
            m_references.Add (reference);
            if (null != ReferenceAttached)
                ReferenceAttached (reference);
            return reference;
        }

        /// <summary>The first model of a design file as the session holds it; null for a file the session has not opened.</summary>
        public static ModelReference FromDesignFile (string designFile)
        {
            return HostSession.GetModels (designFile).FirstOrDefault ();
        }

        /// <summary>Detaches a reference of this model; one that is not attached here is left alone.</summary>
        public void DetachReference (ModelReference reference)
        {
            if (!m_references.Contains (reference))
                return;
            if (null != ReferenceDetaching)
                ReferenceDetaching (reference);
            m_references.Remove (reference);
            reference.Parent = null;
            if (null != ReferenceDetached)
                ReferenceDetached (reference);
        }

        /// <summary>A native model reference list (count, then the handles) of these models; free it with Marshal.FreeHGlobal.</summary>
        public static IntPtr CreateModelRefList (IList<ModelReference> models)
        {
            IntPtr list = System.Runtime.InteropServices.Marshal.AllocHGlobal (IntPtr.Size * (models.Count + 1));
            System.Runtime.InteropServices.Marshal.WriteIntPtr (list, new IntPtr (models.Count));
            for (int i = 0; i < models.Count; i++)
                System.Runtime.InteropServices.Marshal.WriteIntPtr (list, IntPtr.Size * (i + 1), models[i].Handle);
            return list;
        }

        public string Name { get; set; }

        /// <summary>The model's id: its place among the models, as the COM-style ModelReference.ID gives it.</summary>
        public int ID
        {
            get { return m_handle.ToInt32 () - 1; }
        }

        public string Description { get; set; }

        private bool m_deleted;

        /// <summary>Deletes the model from the file: it leaves Models and its elements go; its id stays taken.</summary>
        public static void Delete (ModelReference model)
        {
            lock (s_models)
                model.m_deleted = true;
            model.m_elements.Clear ();
            if (s_active == model)
                s_active = null;
        }

        /// <summary>The extended model types (as dgnModelTypeExtended numbers them).</summary>
        public enum ModelTypeExtended
        {
            Normal = 0,
            Sheet = 1,
            Drawing = 3,
        }

        /// <summary>The session's active model.</summary>
        public bool IsActive
        {
            get { return this == Active; }
        }

        /// <summary>A model of the master file: one not attached to another.</summary>
        public bool IsInMaster
        {
            get { return IsRoot; }
        }

        /// <summary>The native model reference (DgnModelRef*): the handle.</summary>
        public IntPtr DgnModelRefIntPtr
        {
            get { return m_handle; }
        }

        /// <summary>The model's elements, in the order they were added.</summary>
        public IList<Element> GetElements ()
        {
            return m_elements;
        }

        /// <summary>A model of the design file itself, not attached to another.</summary>
        public bool IsRoot
        {
            get { return null == Parent; }
        }

        /// <summary>A model attached as a reference to another.</summary>
        public bool IsAttachment
        {
            get { return null != Parent; }
        }

        /// <summary>The extended model type: 0 is a normal model.</summary>
        public int ExtendedType { get; set; }

        public DPoint3d GlobalOrigin { get; set; }

        /// <summary>Units of resolution per master unit.</summary>
        public double UorPerMaster { get; set; }

        /// <summary>The master unit is the meter, the storage unit too.</summary>
        public double UORsPerMasterUnit
        {
            get { return UorPerMaster; }
        }

        public double UORsPerMeter
        {
            get { return UorPerMaster; }
        }

        public double StorageUnitsPerMeter
        {
            get { return 1.0; }
        }

        /// <summary>A 3D model (the default) or a 2D one.</summary>
        public bool Is3D { get; set; } = true;

        /// <summary>A design model (the default) or a sheet model.</summary>
        public DgnModelType ModelType { get; set; }

        /// <summary>The model's kind as the COM-style object model names it.</summary>
        public Bentley.Interop.MicroStationDGN.MsdModelType Type
        {
            get { return DgnModelType.Sheet == ModelType ? Bentley.Interop.MicroStationDGN.MsdModelType.msdModelTypeSheet : Bentley.Interop.MicroStationDGN.MsdModelType.msdModelTypeNormal; }
        }

        /// <summary>Every model of the open design file and its references, in the order they were created.</summary>
        public static IList<ModelReference> Models
        {
            get
            {
                string fileName = Session.Instance.GetActiveFileName ();
                lock (s_models) return s_models.FindAll (m => !m.m_deleted && string.Equals (m.m_fileName, fileName, StringComparison.OrdinalIgnoreCase)).ToArray ();
            }
        }

        /// <summary>The graphic elements added to the model, in order.</summary>
        public IList<Element> Elements
        {
            get { return m_elements; }
        }

        public string ActiveLevelFilterString { get; set; }

        /// <summary>True when the model may not be changed.</summary>
        public bool IsReadOnly { get; set; }

        /// <summary>Whether the model is attached to the active model as a reference to itself; the stand-in makes no
        /// such attachments.</summary>
        public bool IsSelfAttachmentToActive
        {
            get { return false; }
        }

        public LevelID ActiveLevel { get; set; }

        public ElementColor ActiveColor { get; set; }

        public int ActiveWeight { get; set; }

        public LineStyleID ActiveLineStyle { get; set; }

        /// <summary>The XAttributes the file holds outside any element.</summary>
        public IList<XAttribute> XAttributes { get; } = new List<XAttribute> ();

        public IList<Level> Levels
        {
            get { return m_levels; }
        }

        /// <summary>Names of the named (custom) line styles the file holds.</summary>
        public IList<string> LineStyleNames
        {
            get { return m_lineStyleNames; }
        }

        public IList<DisplayStyleHolder> DisplayStyles
        {
            get { return m_displayStyles; }
        }

        public Level AddLevel (string name, LevelID number)
        {
            Level level = new Level (this, number, name);
            m_levels.Add (level);
            return level;
        }

        public Level FindLevel (LevelID number)
        {
            return m_levels.Find (l => l.Number == number);
        }

        public Level FindLevel (string name)
        {
            return m_levels.Find (l => l.DisplayName == name);
        }

        public string FormatCoordinate (double uors, bool useWorkingUnitsOnly)
        {
            return (uors / UorPerMaster).ToString ("0.0000", CultureInfo.CurrentCulture);
        }

        public double ParseCoordinate (string value, bool useWorkingUnitsOnly)
        {
            return double.Parse (value, NumberStyles.Float, CultureInfo.CurrentCulture) * UorPerMaster;
        }

        public string FormatArea (double area, bool useWorkingUnitsOnly)
        {
            return (area / (UorPerMaster * UorPerMaster)).ToString ("0.0000", CultureInfo.CurrentCulture);
        }

        public double ParseArea (string value, bool useWorkingUnitsOnly)
        {
            return double.Parse (value, NumberStyles.Float, CultureInfo.CurrentCulture) * UorPerMaster * UorPerMaster;
        }
    }
}
