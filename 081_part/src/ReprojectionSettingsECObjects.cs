using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.General.Switchboard;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.Ustn;

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    /// The reprojection settings as EC instances: the schema, the settings stored on reference attachments, and the
    /// user's two sets of defaults (for references and for reprojection), kept in the user's data folder.
    /// </summary>
    internal sealed class ReprojectionSettingsECObjects : IECSchemaLocater
        {
        internal const string SchemaName = "ReprojectionSettings";
        internal const string ClassName = "ReprojectionSettings";
        private const string DefaultsFileName = "GeoCoordinateReprojectionSettings.xml";

        private static ReprojectionSettingsECObjects s_instance;
        private readonly ECSchema m_schema;
        private readonly ECClass m_class;
        private IECInstance m_defaultReferenceSettings;
        private IECInstance m_defaultReprojectionSettings;

        internal static ReprojectionSettingsECObjects Instance
            {
            get
                {
                if (null == s_instance)
                    s_instance = new ReprojectionSettingsECObjects ();
                return s_instance;
                }
            }

        private ReprojectionSettingsECObjects ()
            {
            m_schema = new ECSchema (SchemaName);
            m_class = new ECClass (ClassName);
            m_class.Add (new ECProperty ("StrokeTolerance", Bentley.ECObjects.ECObjects.DoubleType));
            foreach (string name in new string[] { "CellElements", "MultilineTextElements", "ScaleText", "RotateText", "ScaleCells", "RotateCells",
                                                   "StrokeArcs", "StrokeEllipses", "StrokeCurves", "PostStrokeLinear", "ReprojectElevation" })
                m_class.Add (new ECProperty (name, Bentley.ECObjects.ECObjects.IntegerType));
            m_schema.AddClass (m_class);
            }

        public IECSchema LocateSchema (string schemaName, int versionMajor, int versionMinor)
            {
            return SchemaName == schemaName ? m_schema : null;
            }

        /// <summary>A settings instance holding the native settings object's values.</summary>
        unsafe private IECInstance CreateInstance (ReprojectionSettings* settings)
            {
            ECInstance instance = new ECInstance (m_class);
            instance["StrokeTolerance"].NativeValue = settings->m_strokeTolerance;
            instance["CellElements"].IntValue = (int) settings->m_cellElements;
            instance["MultilineTextElements"].IntValue = (int) settings->m_multilineTextElements;
            instance["ScaleText"].IntValue = settings->m_scaleText;
            instance["RotateText"].IntValue = settings->m_rotateText;
            instance["ScaleCells"].IntValue = settings->m_scaleCells;
            instance["RotateCells"].IntValue = settings->m_rotateCells;
            instance["StrokeArcs"].IntValue = (int) settings->m_strokeArcs;
            instance["StrokeEllipses"].IntValue = (int) settings->m_strokeEllipses;
            instance["StrokeCurves"].IntValue = (int) settings->m_strokeCurves;
            instance["PostStrokeLinear"].IntValue = settings->m_postStrokeLinear;
            instance["ReprojectElevation"].IntValue = settings->m_reprojectElevation;
            return instance;
            }

        /// <summary>An instance of the built-in defaults (those the native settings object is constructed with).</summary>
        unsafe private IECInstance CreateBuiltInDefaults ()
            {
            ReprojectionSettings settings;
            Module1.ReprojectionSettings_Construct (&settings);
            return CreateInstance (&settings);
            }

        /// <summary>The settings stored on the attachment; null when it has none.</summary>
        unsafe internal IECInstance GetReprojectionSettingsInstance (DgnModelRef* modelRef)
            {
            ModelReference model = ModelReference.FromHandle ((IntPtr) modelRef);
            if (null == model)
                return null;
            foreach (IECInstance instance in model.ECInstances)
                if (ClassName == instance.ClassDefinition.Name)
                    return instance;
            return null;
            }

        unsafe private void StoreOnReference (DgnModelRef* modelRef, IECInstance settings)
            {
            ModelReference model = ModelReference.FromHandle ((IntPtr) modelRef);
            IECInstance old = GetReprojectionSettingsInstance (modelRef);
            if (null != old)
                model.ECInstances.Remove (old);
            model.ECInstances.Add (settings);
            }

        internal IECInstance GetDefaultReferenceSettingsInstance ()
            {
            if (null == m_defaultReferenceSettings)
                ReadDefaults ();
            return m_defaultReferenceSettings;
            }

        internal IECInstance GetDefaultReprojectionSettingsInstance ()
            {
            if (null == m_defaultReprojectionSettings)
                ReadDefaults ();
            return m_defaultReprojectionSettings;
            }

        internal void SetDefaultReferenceSettingsInstance (IECInstance settings, bool save)
            {
            m_defaultReferenceSettings = settings;
            if (save)
                WriteDefaults ();
            }

        internal void SetDefaultReprojectionSettingsInstance (IECInstance settings, bool save)
            {
            m_defaultReprojectionSettings = settings;
            if (save)
                WriteDefaults ();
            }

        /// <summary>
        /// Shows each attachment's settings (its own, else a copy of the default reference settings) in a modal form;
        /// OK stores them on the attachment. 0 when stored, 1 when cancelled.
        /// </summary>
        unsafe internal int EditRefReprojectionSettings (DgnModelRefList* modelRefList)
            {
            int count = (int) Marshal.ReadIntPtr ((IntPtr) modelRefList);
            for (int i = 0; i < count; i++)
                {
                DgnModelRef* modelRef = (DgnModelRef*) Marshal.ReadIntPtr ((IntPtr) modelRefList, IntPtr.Size * (i + 1));
                IECInstance stored = GetReprojectionSettingsInstance (modelRef);
                IECInstance settings = (IECInstance) ((ICloneable) (stored ?? GetDefaultReferenceSettingsInstance ())).Clone ();
                using (Adapter form = new Adapter ())
                    {
                    form.Modal = true;
                    form.Name = "RefReprojectionSettings";
                    form.Text = GeoCoordinateLocalization.GetLocalizedString ("GeoCoordinateSettings") + " - " + ModelReference.FromHandle ((IntPtr) modelRef).Name;
                    ReprojectionSettingsPanel panel = new ReprojectionSettingsPanel (settings);
                    panel.Dock = DockStyle.Fill;
                    Button ok = new Button ();
                    ok.Text = GeoCoordinateLocalization.GetLocalizedString ("Ok");
                    ok.DialogResult = DialogResult.OK;
                    ok.Dock = DockStyle.Bottom;
                    form.Controls.Add (panel);
                    form.Controls.Add (ok);
                    form.AcceptButton = ok;
                    form.AttachAsTopLevelForm (GCSAddIn.Instance, true, form.Name);
                    if (DialogResult.OK != form.ShowDialog ())
                        return 1;
                    }
                StoreOnReference (modelRef, settings);
                }
            return 0;
            }

        /// <summary>Stores a copy of the default reference settings on the attachment. 0 on success.</summary>
        unsafe internal int SaveDefaultSettingsToReference (DgnModelRef* modelRef)
            {
            if (null == ModelReference.FromHandle ((IntPtr) modelRef))
                return 1;
            StoreOnReference (modelRef, (IECInstance) ((ICloneable) GetDefaultReferenceSettingsInstance ()).Clone ());
            return 0;
            }

        private static string DefaultsFile
            { get { return Path.Combine (StandardFileLocations.LocalUserApplicationDataPath, DefaultsFileName); } }

        /// <summary>Reads the saved defaults; a set not saved (or no file) is the built-in defaults.</summary>
        private void ReadDefaults ()
            {
            IECInstance reference = null, reprojection = null;
            if (File.Exists (DefaultsFile))
                {
                XmlDocument document = new XmlDocument ();
                document.Load (DefaultsFile);
                foreach (XmlElement element in document.DocumentElement.ChildNodes.OfType<XmlElement> ())
                    {
                    IECInstance instance = CreateBuiltInDefaults ();
                    foreach (XmlAttribute attribute in element.Attributes)
                        {
                        IECPropertyValue value = instance[attribute.Name];
                        if (null == value)
                            continue;
                        if (value.NativeValue is double)
                            value.NativeValue = double.Parse (attribute.Value, CultureInfo.InvariantCulture);
                        else
                            value.IntValue = int.Parse (attribute.Value, CultureInfo.InvariantCulture);
                        }
                    if ("Reference" == element.Name)
                        reference = instance;
                    else if ("Reprojection" == element.Name)
                        reprojection = instance;
                    }
                }
            if (null == m_defaultReferenceSettings)
                m_defaultReferenceSettings = reference ?? CreateBuiltInDefaults ();
            if (null == m_defaultReprojectionSettings)
                m_defaultReprojectionSettings = reprojection ?? CreateBuiltInDefaults ();
            }

        private void WriteDefaults ()
            {
            XmlDocument document = new XmlDocument ();
            XmlElement root = document.CreateElement (SchemaName);
            document.AppendChild (root);
            foreach (KeyValuePair<string, IECInstance> set in new KeyValuePair<string, IECInstance>[] {
                    new KeyValuePair<string, IECInstance> ("Reference", GetDefaultReferenceSettingsInstance ()),
                    new KeyValuePair<string, IECInstance> ("Reprojection", GetDefaultReprojectionSettingsInstance ()) })
                {
                XmlElement element = document.CreateElement (set.Key);
                foreach (IECPropertyValue value in set.Value)
                    element.SetAttribute (value.AccessString, value.NativeValue is double ? ((double) value.NativeValue).ToString ("R", CultureInfo.InvariantCulture) : value.IntValue.ToString (CultureInfo.InvariantCulture));
                root.AppendChild (element);
                }
            document.Save (DefaultsFile);
            }
        }
    }
