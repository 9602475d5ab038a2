/*
 * Describes raster "save as" settings to an EC property pane so the user can edit an
 * MRasterSaveAsSettings object. On the first SetRasterSaveAsSettings call a lightweight class
 * named "SaveAsSettings" is built once. FillProperties fills it with three categories: Format,
 * Options and Geographic Information. The geographic category embeds a struct class built lazily
 * by GeocodingStruct. After that, each call wraps the given settings object in a new instance of
 * that class and hands a one-instance list set to the pane. Custom extended types attach type
 * converters or editors, and SetRequiresReload is called on properties whose changes can affect
 * other values.
 */
using System;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Properties;

namespace Bentley.RasterManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class SaveAsPropertyPane : ECPropertyPane
    {
        #region Private Member Variables
        /// <summary>
        /// Null until the first SetRasterSaveAsSettings call. After that the class is reused for
        /// every later settings object.
        /// </summary>
        private LightweightClass            m_ECClass;
        /// <summary>
        /// Built on first read of GeocodingStruct, which happens during FillGeoCategory.
        /// </summary>
        private LightweightClass            m_geocodingStruct = null;

        /// <summary>
        /// The property helpers take these type objects. They must be set before FillProperties
        /// runs, because it reads them.
        /// </summary>
        private LightweightInt32Type        m_intType;
        private LightweightStringType       m_stringType;
        private LightweightElementColorType m_colorType;
        private LightweightBooleanType      m_boolType;

        private ReadOnlyDelegate            m_propertyReadOnlyDelegate;
        private IsNullDelegate              m_propertyNullDelegate;

        /// <summary>
        /// Reused across calls and cleared each time, so the pane only ever shows the latest
        /// settings object.
        /// </summary>
        private ECInstanceListSet           m_instanceListSet;
        /// <summary>
        /// Decides whether FileType is created read-only. It is read only once, when the class is
        /// first built, so changing it later has no effect on the existing class.
        /// </summary>
        private bool                        m_AllowFileTypeChange;
        #endregion

        /// <summary>
        /// The class and its properties are built once, so any later call only swaps the instance.
        /// </summary>
        public void SetRasterSaveAsSettings(MRasterSaveAsSettings mRasterSaveAsSettings)
        {

            if (null == m_ECClass)
            {
                m_ECClass = new LightweightClass("SaveAsSettings");
                FillProperties();
                // Hides null-valued properties of the top-level class. The geocoding struct gets
                // the same setting separately.
                SetDontShowNullProperties(this.m_ECClass);
            }

            if(null == m_instanceListSet)
                m_instanceListSet = new ECInstanceListSet();
            else
                m_instanceListSet.Clear();

            // The settings object is passed to CreateInstance and also kept as ReferenceObject, so
            // the instance and the pane stay linked to that object.
            IECInstance     rasterSaveAsSettingsInstance	= m_ECClass.CreateInstance(mRasterSaveAsSettings);
            rasterSaveAsSettingsInstance.ReferenceObject	= mRasterSaveAsSettings;
            ECInstanceList  list						    = new ECInstanceList();
            list.Add(rasterSaveAsSettingsInstance);
            m_instanceListSet.Add(list);

            // Sets the list set on the pane, holding exactly one list that holds one instance.
            SetInstanceListSet(this.m_instanceListSet);

        }       

        /// <summary>
        /// Builds the RasterGeocoding struct class on first access and caches it. Its three members
        /// are TakeGCSFrom, GCSName and GCSDescription.
        /// </summary>
        private LightweightClass GeocodingStruct
        {
            get
            {
                if (null == m_geocodingStruct)
                {
                    // Uses the same name, label and priority 300 as the category made in
                    // FillGeoCategory.
                    IECInstance category = CreateCategory("GeographicInformation", RasterManager.GetLocalizedString("Geographic Information"), null, 300);

                    //create the RasterGeocoding struct
                    m_geocodingStruct = new LightweightClass("RasterGeocoding", true);

                    //Create TakeGCSFrom property
                    LightweightProperty takeGCSFromProperty = LightweightPropertyHelper.CreateProperty("TakeGCSFrom", RasterManager.GetLocalizedString("TakeGCSFrom"),
                        m_intType, SelectorSaveAsProperty.TakeGCSFrom, 298, category, false);

                    // TakeGCSFrom is an int shown through RasterGCSInputSourceTypeConverter. Its
                    // value can change the GCS fields, so SetRequiresReload is called on it.
                    IECInstance rgIputExtType = CreateExtendedType("RasterGCSInputSource");
                    SetExtendedType(takeGCSFromProperty, rgIputExtType);
                    SetExtendedTypeTypeConverter(rgIputExtType, typeof(RasterGCSInputSourceTypeConverter));
                    SetRequiresReload(takeGCSFromProperty);

                    this.m_geocodingStruct.Add(takeGCSFromProperty);

                    //Create GCSName property
                    LightweightProperty gcsProperty = LightweightPropertyHelper.CreateStringProperty("GCSName", RasterManager.GetLocalizedString("GCSName"),
                        m_stringType, SelectorSaveAsProperty.GCSName, 297, category, false);

                    // GCSName is edited through the SaveAsGCSNameEditor dialog rather than typed
                    // in as plain text.
                    IECInstance nameExtType = CreateExtendedType("SaveAsGCSName");
                    SetExtendedType(gcsProperty, nameExtType);
                    SetExtendedTypeWinFormUIEditor(nameExtType, typeof(SaveAsGCSNameEditor));
                    SetRequiresReload(gcsProperty);

                    this.m_geocodingStruct.Add(gcsProperty);

                    // The final argument true makes GCSDescription read-only, so it is only shown.
                    this.m_geocodingStruct.Add(LightweightPropertyHelper.CreateStringProperty("GCSDescription", RasterManager.GetLocalizedString("GCSDescription"),
                        m_stringType, SelectorSaveAsProperty.GCSDescription, 296, category, true));

                    SetDontShowNullProperties(this.m_geocodingStruct);
                }

                return m_geocodingStruct;
            }
        }

        /// <summary>
        /// Order matters: FillGeoCategory triggers GeocodingStruct, which needs m_intType and
        /// m_stringType to be set already.
        /// </summary>
        private void FillProperties()
        {
            FillFormatCategory();
            FillOptionsCategory();
            FillGeoCategory();
        }

        /// <summary>
        /// The Format category (priority 500) holds FileType, ColorMode, Compression and Tiled. The
        /// first three are int values shown through their own type converters.
        /// </summary>
        private void FillFormatCategory()
        {
            IECInstance formatCategory = CreateCategory("Format", RasterManager.GetLocalizedString("Format"), null, 500);

            //Create File Type Property
            bool readOnly;
            // Works out to readOnly = !m_AllowFileTypeChange. For example, false makes FileType
            // read-only.
            if(m_AllowFileTypeChange == true)
                readOnly = false;
            else
                readOnly = true;
            LightweightProperty fileTypeProperty = LightweightPropertyHelper.CreateProperty("FileType", RasterManager.GetLocalizedString("File Type"),
                m_intType, SelectorSaveAsProperty.FileType, 499, formatCategory, readOnly);

            IECInstance fileTypeExtType = CreateExtendedType("SaveAsFileType");
            SetExtendedType(fileTypeProperty, fileTypeExtType); 
            SetExtendedTypeTypeConverter(fileTypeExtType, typeof(FileTypeTypeConverter));
            // Changing the file type can change which color modes and compressions make sense, so
            // the property is set to reload.
            SetRequiresReload(fileTypeProperty);

            this.m_ECClass.Add(fileTypeProperty);

            //Create Color Mode property
            LightweightProperty colorModeProperty = LightweightPropertyHelper.CreateProperty("ColorMode", RasterManager.GetLocalizedString("Color Mode"),
                m_intType, SelectorSaveAsProperty.ColorMode, 498, formatCategory, false);

            IECInstance colorExtType = CreateExtendedType("SaveAsColorMode");
            SetExtendedType(colorModeProperty, colorExtType);
            SetExtendedTypeTypeConverter(colorExtType, typeof(ColorModeTypeConverter));
            SetRequiresReload(colorModeProperty);

            this.m_ECClass.Add(colorModeProperty);

            //Create Compression Property
            LightweightProperty compressionProperty = LightweightPropertyHelper.CreateProperty("Compression", RasterManager.GetLocalizedString("Compression"),
                m_intType, SelectorSaveAsProperty.Compression, 497, formatCategory, false);

            IECInstance compressionExtType = CreateExtendedType("SaveAsCompression");
            SetExtendedType(compressionProperty, compressionExtType);
            SetExtendedTypeTypeConverter(compressionExtType, typeof(CompressionTypeConverter));
            SetRequiresReload(compressionProperty);

            this.m_ECClass.Add(compressionProperty);

            //Create tiled property
            LightweightProperty tiledProperty = LightweightPropertyHelper.CreateProperty("Tiled", RasterManager.GetLocalizedString("Tiled"),
                m_boolType, SelectorSaveAsProperty.Tiled, 396, formatCategory, false);

            // Tiled gets Yes/No display strings. Unlike its siblings, SetRequiresReload is not
            // called on it.
            SetBooleanDisplayStrings(tiledProperty, RasterManager.GetLocalizedString("Yes"), RasterManager.GetLocalizedString("No"));
            this.m_ECClass.Add(tiledProperty);
        }

        /// <summary>
        /// The Options category (priority 400) holds Resampled, Reprojected, BackgroundColor and
        /// NumberOfColors.
        /// </summary>
        private void FillOptionsCategory()
        {
            IECInstance optionsCategory = CreateCategory("Options", RasterManager.GetLocalizedString("Options"), null, 400);

            //Create Resampled Property
            LightweightProperty resampledProperty = LightweightPropertyHelper.CreateProperty("Resampled", RasterManager.GetLocalizedString("Resampled"),
                m_boolType, SelectorSaveAsProperty.Resampled, 399, optionsCategory, false);

            SetBooleanDisplayStrings(resampledProperty, RasterManager.GetLocalizedString("Yes"), RasterManager.GetLocalizedString("No"));
            SetRequiresReload(resampledProperty);
            this.m_ECClass.Add(resampledProperty);

            //Create reprojected Property
            LightweightProperty reprojectedProperty = LightweightPropertyHelper.CreateProperty("Reprojected", RasterManager.GetLocalizedString("Reprojected"),
                m_boolType, SelectorSaveAsProperty.Reprojected, 398, optionsCategory, false);

            SetBooleanDisplayStrings(reprojectedProperty, RasterManager.GetLocalizedString("Yes"), RasterManager.GetLocalizedString("No"));
            SetRequiresReload(reprojectedProperty);
            this.m_ECClass.Add(reprojectedProperty);

            //Create BackgroundColor property
            LightweightProperty backgroundProperty = LightweightPropertyHelper.CreateProperty("BackgroundColor", RasterManager.GetLocalizedString("Background"),
                m_colorType, SelectorSaveAsProperty.BackgroundColor, 395, optionsCategory, false);

            // Uses the pane's built-in ElementColor extended type rather than a custom one.
            SetExtendedType(backgroundProperty, ECPropertyPane.PropertyExtendedType.ElementColor);
            this.m_ECClass.Add(backgroundProperty);

            //Create NumberOfColors Property
            LightweightProperty numberColorsProperty = LightweightPropertyHelper.CreateProperty("NumberOfColors", RasterManager.GetLocalizedString("Number of Colors"),
                            m_intType, SelectorSaveAsProperty.NumberOfColors, 397, optionsCategory, false);


            // Sets the range bounds to 2 through 256 for the color count.
            numberColorsProperty.MinimumValue = 2;
            numberColorsProperty.MaximumValue = 256;//2^8 the max number of colors allowed to save as


            this.m_ECClass.Add(numberColorsProperty);

        }

        /// <summary>
        /// The Geographic Information category (priority 300) holds the Geocoding struct property
        /// and the SisterFile int.
        /// </summary>
        private void FillGeoCategory()
        {
            IECInstance gcCategory = CreateCategory("GeographicInformation", RasterManager.GetLocalizedString("Geographic Information"), null, 300);

            //Create Geocoding Property
            LightweightProperty geocodingProperty = LightweightPropertyHelper.CreateProperty("Geocoding", RasterManager.GetLocalizedString("Geocoding"),
                            GeocodingStruct, SelectorSaveAsProperty.Geocoding, 299, gcCategory, false);

            IECInstance geocodingExtType = CreateExtendedType("SaveAsGeocoding");
            SetExtendedType(geocodingProperty, geocodingExtType);
            SetRequiresReload(geocodingProperty);

            this.m_ECClass.Add(geocodingProperty);

            //Create Sister File Property
            LightweightProperty sisterFileProperty = LightweightPropertyHelper.CreateProperty("SisterFile", RasterManager.GetLocalizedString("Sister File"),
                            m_intType, SelectorSaveAsProperty.SisterFile, 265, gcCategory, false);

            IECInstance sfExtType = CreateExtendedType("SaveAsSisterFile");
            SetExtendedType(sisterFileProperty, sfExtType); 
            // SisterFile is an int value shown through SisterFileTypeConverter.
            SetExtendedTypeTypeConverter(sfExtType, typeof( SisterFileTypeConverter));
            SetRequiresReload(sisterFileProperty);

            this.m_ECClass.Add(sisterFileProperty);
        }

    }
}
