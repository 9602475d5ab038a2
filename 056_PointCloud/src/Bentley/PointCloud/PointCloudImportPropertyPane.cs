/*
 * Builds a property pane for point cloud import options and supplies editors for point cloud view
 * flags and slider-chosen values. SetImportOptions builds one lightweight class on its first call,
 * with action, option and geographic categories. On every call it wraps the given options object
 * in an instance of that class and hands the pane a fresh instance set. Each property binds to a
 * PointCloudImportProperty value, and a priority number places it within its category. The view
 * flags editor copies boolean arrays between the editor and the point cloud elements behind the
 * selected instances. The slider editor reads the first selected value, shows a drop-down panel,
 * and writes the chosen value back through abstract get and set hooks, which DensityEditor routes
 * to GetDensity and SetDensity.
 */
using System;

using System.Drawing.Design;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;

using Bentley.Windowing;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI;
using Bentley.Geometry;
using Bentley.Properties;
using Bentley.Properties.Raster;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Pane that shows one PointCloudImportOptions object as editable properties; SetImportOptions
    /// must be called to give it content.
    /// </summary>
    public class PointCloudImportPropertyPane : ECPropertyPane
    {
        /// <summary>
        /// Class describing every import property. It is built on the first SetImportOptions call
        /// and reused by later calls, so property definitions are added only once.
        /// </summary>
        private LightweightClass              m_ECClass;

        /// <summary>
        /// Type descriptors handed to CreateProperty for the integer, double, string and boolean
        /// properties below.
        /// </summary>
        private LightweightInt32Type          m_intType;
        private LightweightDoubleType         m_doubleType;
        private LightweightStringType         m_stringType;
        private LightweightBooleanType        m_boolType;

        private IsNullDelegate                m_propertyNullDelegate;
        private ReadOnlyDelegate              m_propertyReadOnlyDelegate;

        /// <summary>
        /// Set handed to the pane. It is kept across calls and cleared each time, so it holds at
        /// most one instance list with one instance.
        /// </summary>
        private ECInstanceListSet             m_instanceListSet;
        /// <summary>
        /// Struct classes for the source and destination geocoding properties, each built once by
        /// its getter below.
        /// </summary>
        private LightweightClass              m_geocodingStructSrc;
        private LightweightClass              m_geocodingStructDst;
        /// <summary>
        /// Geographic category instance that the geocoding struct members are placed in.
        /// FillGcsCategory assigns it before it reads the struct getters, which use it.
        /// </summary>
        private IECInstance                   m_gcsCat;
              
        /// <summary>
        /// Shows the given options in the pane, replacing whatever was shown before; passing null
        /// leaves the pane with an empty set.
        /// </summary>
        public void SetImportOptions (PointCloudImportOptions options)
            {
            // Only the first call builds the class; any later call reuses it with all its
            // properties and settings.
            if (null == m_ECClass)
                {
                LightweightClass pptClass = new LightweightClass ("PointCloudImport");
                m_ECClass = pptClass;

                FillProperties (pptClass);
                // Called after FillProperties so the setting covers every property just added.
                SetDontShowNullProperties (m_ECClass);                
                }
            
            // On the first call the local is null and a new set is created; later calls empty the
            // existing set instead of allocating another.
            ECInstanceListSet list = m_instanceListSet;

            if (null == list)
                m_instanceListSet = new ECInstanceListSet ();
            else 
                list.Clear ();

            // With null options nothing is added, yet SetInstanceListSet below still runs, which
            // replaces the previous content with an empty set.
            if (null != options)                
                {
                // The instance reads its values from the options object, and ReferenceObject keeps
                // a link from the instance back to that object.
                IECInstance instance = m_ECClass.CreateInstance (options);                
                instance.ReferenceObject = options;

                ECInstanceList instanceList = new ECInstanceList ();  
                instanceList.Add (instance);

                m_instanceListSet.Add (instanceList); 
                }

            // Runs on every call, so the pane always receives the set just rebuilt or emptied.
            SetInstanceListSet (m_instanceListSet);
            }

        /// <summary>
        /// Adds the three categories in order. FillGcsCategory comes last and assigns m_gcsCat
        /// before the geocoding struct getters use it.
        /// </summary>
        protected void FillProperties (LightweightClass propertiesClassIn)
            {
            FillActionCategory (propertiesClassIn);
            FillOptionsCategory (propertiesClassIn);
            FillGcsCategory (propertiesClassIn);
            }
              
        private void FillActionCategory (LightweightClass propertiesClassIn) 
            {
            // Category priorities are 1000 for Action, 900 for Options and 1 for geographic
            // information.
            IECInstance actionCatProperty = PointCloudImportPropertyPane.CreateCategory ("Action", Utilities.GetLocalizedString ("Action"), null, 1000);
            
            // Both action toggles are booleans shown with localized Yes and No strings;
            // MultipleOutput has priority 998 and Attach 999.
            LightweightProperty multiple = LightweightPropertyHelper.CreateProperty ("MultipleOutput", Utilities.GetLocalizedString ("Multiple Output"), m_boolType, PointCloudImportProperty.MultipleOutput, 998, actionCatProperty, false);
            ECPropertyPane.SetBooleanDisplayStrings (multiple, Utilities.GetLocalizedString ("Yes"), Utilities.GetLocalizedString ("No"));
            propertiesClassIn.Add (multiple);

            LightweightProperty attach = LightweightPropertyHelper.CreateProperty ("Attach", Utilities.GetLocalizedString ("Attach"), m_boolType, PointCloudImportProperty.Attach, 999, actionCatProperty, false);
            ECPropertyPane.SetBooleanDisplayStrings (attach, Utilities.GetLocalizedString("Yes"), Utilities.GetLocalizedString ("No"));
            propertiesClassIn.Add (attach);
            }

        void FillOptionsCategory (LightweightClass propertiesClassIn)
            {
            // In this category the import toggles take priorities 899 to 896, the unit choices 895
            // to 893, and the spatial entries 889 and 888. The RSP entries take 789 to 787.
            IECInstance pptMainCategory = PointCloudImportPropertyPane.CreateCategory ("General", Utilities.GetLocalizedString("Options"), null, 900);

            // GeometryUnit
            IECInstance pptGeometryUnitCategory = PointCloudImportPropertyPane.CreateExtendedType ("GeometryUnit");     

            // Integer property whose displayed text comes from a per-property extended type. The
            // extended type is attached to the property, and a type converter is then set on that
            // extended type.
            LightweightProperty geometryUnit = LightweightPropertyHelper.CreateProperty ("GeometryUnit", Utilities.GetLocalizedString ("Geometry Unit"), m_intType, PointCloudImportProperty.GeometryUnit, 895, pptMainCategory, false);
            ECPropertyPane.SetExtendedType (geometryUnit, pptGeometryUnitCategory);
            SetExtendedTypeTypeConverter (pptGeometryUnitCategory, typeof (UnitTypeConverter));
            propertiesClassIn.Add (geometryUnit);
            
            // RGBUnit
            IECInstance pptRGBUnitCategory = PointCloudImportPropertyPane.CreateExtendedType ("RGBUnit");
            
            // Follows the same extended type and converter pattern as GeometryUnit, here with
            // RGBUnitTypeConverter at priority 894.
            LightweightProperty rgbUnit = LightweightPropertyHelper.CreateProperty ("RGBUnit", Utilities.GetLocalizedString ("RGB Unit"), m_intType, PointCloudImportProperty.RGBUnit, 894, pptMainCategory, false);
            ECPropertyPane.SetExtendedType (rgbUnit, pptRGBUnitCategory);
            SetExtendedTypeTypeConverter (pptRGBUnitCategory, typeof (RGBUnitTypeConverter));
            propertiesClassIn.Add (rgbUnit);
            
            // IntensityUnit
            IECInstance pptIntensityUnitCategory = PointCloudImportPropertyPane.CreateExtendedType ("IntensityUnit");
            
            // Follows the same pattern with IntensityUnitTypeConverter at priority 893.
            LightweightProperty intensityUnit = LightweightPropertyHelper.CreateProperty ("IntensityUnit", Utilities.GetLocalizedString ("Intensity Unit"), m_intType, PointCloudImportProperty.IntensityUnit, 893, pptMainCategory, false);
            ECPropertyPane.SetExtendedType (intensityUnit, pptIntensityUnitCategory);
            SetExtendedTypeTypeConverter (pptIntensityUnitCategory, typeof (IntensityUnitTypeConverter));
            propertiesClassIn.Add (intensityUnit);
            
            // Compression
            IECInstance pptCompressionCategory = PointCloudImportPropertyPane.CreateExtendedType ("Compression");

            // Follows the same pattern with CompressionTypeConverter. Priority 891 places it after
            // NormalizeIntensities at 892.
            LightweightProperty compression = LightweightPropertyHelper.CreateProperty ("Compression", Utilities.GetLocalizedString ("Compression"), m_intType, PointCloudImportProperty.Compression, 891, pptMainCategory, false);
            ECPropertyPane.SetExtendedType (compression, pptCompressionCategory);
            SetExtendedTypeTypeConverter (pptCompressionCategory, typeof (CompressionTypeConverter));
            propertiesClassIn.Add (compression);
          
            // Spatial Filter
            LightweightProperty spatialFilter = LightweightPropertyHelper.CreateProperty ("SpatialFilter", Utilities.GetLocalizedString ("Spatial Filtering"), m_boolType, PointCloudImportProperty.SpatialFilter, 889, pptMainCategory, false);
            // Shows the boolean as localized Enabled or Disabled instead of Yes or No.
            ECPropertyPane.SetBooleanDisplayStrings (spatialFilter, Utilities.GetLocalizedString ("Enabled"), Utilities.GetLocalizedString ("Disabled"));
            // Marked as requiring a reload when it changes, like the geographic entries below.
            ECPropertyPane.SetRequiresReload (spatialFilter);
            propertiesClassIn.Add (spatialFilter);

            // Double value with priority 888, directly below the spatial filter toggle at 889,
            // shown with the DOUBLE_NO_LABEL extended type.
            LightweightProperty spatialSpacing = LightweightPropertyHelper.CreateProperty ("SpatialSpacing", Utilities.GetLocalizedString ("Spatial Spacing"), m_doubleType, PointCloudImportProperty.SpatialSpacing, 888, pptMainCategory, false);
            ECPropertyPane.SetExtendedType (spatialSpacing, PropertyExtendedType.DOUBLE_NO_LABEL);
            propertiesClassIn.Add (spatialSpacing);

            // ImportRGB
            LightweightProperty importRGB = LightweightPropertyHelper.CreateProperty ("ImportRGB", Utilities.GetLocalizedString ("Import RGB"), m_boolType, PointCloudImportProperty.ImportRGB, 899, pptMainCategory, false);
            // The four import toggles take priorities 899, 898, 897 and 896, which places them
            // above the unit entries.
            ECPropertyPane.SetBooleanDisplayStrings (importRGB, Utilities.GetLocalizedString ("Yes"), Utilities.GetLocalizedString ("No"));
            propertiesClassIn.Add (importRGB);
            
            // ImportIntensities
            LightweightProperty importIntensities = LightweightPropertyHelper.CreateProperty ("ImportIntensities", Utilities.GetLocalizedString ("Import Intensities"), m_boolType, PointCloudImportProperty.ImportIntensities, 898, pptMainCategory, false);
            ECPropertyPane.SetBooleanDisplayStrings (importIntensities, Utilities.GetLocalizedString ("Yes"), Utilities.GetLocalizedString ("No"));
            propertiesClassIn.Add (importIntensities);
            
            // ImportNormals
            LightweightProperty importNormals = LightweightPropertyHelper.CreateProperty ("ImportNormals", Utilities.GetLocalizedString ("Import Normals"), m_boolType, PointCloudImportProperty.ImportNormals, 897, pptMainCategory, false);
            ECPropertyPane.SetBooleanDisplayStrings (importNormals, Utilities.GetLocalizedString ("Yes"), Utilities.GetLocalizedString ("No")); 
            propertiesClassIn.Add (importNormals);
            
            // ImportClassification
            LightweightProperty importClassification = LightweightPropertyHelper.CreateProperty ("ImportClassification", Utilities.GetLocalizedString ("Import Classification"), m_boolType, PointCloudImportProperty.ImportClassification, 896, pptMainCategory, false);
            ECPropertyPane.SetBooleanDisplayStrings (importClassification, Utilities.GetLocalizedString ("Yes"), Utilities.GetLocalizedString ("No"));
            propertiesClassIn.Add (importClassification);

            // GenerateNormals 
            LightweightProperty generateNormals = LightweightPropertyHelper.CreateProperty ("GenerateNormals", Utilities.GetLocalizedString ("Generate Normals"), m_boolType, PointCloudImportProperty.GenerateNormals, 890, pptMainCategory, false);
            // GenerateNormals has priority 890, so it follows Compression at 891 rather than
            // sitting with the other normal options.
            ECPropertyPane.SetBooleanDisplayStrings (generateNormals, Utilities.GetLocalizedString ("Yes"), Utilities.GetLocalizedString ("No")); 
            propertiesClassIn.Add (generateNormals);            
            
            // ForceIntensityNormalization
            LightweightProperty normalizeIntensity = LightweightPropertyHelper.CreateProperty ("NormalizeIntensities", Utilities.GetLocalizedString ("Normalize Intensities"), m_boolType, PointCloudImportProperty.NormalizeIntensities, 892, pptMainCategory, false);
            // NormalizeIntensities has priority 892, between IntensityUnit at 893 and Compression
            // at 891.
            ECPropertyPane.SetBooleanDisplayStrings (normalizeIntensity, Utilities.GetLocalizedString ("Yes"), Utilities.GetLocalizedString ("No")); 
            propertiesClassIn.Add (normalizeIntensity);
     
            // The RspReflectanceScale value is exposed under the name ReflectanceScale. Its
            // priority of 787 is the lowest in the category, below the intensity source at 788 and
            // the data source at 789.
            LightweightProperty reflectanceScale = LightweightPropertyHelper.CreateProperty ("ReflectanceScale", Utilities.GetLocalizedString ("Reflectance Scale"), m_doubleType, PointCloudImportProperty.RspReflectanceScale, 787, pptMainCategory, false);
            ECPropertyPane.SetExtendedType (reflectanceScale, PropertyExtendedType.DOUBLE_NO_LABEL);
            propertiesClassIn.Add (reflectanceScale);

            IECInstance pptReflectanceSourceCategory = PointCloudImportPropertyPane.CreateExtendedType ("RspIntensitySource");
            // The RspIntensitySource value is exposed as IntensitySource, with
            // RspIntensitySourceConverter set on its extended type.
            LightweightProperty reflectanceSource = LightweightPropertyHelper.CreateProperty("IntensitySource", Utilities.GetLocalizedString("Intensity Source"), m_intType, PointCloudImportProperty.RspIntensitySource, 788, pptMainCategory, false);
            ECPropertyPane.SetExtendedType (reflectanceSource, pptReflectanceSourceCategory);
            SetExtendedTypeTypeConverter (pptReflectanceSourceCategory, typeof (RspIntensitySourceConverter));
            propertiesClassIn.Add (reflectanceSource);

            IECInstance pptDataSourceCategory = PointCloudImportPropertyPane.CreateExtendedType ("RspDataSource");                 
            // The RspDataSource value is exposed as DataSource, with RspDataSourceConverter set on
            // its extended type.
            LightweightProperty dataSource = LightweightPropertyHelper.CreateProperty ("DataSource", Utilities.GetLocalizedString ("Data Source"), m_intType, PointCloudImportProperty.RspDataSource, 789, pptMainCategory, false);
            ECPropertyPane.SetExtendedType (dataSource, pptDataSourceCategory);
            SetExtendedTypeTypeConverter (pptDataSourceCategory, typeof (RspDataSourceConverter));
            propertiesClassIn.Add (dataSource);
            }
    
        void FillGcsCategory (LightweightClass propertiesClassIn)
            {
            // Stored in a field because the struct getters below place their name and description
            // members in this same category.
            m_gcsCat = PointCloudImportPropertyPane.CreateCategory ("GCS", Utilities.GetLocalizedString ("Geographic Information"), null, 1, true);
                        
            // Reproject is a Yes or No toggle at priority 699, marked as requiring a reload.
            LightweightProperty enableReprojection = LightweightPropertyHelper.CreateProperty ("Reproject", Utilities.GetLocalizedString ("Reproject"), m_boolType, PointCloudImportProperty.Reproject, 699, m_gcsCat, false);
            ECPropertyPane.SetBooleanDisplayStrings (enableReprojection, Utilities.GetLocalizedString ("Yes"), Utilities.GetLocalizedString ("No"));
            propertiesClassIn.Add (enableReprojection);
            ECPropertyPane.SetRequiresReload (enableReprojection);

            String geoSrcStr = Utilities.GetLocalizedString ("Geocoding Source");
            // Struct-valued property whose members come from GeoCodingStructSrc. That getter reads
            // m_gcsCat, which was assigned at the top of this method.
            LightweightProperty geoSrc = LightweightPropertyHelper.CreateProperty ("Geocoding", geoSrcStr, this.GeoCodingStructSrc, PointCloudImportProperty.GeocodingSrc, 698, m_gcsCat, false);       
            propertiesClassIn.Add (geoSrc);
            ECPropertyPane.SetRequiresReload (geoSrc);
           
            String geoDstStr = Utilities.GetLocalizedString ("Geocoding Destination");
            // The destination struct property uses priority 694, below the source at 698. Its
            // members take 692 and 691, below the source's 696 and 695.
            LightweightProperty geoDst = LightweightPropertyHelper.CreateProperty ("GeocodingDst", geoDstStr, this.GeoCodingStructDst, PointCloudImportProperty.GeocodingDst, 694, m_gcsCat, false);
                    propertiesClassIn.Add (geoDst);
            ECPropertyPane.SetRequiresReload (geoDst);
            }
        
        void SetStringDelegate (object instanceDataIn, object propertyDataIn, int arrayIndex, IECPropertyValue propValueIn, String valueIn)
            {
            }
            
        /// <summary>
        /// Builds the source geocoding struct on first access and returns the same class
        /// afterwards. It holds a GCS name entry and a description entry.
        /// </summary>
        private LightweightClass GeoCodingStructSrc 
            {
            get
                {
                if (null == m_geocodingStructSrc)
                    {
                    m_geocodingStructSrc = new LightweightClass ("Geocoding", true);    // true == struc
                 
                    // The name entry gets its own extended type carrying GCSNameEditor as its
                    // WinForms UI editor, so the value is edited through that editor.
                    LightweightProperty name = LightweightPropertyHelper.CreateStringProperty ("PointCloudGCSName", Utilities.GetLocalizedString ("Name"), m_stringType, PointCloudImportProperty.NameSrc, 696, m_gcsCat, false);
                
                    IECInstance pointCloudGCSNameType = ECPropertyPane.CreateExtendedType ("PointCloudGCSName");
                    ECPropertyPane.SetExtendedType (name, pointCloudGCSNameType);
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor (pointCloudGCSNameType, typeof (GCSNameEditor));
                    ECPropertyPane.SetRequiresReload (name);
                    
                    m_geocodingStructSrc.Add (name);
                    
                    String descriptionStr = Utilities.GetLocalizedString ("Description");
                    // Description entry at priority 695. It differs from the name entry in its
                    // final argument, true instead of false.
                    LightweightProperty description = LightweightPropertyHelper.CreateProperty ("Description", Utilities.GetLocalizedString ("Description"), m_stringType, PointCloudImportProperty.DescriptionSrc, 695, m_gcsCat, true);
                    ECPropertyPane.SetRequiresReload (description);
                
                    m_geocodingStructSrc.Add (description);
                    }
                    
                return m_geocodingStructSrc;
                }
            }  
                  
        /// <summary>
        /// Mirrors GeoCodingStructSrc for the destination, with distinct struct and property names
        /// so the two structs stay separate.
        /// </summary>
        private LightweightClass GeoCodingStructDst 
            {
            get
                {
                if (null == m_geocodingStructDst)
                    {
                    m_geocodingStructDst = new LightweightClass ("GeocodingDest", true);    // true == struc
                 
                    LightweightProperty name = LightweightPropertyHelper.CreateStringProperty ("PointCloudGCSNameDst", Utilities.GetLocalizedString ("Name"), m_stringType, PointCloudImportProperty.NameDst, 692, m_gcsCat, false);
                
                    IECInstance pointCloudGCSNameType = ECPropertyPane.CreateExtendedType ("PointCloudGCSNameDst");
                    ECPropertyPane.SetExtendedType (name, pointCloudGCSNameType);
                    // The destination name uses GCSNameEditorDestination instead of GCSNameEditor.
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor (pointCloudGCSNameType, typeof (GCSNameEditorDestination));
                    ECPropertyPane.SetRequiresReload (name);
                    
                    m_geocodingStructDst.Add (name);
                    
                    String descriptionDstStr = Utilities.GetLocalizedString ("DescriptionDst");
                    LightweightProperty description = LightweightPropertyHelper.CreateProperty ("DescriptionDst", Utilities.GetLocalizedString ("Description"), m_stringType, PointCloudImportProperty.DescriptionDst, 691, m_gcsCat, true);
                    ECPropertyPane.SetRequiresReload (description);
                
                    m_geocodingStructDst.Add (description);
                    }
                                        
                return m_geocodingStructDst;
                }   
              
            }
        }

    /// <summary>
    /// View flags editor for point clouds. It maps each selected property value to the point cloud
    /// element behind it.
    /// </summary>
    public class PointCloudViewFlagsTypeEditor : ViewFlagsTypeEditor
        {
        public PointCloudViewFlagsTypeEditor ()
            {
            }

        /// <summary>
        /// Returns null unless the value is an IECPropertyValue whose instance is a
        /// LightweightInstance holding a PointCloudElement; any failed cast along the way gives
        /// null.
        /// </summary>
        private static Bentley.Internal.MicroStation.Elements.PointCloudElement CloudOf (object current)
            {
            IECPropertyValue value = current as IECPropertyValue;
            Bentley.ECObjects.Lightweight.LightweightInstance instance = null == value ? null : value.Instance as Bentley.ECObjects.Lightweight.LightweightInstance;
            return null == instance ? null : instance.InstanceData as Bentley.Internal.MicroStation.Elements.PointCloudElement;
            }

        /// <summary>The views the first selected point cloud displays in.</summary>
        protected override void GetViewFlags (bool[] flags, System.Collections.IEnumerator enumerator)
            {
            // The caller positions the enumerator, and this method does not advance it. Only the
            // current element is read.
            Bentley.Internal.MicroStation.Elements.PointCloudElement cloud = CloudOf (enumerator.Current);
            // Copies the shorter of the two lengths. For example, 8 flags and 10 views copy 8, and
            // 10 flags and 8 views leave flags 8 and 9 as they were.
            if (null != cloud)
                Array.Copy (cloud.Views, flags, Math.Min (flags.Length, cloud.Views.Length));
            }

        /// <summary>Gives every selected point cloud, from the enumerator's current one on, these view flags.</summary>
        protected override void SetViewFlags (bool[] flags, System.Collections.IEnumerator enumerator)
            {
            // The do-while handles the current item before calling MoveNext, so the item the
            // caller already positioned on is not skipped. Items that are not point clouds are
            // passed over.
            do
                {
                Bentley.Internal.MicroStation.Elements.PointCloudElement cloud = CloudOf (enumerator.Current);
                if (null != cloud)
                    Array.Copy (flags, cloud.Views, Math.Min (flags.Length, cloud.Views.Length));
                }
            while (enumerator.MoveNext ());
            }
        }

    /// <summary>
    /// Editor declared as modal and without value painting.
    /// </summary>
    public class UserMetadataEditor : ECPropertyUITypeEditor
        {
        public UserMetadataEditor ()
            {
            }

        /// <summary>
        /// Modal style, so the grid offers a button that opens a dialog rather than a drop-down.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
            {
            return UITypeEditorEditStyle.Modal;
            }

        /// <summary>
        /// No small preview is painted beside the value, so PaintValue has nothing to draw.
        /// </summary>
        public override bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            return false;
            }

        public override void PaintValue (PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            }
        }

    /// <summary>
    /// Drop-down editor for integer values chosen on a panel with low, medium and high icons.
    /// Subclasses supply the icon names, the label, and how the value is read from and written to
    /// the selected items.
    /// </summary>
    public abstract class GenericSliderEditor : ECPropertyUITypeEditor
        {
        /// <summary>
        /// Value read when the drop-down opens. Escape restores it, so cancelling writes back the
        /// unchanged value.
        /// </summary>
        protected int                           m_initialValue;
        /// <summary>
        /// Service obtained in EditValue and kept so the panel event handlers can close the
        /// drop-down.
        /// </summary>
        protected IWindowsFormsEditorService    m_edSvc;

        protected abstract string GetLowIconName ();
        protected abstract string GetMedIconName ();
        protected abstract string GetHighIconName ();
        protected abstract string GetLabelName ();
        protected abstract int GetValue (IEnumerator enumerator);
        protected abstract void SetValue (IEnumerator enumerator, int value);

        public GenericSliderEditor ()
            {
            }

        /// <summary>
        /// Closing the drop-down makes DropDownControl in EditValue return, after which the panel's
        /// selected value is read.
        /// </summary>
        protected virtual void OnAccept (object sender, EventArgs e)
            {
            m_edSvc.CloseDropDown ();
            }

        protected virtual void OnCancel (object sender, EventArgs e)
            {
            // Resets the panel to the initial value before closing. The value read after
            // DropDownControl then equals the starting value, and SetValue writes that back.
            GenericSliderDropDownPanel panel = sender as GenericSliderDropDownPanel;
            if (null != panel)
                panel.SelectedValue = m_initialValue;

            OnAccept (sender, e);
            }

        public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
            {
            return UITypeEditorEditStyle.DropDown;
            }

        /// <summary>
        /// Reads the first selected item's value, shows the panel, and writes the chosen value to
        /// the selection. If there is no instance or no editor service, the incoming value is
        /// returned untouched.
        /// </summary>
        public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            if (null == propertyValue.Instance)
                return value;

            m_edSvc = provider.GetService (typeof (IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (null == m_edSvc)
                return value;

            // MoveNext places the enumerator on the first item, so GetValue reads that item. The
            // same enumerator, still there, is later passed to SetValue.
            IEnumerator enumerator = propertyDescriptor.GetEnumerator ();
            enumerator.MoveNext ();
            m_initialValue = GetValue (enumerator);

            int selectedValue;
            // The using block disposes the panel once its selected value has been copied out.
            using (GenericSliderDropDownPanel panel = new GenericSliderDropDownPanel (GetLowIconName (), GetMedIconName (), GetHighIconName (), GetLabelName ()))
                {
                panel.SelectedValue = m_initialValue;
                // Choosing an item and pressing Enter both accept; Escape cancels through
                // OnCancel, which restores the initial value and then accepts.
                panel.ItemSelected  += new EventHandler (OnAccept);
                panel.EnterPressed  += new EventHandler (OnAccept);
                panel.EscapePressed += new EventHandler (OnCancel);

                // Blocks until one of the handlers above closes the drop-down.
                m_edSvc.DropDownControl (panel);
                selectedValue = panel.SelectedValue;
                }

            // Writes the chosen value even when it equals the initial one. The return value
            // becomes the grid's new value.
            SetValue (enumerator, selectedValue);
            return selectedValue;
            }

        public override bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            return false;
            }

        public override void PaintValue (PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            }
        }

    public partial class DensityEditor : GenericSliderEditor
        {
        public DensityEditor ()
            {
            }

        /// <summary>
        /// Icon names are routed through virtual methods, so a subclass can change the icons
        /// without overriding the slider hooks.
        /// </summary>
        protected override string GetLowIconName ()
            {
            return GetLowDensityIconName ();
            }

        protected override string GetMedIconName ()
            {
            return GetMedDensityIconName ();
            }

        protected override string GetHighIconName ()
            {
            return GetHighDensityIconName ();
            }

        protected override string GetLabelName ()
            {
            // The panel label is the fixed text Density.
            return "Density";
            }

        /// <summary>
        /// The slider hooks read and write density through GetDensity and SetDensity, passing the
        /// enumerator as EditValue positioned it.
        /// </summary>
        protected override int GetValue (IEnumerator enumerator)
            {
            return GetDensity (enumerator);
            }

        protected override void SetValue (IEnumerator enumerator, int value)
            {
            SetDensity (enumerator, value);
            }

        /// <summary>
        /// Default density icon names; subclasses may override these three methods.
        /// </summary>
        protected virtual string GetLowDensityIconName ()
            {
            return "PointCloudDensityLow";
            }

        protected virtual string GetMedDensityIconName ()
            {
            return "PointCloudDensityMed";
            }

        protected virtual string GetHighDensityIconName ()
            {
            return "PointCloudDensityHigh";
            }
        }

    /// <summary>
    /// Density editor for export that inherits all behaviour, icons and label from DensityEditor
    /// unchanged.
    /// </summary>
    public class ExportDensityEditor : DensityEditor
        {
        public ExportDensityEditor ()
            {
            }
        }
    }
