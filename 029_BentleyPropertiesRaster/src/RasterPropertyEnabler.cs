using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Lightweight;
using Bentley.Properties.Raster;

namespace Bentley.Properties.Raster
{
    ///<summary>
    /// Concrete Instantiation of an Element Property Enabler for Raster Elements
    ///</summary>
    [Bentley.Properties.InstanceOnLoad]
    public partial class RasterPropertyEnabler : BaseElementPropertyEnabler
        {
        /// <summary>
        /// Change handler handed to the ChangeHandlerManager during the first build of
        /// RasterPropertiesClass. It stays null if no manager is returned at that moment, and the
        /// null check in that getter keeps it from being created or registered twice.
        /// </summary>
        private RasterChangeHandler                 m_changeHandler;
        /// <summary>
        /// Schema created on the first read of Schema and returned unchanged afterwards; it holds
        /// the one RasterProperties class that GetProperties also instantiates from.
        /// </summary>
        private ECObjects.Schema.IECSchema          m_schema = null;
        /// <summary>
        /// Cached RasterProperties class, null until RasterPropertiesClass is first read. That
        /// first read fills it with every category's properties in a single pass and attaches its
        /// class-level delegates.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass m_rasterPropertiesClass = null;
        /// <summary>
        /// This and the following struct fields cache nested classes that the getters below build
        /// on first use. FillGeometryCategory reads most of them, so they are normally built as a
        /// side effect of building RasterPropertiesClass and then reused unchanged.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass m_resolutionStruct = null;
        private ECObjects.Lightweight.LightweightClass m_pixelsizeStruct = null;
        private ECObjects.Lightweight.LightweightClass m_dimensionStruct = null;
        private ECObjects.Lightweight.LightweightClass m_pixelsStruct = null;
        private ECObjects.Lightweight.LightweightClass m_transparentStruct = null;
        private ECObjects.Lightweight.LightweightClass m_worldFileStruct = null;
        private ECObjects.Lightweight.LightweightClass m_geocodingStruct = null;
        private ECObjects.Lightweight.LightweightClass m_cornersStruct = null;
        private ECObjects.Lightweight.LightweightClass m_vectorsStruct = null;
        private ECObjects.Lightweight.LightweightClass m_scaleFactorStruct = null;
        /// <summary>
        /// Delegate objects created once in the constructor and assigned to many value types, so
        /// all properties using one of them share a single instance. The geoRef delegates mostly
        /// serve geometry and geocoding values, the plain pair serves image, color, display and
        /// Bing Maps values, and the binary null delegate serves brightness, contrast, the three
        /// colors, background index, print inversion and gamma.
        /// </summary>
        private ECObjects.Lightweight.ReadOnlyDelegate m_geoRefPropertyReadOnlyDelegate;
        private ECObjects.Lightweight.ReadOnlyDelegate m_propertyReadOnlyDelegate;
        private ECObjects.Lightweight.IsNullDelegate m_geoRefPropertyNullDelegate;
        private ECObjects.Lightweight.IsNullDelegate m_propertyNullDelegate;
        private ECObjects.Lightweight.IsNullDelegate m_binaryPropertyNullDelegate;

        ///<summary>
        /// Public constructor for RasterPropertyEnabler instance on load
        ///</summary>
        public RasterPropertyEnabler() : base("RasterPropertyEnabler", "Raster Properties")
            {
            // All five delegates are wrapped here, before any property class exists, because the
            // Fill methods and struct getters copy these fields into value types; a class built
            // before these assignments would receive null delegates.
            m_geoRefPropertyReadOnlyDelegate    = new ECObjects.Lightweight.ReadOnlyDelegate(GeoRefPropertyReadOnlyDelegate);
            m_propertyReadOnlyDelegate          = new ECObjects.Lightweight.ReadOnlyDelegate(PropertyReadOnlyDelegate);
            m_geoRefPropertyNullDelegate        = new ECObjects.Lightweight.IsNullDelegate(GeoRefPropertyNullDelegate);
            m_propertyNullDelegate              = new ECObjects.Lightweight.IsNullDelegate(PropertyNullDelegate);
            m_binaryPropertyNullDelegate        = new ECObjects.Lightweight.IsNullDelegate(BinaryPropertyNullDelegate);

            // Registration hands the new instance to PropertyManager.Instance while no property
            // class exists yet; the classes and schema are built later, on the first read of
            // Schema or RasterPropertiesClass, so construction does no localization or class
            // building.
            PropertyManager.Instance.AddElementPropertyEnabler (this);
            }

        /// <summary>
        /// Adds every top-level raster property to the given class by running the five category
        /// fillers in turn. The RasterPropertiesClass getter calls it once on a freshly created
        /// class; calling it again on the same class would call Add a second time for every
        /// property.
        /// </summary>
        private void FillProperties (ECObjects.Lightweight.LightweightClass propertiesClassIn)
            {
            // Bing Maps first, then image info, color, display and geometry. Each filler looks up
            // its own strings and creates its own category instance, and FillGeometryCategory is
            // the filler that forces the nested struct getters to build their classes.
            FillBingMapsCategory (propertiesClassIn);
            FillFileInfoCategory (propertiesClassIn);
            FillColorCategory (propertiesClassIn);
            FillDisplayCategory (propertiesClassIn);
            FillGeometryCategory (propertiesClassIn);
            }

        /// <summary>
        /// Builds the Image category: five file facts on a string type with no read-only or null
        /// delegate, two strings whose type carries PropertyReadOnlyDelegate and
        /// PropertyNullDelegate, and a read-only flag whose boolean type carries only
        /// PropertyReadOnlyDelegate.
        /// </summary>
        private void FillFileInfoCategory (ECObjects.Lightweight.LightweightClass propertiesClassIn)
            {
            RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
            // The first CreateCategory argument is the fixed key and the second its localized
            // label. The value 300000 here, with 300001, 299999, 299998 and 299997 in the other
            // fillers, gives the five categories distinct values one apart.
            ECObjects.Instance.IECInstance    category = ECObjects.UI.ECPropertyPane.CreateCategory ("Image", app.GetLocalizedString ("Image"), null, 300000);


            string formatDisplayName         = app.GetLocalizedString ("Format");
            string colormodeDisplayName      = app.GetLocalizedString ("Colormode");
            string compressionDisplayName    = app.GetLocalizedString ("Compression");
            string sloDisplayName            = app.GetLocalizedString ("Scanline Orientation");
            string filesizeDisplayName       = app.GetLocalizedString ("FileSize");
            string pagenumberDisplayName     = app.GetLocalizedString ("PageNumber");
            string descriptionDisplayName    = app.GetLocalizedString ("Description");
            string logicalnameDisplayName    = app.GetLocalizedString ("LogicalName");
            string readonlyDisplayName       = app.GetLocalizedString ("ReadOnly");

            // Some are Readonly
            var  stringLightweightTypeReadonly = new ECObjects.Lightweight.LightweightStringType (
                                            new ECObjects.Lightweight.LightweightStringType.ValueDelegate (GetStringDelegate),
                                            new ECObjects.Lightweight.LightweightStringType.SetDelegate (SetStringDelegate));

            // These five share one value type and pass true as the last argument, while
            // Description and LogicalName below pass false. Since they share one type and
            // therefore the same GetStringDelegate and SetStringDelegate, the
            // RasterPropertySelector is the only argument besides names and the numbers 1000 to
            // 996 that tells them apart.
            propertiesClassIn.Add (LightweightPropertyHelper.CreateStringProperty ("RasterFormat",       formatDisplayName,        stringLightweightTypeReadonly, RasterPropertySelector.Format,          1000, category, true));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateStringProperty ("RasterColormode",    colormodeDisplayName,     stringLightweightTypeReadonly, RasterPropertySelector.Colormode,        999, category, true));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateStringProperty ("RasterCompression",  compressionDisplayName,   stringLightweightTypeReadonly, RasterPropertySelector.Compression,      998, category, true));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateStringProperty ("RasterSLO",          sloDisplayName,           stringLightweightTypeReadonly, RasterPropertySelector.SLO,              997, category, true));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateStringProperty ("RasterFilesize",     filesizeDisplayName,      stringLightweightTypeReadonly, RasterPropertySelector.Filesize,         996, category, true));

            // But these need to be editable in the UI in a Single/Multiple Element Selection/CheckOut or a Single Element Group.
            var  stringLightweightType = new ECObjects.Lightweight.LightweightStringType (
                                            new ECObjects.Lightweight.LightweightStringType.ValueDelegate (GetStringDelegate),
                                            new ECObjects.Lightweight.LightweightStringType.SetDelegate (SetStringDelegate));
            // Unlike the type above, this one gets both delegates, so editability and null display
            // for Description and LogicalName are asked of PropertyReadOnlyDelegate and
            // PropertyNullDelegate each time instead of being fixed when the property is created.
            stringLightweightType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            stringLightweightType.IsNullDelegate = m_propertyNullDelegate;

            // Description is given 994 and LogicalName 995, the reverse of the order in which they
            // are added; both pass false as the last argument.
            propertiesClassIn.Add (LightweightPropertyHelper.CreateStringProperty ("RasterDescription", descriptionDisplayName,  stringLightweightType,           RasterPropertySelector.Description,     994, category, false));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateStringProperty ("RasterLogicalname", logicalnameDisplayName,  stringLightweightType,           RasterPropertySelector.Logicalname,     995, category, false));


            // The read-only flag gets its own boolean type carrying only the read-only delegate,
            // so no IsNullDelegate is set on it and PropertyNullDelegate plays no part for this
            // property.
            var  booleanLightweightType = new ECObjects.Lightweight.LightweightBooleanType (
                                            new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                            new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
            booleanLightweightType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            // CreateBooleanProperty takes the true and false display texts as its last two
            // arguments, here "Yes" and "No"; the boolean properties in the other categories
            // instead get their texts from SetBooleanDisplayStrings with looked-up strings.
            var readOnlyProperty = LightweightPropertyHelper.CreateBooleanProperty ("RasterReadOnly", readonlyDisplayName, booleanLightweightType,           RasterPropertySelector.Readonly,        992, category, false, "Yes", "No");
            // The property is marked with SetRequiresReload before it is added to the class;
            // background index, views, geopriority and most struct members receive the same call.
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload (readOnlyProperty);

            propertiesClassIn.Add (readOnlyProperty);
            }

        /// <summary>
        /// Builds the Color category: brightness and contrast integers, the tint and two index
        /// colors, the background index with its converter, and the invert and transparency
        /// booleans. Properties built from one value type share its value, set, read-only and null
        /// delegates.
        /// </summary>
        private void FillColorCategory (ECObjects.Lightweight.LightweightClass propertiesClassIn)
            {
            RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
            ECObjects.Instance.IECInstance    category = ECObjects.UI.ECPropertyPane.CreateCategory ("Color", app.GetLocalizedString ("Color"), null, 299998);

            string  brightnessDisplayName   = app.GetLocalizedString ("Brightness");
            string  contrastDisplayName     = app.GetLocalizedString ("Contrast");

            // Brightness and contrast share this single type, so both use
            // BinaryPropertyNullDelegate and PropertyReadOnlyDelegate and differ only in name,
            // selector and the numbers 995 and 996.
            var  intLightweightType = new ECObjects.Lightweight.LightweightInt32Type (
                                         new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                                         new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
            intLightweightType.IsNullDelegate = m_binaryPropertyNullDelegate;
            intLightweightType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;

            var brightnessProperty = LightweightPropertyHelper.CreateIntProperty ("RasterBrightness", brightnessDisplayName, intLightweightType, RasterPropertySelector.Brightness, 995, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
            propertiesClassIn.Add (brightnessProperty);
            var contrastProperty = LightweightPropertyHelper.CreateIntProperty ("RasterContrast", contrastDisplayName, intLightweightType, RasterPropertySelector.Contrast, 996, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
            propertiesClassIn.Add (contrastProperty);

            string  tintDisplayName         = app.GetLocalizedString ("Tint");
            // Tint, Index1 and Index0 all use this one instance, so they share GetColorDelegate,
            // SetColorDelegate and the binary null and plain read-only delegates set on it just
            // below.
            var  tintLightweightType = new LightweightElementColorType (
                                         new LightweightElementColorType.ValueDelegate (GetColorDelegate),
                                         new LightweightElementColorType.SetDelegate (SetColorDelegate));
            tintLightweightType.IsNullDelegate = m_binaryPropertyNullDelegate;
            tintLightweightType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;

            // Each color property is created with the generic CreateProperty and then given the
            // Color extended type; the same two steps are repeated for Index1 and Index0, with
            // numbers 1000, 999 and 998.
            var tintProperty = LightweightPropertyHelper.CreateProperty ("RasterTint", tintDisplayName,                tintLightweightType,             RasterPropertySelector.Tint, 1000, category, false);
            ECObjects.UI.ECPropertyPane.SetExtendedType (tintProperty, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Color);
            propertiesClassIn.Add (tintProperty);
            string  index1DisplayName       = app.GetLocalizedString ("Index1");
            var index1Property = LightweightPropertyHelper.CreateProperty ("RasterIndex1", index1DisplayName,             tintLightweightType, RasterPropertySelector.Index1, 999, category, false);
            ECObjects.UI.ECPropertyPane.SetExtendedType (index1Property, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Color);
            propertiesClassIn.Add (index1Property);

            string  index0DisplayName       = app.GetLocalizedString ("Index0");
            var index0Property = LightweightPropertyHelper.CreateProperty ("RasterIndex0", index0DisplayName,             tintLightweightType, RasterPropertySelector.Index0, 998, category, false);
            ECObjects.UI.ECPropertyPane.SetExtendedType (index0Property, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Color);
            propertiesClassIn.Add (index0Property);

            ECObjects.Lightweight.LightweightInt32Type int32Type;
            ECObjects.Lightweight.LightweightProperty backgroundIndexProperty;

            string                            backgroundIndexDisplayName = app.GetLocalizedString ("BackgroundIndex");
            // SetExtendedType and SetExtendedTypeTypeConverter both take this same extended-type
            // instance, which is how BackgroundIndexTypeConverter is tied to the background index
            // property.
            ECObjects.Instance.IECInstance          backgroundIndexExtendedType = ECObjects.UI.ECPropertyPane.CreateExtendedType ("RasterBackgroundIndex");

            int32Type               = new ECObjects.Lightweight.LightweightInt32Type (new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                                            new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
            // This type gets the binary null delegate but no read-only delegate, unlike the
            // brightness and contrast type, so its IsReadOnlyDelegate is left at the
            // LightweightInt32Type default.
            int32Type.IsNullDelegate = m_binaryPropertyNullDelegate;
            backgroundIndexProperty = LightweightPropertyHelper.CreateIntProperty ("RasterBackgroundIndex", backgroundIndexDisplayName, int32Type, RasterPropertySelector.Backgroundindex, 997, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
            ECObjects.UI.ECPropertyPane.SetExtendedType (backgroundIndexProperty, backgroundIndexExtendedType);
            ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter (backgroundIndexExtendedType, typeof (BackgroundIndexTypeConverter));
            ECObjects.UI.ECPropertyPane.SetRequiresReload (backgroundIndexProperty );

            propertiesClassIn.Add (backgroundIndexProperty);

            string  invertDisplayName       = app.GetLocalizedString ("Invert");
            string  transparencyDisplayName = app.GetLocalizedString ("Transparency");

            ECObjects.Lightweight.LightweightBooleanType booleanLightweightType;
            ECObjects.Lightweight.LightweightProperty invertProperty;

            // Invert and Transparent each get a separate boolean type with PropertyNullDelegate
            // and no read-only delegate, and take their display texts from
            // SetBooleanDisplayStrings with the InvertDisplay and NoInvertDisplay strings.
            booleanLightweightType = new ECObjects.Lightweight.LightweightBooleanType (
                                         new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                         new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
            booleanLightweightType.IsNullDelegate = m_propertyNullDelegate;
            invertProperty =  LightweightPropertyHelper.CreateProperty ("RasterInvert", invertDisplayName, booleanLightweightType, RasterPropertySelector.Invert, 993, category, false);
            ECObjects.UI.ECPropertyPane.SetBooleanDisplayStrings (invertProperty, app.GetLocalizedString ("InvertDisplay"), app.GetLocalizedString ("NoInvertDisplay"));
            propertiesClassIn.Add (invertProperty);



            ECObjects.Lightweight.LightweightBooleanType transparentLightweightType;
            ECObjects.Lightweight.LightweightProperty transparentProperty;

            transparentLightweightType = new ECObjects.Lightweight.LightweightBooleanType (
                                             new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                             new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
            transparentLightweightType.IsNullDelegate = m_propertyNullDelegate;
            // Transparency is labelled with the localized Show and Hide strings, the same pair
            // that clipping uses in FillDisplayCategory.
            transparentProperty =  LightweightPropertyHelper.CreateProperty ("RasterTransparent", transparencyDisplayName, transparentLightweightType, RasterPropertySelector.Transparent, 992, category, false);
            ECObjects.UI.ECPropertyPane.SetBooleanDisplayStrings (transparentProperty, app.GetLocalizedString ("Show"), app.GetLocalizedString ("Hide"));
            propertiesClassIn.Add (transparentProperty);
            }

        /// <summary>
        /// Builds the DisplayPrint category: clipping, print, rotation handling, view membership,
        /// print inversion, the two gamma values, plane, layers and a hidden draping flag. Views
        /// and layers get WinForms UI editors and plane gets a type converter, each attached
        /// through an extended type created here.
        /// </summary>
        private void FillDisplayCategory (ECObjects.Lightweight.LightweightClass propertiesClassIn)
            {
            RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
            // DisplayPrint is given 299997, the lowest category value passed in this file.
            ECObjects.Instance.IECInstance    category = ECObjects.UI.ECPropertyPane.CreateCategory ("DisplayPrint", app.GetLocalizedString ("DisplayPrint"), null, 299997);

            string  clippingDisplayName     = app.GetLocalizedString ("Clip");
            string  printDisplayName        = app.GetLocalizedString ("Print");
            string  rotationDisplayName     = app.GetLocalizedString ("RasterRotation");
            string  printgammaDisplayName   = app.GetLocalizedString ("PrintGamma");
            string  displaygammaDisplayName = app.GetLocalizedString ("DisplayGamma");
            string  viewdisplayDisplayName  = app.GetLocalizedString ("ViewDisplay");
            string  invertprintDisplayName  = app.GetLocalizedString ("InvertPrint");
            string  layersDisplayName       = app.GetLocalizedString ("Layers");
            string  bingmapsDisplayName     = app.GetLocalizedString ("BingMapsLayers");
            string  drapingDisplayName      = app.GetLocalizedString ("Draping");

            // This type gets neither a read-only nor a null delegate, and it is reused for the
            // hidden Draping property at the end of the method, so a delegate attached here would
            // also apply to Draping.
            ECObjects.Lightweight.LightweightBooleanType clippingLightweightType = new ECObjects.Lightweight.LightweightBooleanType (
                                                                                       new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                                                                       new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
            var clippingProperty = LightweightPropertyHelper.CreateProperty ("RasterClipping", clippingDisplayName, clippingLightweightType, RasterPropertySelector.Clipping, 994, category, false);
            ECObjects.UI.ECPropertyPane.SetBooleanDisplayStrings (clippingProperty, app.GetLocalizedString ("Show"), app.GetLocalizedString ("Hide"));
            propertiesClassIn.Add (clippingProperty);

            ECObjects.Lightweight.LightweightBooleanType printLightweightType = new ECObjects.Lightweight.LightweightBooleanType (
                                                                                    new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                                                                    new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
            // Print uses PropertyNullDelegate but no read-only delegate, and its labels are the
            // localized Printable and NotPrintable strings.
            printLightweightType.IsNullDelegate = m_propertyNullDelegate;
            var printProperty = LightweightPropertyHelper.CreateProperty ("RasterPrint", printDisplayName, printLightweightType, RasterPropertySelector.Print, 998, category, false);
            ECObjects.UI.ECPropertyPane.SetBooleanDisplayStrings (printProperty, app.GetLocalizedString ("Printable"), app.GetLocalizedString ("NotPrintable"));
            propertiesClassIn.Add (printProperty);


            ECObjects.Lightweight.LightweightBooleanType ignorerotationLightweightType = new ECObjects.Lightweight.LightweightBooleanType (
                                                                                             new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                                                                             new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
            // Rotation handling and plane are the two display properties whose types carry both
            // PropertyReadOnlyDelegate and PropertyNullDelegate.
            ignorerotationLightweightType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            ignorerotationLightweightType.IsNullDelegate = m_propertyNullDelegate;
            var ignorerotationProperty = LightweightPropertyHelper.CreateProperty ("RasterIgnoreRotation", rotationDisplayName, ignorerotationLightweightType, RasterPropertySelector.Ignorerotation, 992, category, false);
            // The display name comes from the RasterRotation key while the labels are
            // IgnoreRotation and ApplyRotation, passed in that order as the two display strings.
            ECObjects.UI.ECPropertyPane.SetBooleanDisplayStrings (ignorerotationProperty, app.GetLocalizedString ("IgnoreRotation"), app.GetLocalizedString ("ApplyRotation"));
            propertiesClassIn.Add (ignorerotationProperty);


            ECObjects.Lightweight.LightweightStringType       viewsLightweightType;
            ECObjects.Lightweight.LightweightProperty viewsProperty;

            // Views is a string property edited through ViewFlagsTypeEditor, attached as a
            // WinForms UI editor on the ViewsFlags extended type; this type has no read-only or
            // null delegate.
            viewsLightweightType = new ECObjects.Lightweight.LightweightStringType (
                                       new ECObjects.Lightweight.LightweightStringType.ValueDelegate (GetStringDelegate),
                                       new ECObjects.Lightweight.LightweightStringType.SetDelegate (SetStringDelegate));
            viewsProperty = LightweightPropertyHelper.CreateProperty ("Views", app.GetLocalizedString ("Views"), viewsLightweightType, RasterPropertySelector.Views, 1000, category, false);
            ECObjects.Instance.IECInstance viewsExtendedType = ECObjects.UI.ECPropertyPane.CreateExtendedType ("ViewsFlags");
            ECObjects.UI.ECPropertyPane.SetExtendedType (viewsProperty, viewsExtendedType);
            ECObjects.UI.ECPropertyPane.SetExtendedTypeWinFormUIEditor (viewsExtendedType, typeof (ViewFlagsTypeEditor));
            ECObjects.UI.ECPropertyPane.SetRequiresReload (viewsProperty);
            propertiesClassIn.Add (viewsProperty);


            ECObjects.Lightweight.LightweightBooleanType invertPrintLightweightType;
            ECObjects.Lightweight.LightweightProperty invertPrintProperty;

            invertPrintLightweightType = new ECObjects.Lightweight.LightweightBooleanType (
                                             new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                             new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
            // Print inversion uses BinaryPropertyNullDelegate, whereas Invert in the Color
            // category uses PropertyNullDelegate.
            invertPrintLightweightType.IsNullDelegate = m_binaryPropertyNullDelegate;
            invertPrintProperty =  LightweightPropertyHelper.CreateProperty ("RasterInvertPrint", invertprintDisplayName, invertPrintLightweightType, RasterPropertySelector.Invertprint, 997, category, false);
            ECObjects.UI.ECPropertyPane.SetBooleanDisplayStrings ( invertPrintProperty, app.GetLocalizedString ("InvertPrint"), app.GetLocalizedString ("NotInvertPrint"));
            propertiesClassIn.Add (invertPrintProperty);


            ECObjects.Lightweight.LightweightDoubleType doubleType;
            ECObjects.Lightweight.LightweightProperty printGammaProperty;
            ECObjects.Lightweight.LightweightProperty displayGammaProperty;

            // One double type serves both gamma values, so they share GetDoubleDelegate,
            // SetDoubleDelegate and the binary null delegate and differ only in name, selector and
            // the numbers 996 and 995; each is tagged with the Gamma extended type.
            doubleType          = new ECObjects.Lightweight.LightweightDoubleType (
                                      new ECObjects.Lightweight.LightweightDoubleType.ValueDelegate (GetDoubleDelegate),
                                      new ECObjects.Lightweight.LightweightDoubleType.SetDelegate (SetDoubleDelegate));
            doubleType.IsNullDelegate = m_binaryPropertyNullDelegate;
            printGammaProperty      =  LightweightPropertyHelper.CreateDoubleProperty ("RasterPrintGamma",  printgammaDisplayName,  doubleType, RasterPropertySelector.Printgamma,  996, category, false);
            ECObjects.UI.ECPropertyPane.SetExtendedType (printGammaProperty, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Gamma);

            propertiesClassIn.Add (printGammaProperty);

            displayGammaProperty    =  LightweightPropertyHelper.CreateDoubleProperty ("RasterDisplayGamma", displaygammaDisplayName, doubleType, RasterPropertySelector.Displaygamma, 995, category, false);
            ECObjects.UI.ECPropertyPane.SetExtendedType (displayGammaProperty, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Gamma);

            propertiesClassIn.Add (displayGammaProperty);


            ECObjects.Lightweight.LightweightInt32Type int32Type;
            ECObjects.Lightweight.LightweightProperty planeProperty;

            string                            planeDisplayName = app.GetLocalizedString ("Plane");
            ECObjects.Instance.IECInstance          planeExtendedType = ECObjects.UI.ECPropertyPane.CreateExtendedType ("RasterPlane");


            int32Type               = new ECObjects.Lightweight.LightweightInt32Type (new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                                            new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
            // Plane gets both plain delegates, and PlaneTypeConverter is attached through the
            // RasterPlane extended type in the same way as the background index converter.
            int32Type.IsNullDelegate = m_propertyNullDelegate;
            int32Type.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            planeProperty           = LightweightPropertyHelper.CreateIntProperty ("RasterPlane", planeDisplayName, int32Type, RasterPropertySelector.Plane, 999, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
            ECObjects.UI.ECPropertyPane.SetExtendedType (planeProperty, planeExtendedType);
            ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter (planeExtendedType, typeof (PlaneTypeConverter));

            propertiesClassIn.Add (planeProperty);


            ECObjects.Lightweight.LightweightProperty layersProperty;
            ECObjects.Lightweight.LightweightStringType layersLightweightType;

            layersLightweightType = new ECObjects.Lightweight.LightweightStringType (
                                        new ECObjects.Lightweight.LightweightStringType.ValueDelegate (GetStringDelegate),
                                        new ECObjects.Lightweight.LightweightStringType.SetDelegate (SetStringDelegate));
            // Layers has only PropertyNullDelegate, passes true as the last argument like the
            // first five image strings, and gets LayerEditor as its WinForms UI editor through the
            // RasterLayers extended type.
            layersLightweightType.IsNullDelegate = m_propertyNullDelegate;
            layersProperty        = LightweightPropertyHelper.CreateProperty ("RasterLayers", layersDisplayName, layersLightweightType, RasterPropertySelector.Layers, 990, category, true);
            ECObjects.Instance.IECInstance layersExtendedType  = ECObjects.UI.ECPropertyPane.CreateExtendedType ("RasterLayers");
            ECObjects.UI.ECPropertyPane.SetExtendedType (layersProperty, layersExtendedType);
            ECObjects.UI.ECPropertyPane.SetExtendedTypeWinFormUIEditor (layersExtendedType, typeof (LayerEditor));
            propertiesClassIn.Add (layersProperty);


            // Named constant for the first HideProperty flag, so the call below reads as hiding
            // the property.
            const bool hidden = true;
            ECObjects.Lightweight.LightweightProperty drapingProperty;

            // Draping reuses clippingLightweightType, so it has no read-only or null delegate; it
            // is still added to the class but hidden by HideProperty with the flags true and
            // false.
            drapingProperty = LightweightPropertyHelper.CreateBooleanProperty ("Draping", drapingDisplayName, clippingLightweightType, RasterPropertySelector.Draping, 991, category, false, "Yes", "No");
            ECObjects.UI.ECPropertyPane.HideProperty (drapingProperty, hidden, false);
            propertiesClassIn.Add (drapingProperty);
            }

        /// <summary>
        /// Builds the Geometry category. Scalar values use types carrying
        /// GeoRefPropertyReadOnlyDelegate and GeoRefPropertyNullDelegate, and composite values such
        /// as corners or resolution are added as properties typed by nested struct classes; reading
        /// each struct getter here builds that class on first use.
        /// </summary>
        private void FillGeometryCategory (ECObjects.Lightweight.LightweightClass propertiesClassIn)
            {
            RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
            ECObjects.Instance.IECInstance    category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999);

            string  originDisplayName       = app.GetLocalizedString ("Origin");
            string  pixelsizeDisplayName    = app.GetLocalizedString ("PixelSize");
            string  rotationDisplayName     = app.GetLocalizedString ("Rotation");
            string  affinityDisplayName     = app.GetLocalizedString ("Affinity");
            string  aspectratioDisplayName  = app.GetLocalizedString ("AspectRatio");
            string  geoprorityDisplayName   = app.GetLocalizedString ("GeoPriority");
            string  numberpixelsDisplayName = app.GetLocalizedString ("NumberPixels");
            string  scalefactorDisplayName  = app.GetLocalizedString ("ScaleFactor");
            string  dpiDisplayName          = app.GetLocalizedString ("Dpi");
            string  dimensionDisplayName    = app.GetLocalizedString ("Dimension");
            string  worldfileDisplayName    = app.GetLocalizedString ("WorldFile");
            string  geocodingDisplayName    = app.GetLocalizedString ("Geocoding");
            string  cornersDisplayName      = app.GetLocalizedString ("Corners");
            string  vectorsDisplayName      = app.GetLocalizedString ("Vectors");

            ECObjects.Lightweight.LightweightDoubleType doubleType;
            ECObjects.Lightweight.LightweightDPoint3dType dpoint3dType;
            ECObjects.Lightweight.LightweightBooleanType booleanLightweightType;

            var int32Type   = new ECObjects.Lightweight.LightweightInt32Type (new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
            // Geopriority gets both geoRef delegates, is shown through GeoPriorityTypeConverter on
            // the RasterGeopriority extended type, and is marked with SetRequiresReload.
            int32Type.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
            int32Type.IsNullDelegate = m_geoRefPropertyNullDelegate;

            ECObjects.Instance.IECInstance geopriorityExtendedType = ECObjects.UI.ECPropertyPane.CreateExtendedType ("RasterGeopriority");
            var geopriorityProperty = LightweightPropertyHelper.CreateIntProperty ("RasterGeopriority", geoprorityDisplayName, int32Type, RasterPropertySelector.Geopriority, 1000, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
            ECObjects.UI.ECPropertyPane.SetExtendedType (geopriorityProperty, geopriorityExtendedType);
            ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter (geopriorityExtendedType, typeof (GeoPriorityTypeConverter));

            ECObjects.UI.ECPropertyPane.SetRequiresReload (geopriorityProperty);
            propertiesClassIn.Add (geopriorityProperty);

            doubleType      = new ECObjects.Lightweight.LightweightDoubleType (new ECObjects.Lightweight.LightweightDoubleType.ValueDelegate (GetDoubleDelegate),
                                  new ECObjects.Lightweight.LightweightDoubleType.SetDelegate (SetDoubleDelegate));
            dpoint3dType    = new ECObjects.Lightweight.LightweightDPoint3dType (new ECObjects.Lightweight.LightweightDPoint3dType.ValueDelegate (GetDPoint3dDelegate),
                                  new ECObjects.Lightweight.LightweightDPoint3dType.SetDelegate (SetDPoint3dDelegate));
            booleanLightweightType = new ECObjects.Lightweight.LightweightBooleanType (new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                         new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
            // The three types created just above all get the geoRef delegates, so Origin,
            // AspectRatio, Rotation and Affinity follow the same read-only and null rules;
            // Rotation and Affinity share doubleType.
            doubleType.IsReadOnlyDelegate       = m_geoRefPropertyReadOnlyDelegate;
            doubleType.IsNullDelegate           = m_geoRefPropertyNullDelegate;
            dpoint3dType.IsReadOnlyDelegate     = m_geoRefPropertyReadOnlyDelegate;
            dpoint3dType.IsNullDelegate         = m_geoRefPropertyNullDelegate;
            booleanLightweightType.IsReadOnlyDelegate     = m_geoRefPropertyReadOnlyDelegate;
            booleanLightweightType.IsNullDelegate         = m_geoRefPropertyNullDelegate;

            // Properties are added in an order that differs from their numbers: Origin with 993
            // first, AspectRatio with 999 second, and the structs range from 998 for Corners down
            // to 976 for Geocoding.
            propertiesClassIn.Add (LightweightPropertyHelper.CreateDPoint3dProperty ("RasterOrigin",       originDisplayName,        dpoint3dType, RasterPropertySelector.Origin,           993, category, false));
            // AspectRatio passes "Locked" and "Unlocked" directly as its true and false texts.
            propertiesClassIn.Add (LightweightPropertyHelper.CreateBooleanProperty ("RasterAspectRatio",  aspectratioDisplayName,   booleanLightweightType, RasterPropertySelector.Aspectratio,     999, category, false, "Locked", "Unlocked"));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateAngleProperty ("RasterRotation",    rotationDisplayName,      doubleType, RasterPropertySelector.Rotation,         981, category, false));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateAngleProperty ("RasterAffinity",    affinityDisplayName,      doubleType, RasterPropertySelector.Affinity,         980, category, false));
            // Each struct getter is evaluated as an argument here, so the first run of this method
            // builds ScaleFactorStruct, VectorsStruct and the others, and later reads return the
            // cached classes; the value types inside each struct carry their own delegates.
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterScaleFactor", scalefactorDisplayName,  ScaleFactorStruct,   RasterPropertySelector.Scalefactor,      987, category, false));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterVectors",     vectorsDisplayName,       VectorsStruct,   RasterPropertySelector.Vectors,           992, category, false));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterCorners",     cornersDisplayName,       CornersStruct,   RasterPropertySelector.Corners,           998, category, false));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterPixelSize",   pixelsizeDisplayName,     PixelsizeStruct,   RasterPropertySelector.Pixelsize,         988, category, false));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterResolution",  dpiDisplayName,           ResolutionStruct,   RasterPropertySelector.Resolution,        986, category, false));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterDimension",   dimensionDisplayName,     DimensionStruct,   RasterPropertySelector.Dimension,         985, category, false));
            // NumberPixels is the only struct property in this list that passes true as the last
            // argument.
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterNumberPixels",numberpixelsDisplayName,  PixelsStruct,   RasterPropertySelector.Numberpixels,       982, category, true ));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterWorldFile",    worldfileDisplayName,     WorldFileStruct,   RasterPropertySelector.Worldfile,         979, category, false));
            propertiesClassIn.Add (LightweightPropertyHelper.CreateProperty ("RasterGeocoding",    geocodingDisplayName,     GeocodingStruct,   RasterPropertySelector.Geocoding,         976, category, false));
            }

        /// <summary>
        /// Builds the BingMapsLayers category with its single integer BMLayer property, shown
        /// through BingMapsLayerTypeConverter attached to the BMLayer extended type; its category
        /// value 300001 is the highest in this file.
        /// </summary>
        private void FillBingMapsCategory (ECObjects.Lightweight.LightweightClass propertiesClassIn)
            {
            RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
            ECObjects.Instance.IECInstance    category = ECObjects.UI.ECPropertyPane.CreateCategory ("BingMapsLayers", app.GetLocalizedString ("BingMapsLayers"), null, 300001);

            string layersDisplayName = app.GetLocalizedString ("Layers");
            ECObjects.Lightweight.LightweightInt32Type int32Type = new ECObjects.Lightweight.LightweightInt32Type (new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                    new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
            // Both plain delegates are attached, so the Bing Maps layer follows the same read-only
            // and null rules as the editable image properties.
            int32Type.IsNullDelegate = m_propertyNullDelegate;
            int32Type.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;

            ECObjects.Lightweight.LightweightProperty layersProperty = LightweightPropertyHelper.CreateIntProperty ("BMLayer", layersDisplayName, int32Type, RasterPropertySelector.BMLayer,          1000, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
            ECObjects.Instance.IECInstance extendedBingMapsType = ECObjects.UI.ECPropertyPane.CreateExtendedType ("BMLayer");
            ECObjects.UI.ECPropertyPane.SetExtendedType (layersProperty, extendedBingMapsType);
            ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter (extendedBingMapsType, typeof (BingMapsLayerTypeConverter));
            propertiesClassIn.Add (layersProperty);
            }

        /// <summary>
        /// Returns the string with its first '~' removed; later tildes stay, so "a~b~c" gives
        /// "ab~c", and a string with no tilde comes back as the same reference. A null argument
        /// throws NullReferenceException from IndexOf.
        /// </summary>
        private string  RemoveTilde (string str)
            {
            int i = str.IndexOf ('~');

            if (-1 != i)
                return str.Remove (i, 1);
            else
                return str;
            }


        /// <summary>
        /// Writes into pRGBColorDef the midpoint of each channel's low and high bounds taken from
        /// pRGBColorCube, and returns the same pointer so the call can be used inside an
        /// expression. Both pointers must refer to valid, writable structures; neither is checked.
        /// </summary>
        unsafe private rgbColorDef* RGBColorCubeToRGBColorDef (rgbColorDef* pRGBColorDef, rgbColorCube* pRGBColorCube)
            {
            byte    low;
            byte    high;

            low     = pRGBColorCube->red;
            high    = pRGBColorCube->redHigh;
            // The bytes are promoted to int, so high - low cannot wrap: red 10 and redHigh 21 give
            // 11, halved by integer division to 5, for a result of 15. If high is below low the
            // negative difference truncates toward zero, so 21 and 10 give -5 and a result of 16.
            pRGBColorDef->red = (sbyte) (((high - low) / 2) + low);

            low     = pRGBColorCube->green;
            high    = pRGBColorCube->greenHigh;
            // The midpoint can exceed 127; in the default unchecked context the sbyte cast keeps
            // the low eight bits, so 225 is stored as -31, the same bit pattern as byte 225. Green
            // and blue follow the same rule as red.
            pRGBColorDef->green = (sbyte) (((high - low) / 2) + low);

            low     = pRGBColorCube->blue;
            high    = pRGBColorCube->blueHigh;
            pRGBColorDef->blue = (sbyte) (((high - low) / 2) + low);

            return pRGBColorDef;
            }

        /// <summary>
        /// Lazily builds and caches the single RasterProperties class that both Schema and
        /// GetProperties use. The first read fills it, attaches its class-level read-only delegate,
        /// sets it not to show null properties, and tries to register the change handler.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass RasterPropertiesClass
            {
            get
                {
                if (null == m_rasterPropertiesClass)
                    {
                    m_rasterPropertiesClass = new ECObjects.Lightweight.LightweightClass ("RasterProperties");

                    // Filling runs before the class-level read-only delegate and
                    // SetDontShowNullProperties are applied, and the struct getters reached from
                    // FillGeometryCategory build their classes during this call.
                    FillProperties (m_rasterPropertiesClass);
                    // RasterPropertiesReadOnlyDelegate is set on the class itself, separately from
                    // the read-only delegates attached to individual value types in the fillers.
                    m_rasterPropertiesClass.IsReadOnlyDelegate = new ECObjects.Lightweight.ReadOnlyDelegate (this.RasterPropertiesReadOnlyDelegate);
				    // SetDontShowNullProperties is applied here and separately to the geocoding,
				    // corners and vectors structs; the other struct getters do not call it.
				    Bentley.ECObjects.UI.ECPropertyPane.SetDontShowNullProperties (m_rasterPropertiesClass);

                   // Register with Change Handler Manager (to be notified when element is modified).
                    if (null == m_changeHandler)
                        {
                        // The manager may be null, in which case no handler is created; because
                        // this block runs only while m_rasterPropertiesClass is still null,
                        // registration is tried only during the first build.
                        var mgr = DesignExplorer.ElementExplorer.ChangeHandlerManager.Get();
                        if (null != mgr)
                            {
                            m_changeHandler = new RasterChangeHandler();
                            mgr.AddChangeHandler (m_changeHandler);
                            }
                        }
                    }
                
                return m_rasterPropertiesClass;
                }
            }


        /// <summary>
        /// Lazily builds the RasterResolution struct: integer X and Y values for DpiX and DpiY,
        /// both using the geoRef delegates and both marked with SetRequiresReload. It creates a
        /// Geometry category with the same key, label and value as FillGeometryCategory.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass ResolutionStruct
            {
            get
                {
                if (null == m_resolutionStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999);

                    // Every nested class built by these getters passes true as the second
                    // constructor argument; RasterProperties itself is created with the name
                    // alone.
                    m_resolutionStruct = new ECObjects.Lightweight.LightweightClass ("RasterResolution", true);
                    ECObjects.Lightweight.LightweightProperty px;
                    ECObjects.Lightweight.LightweightProperty py;
                    string xDisplayName = app.GetLocalizedString ("X");
                    string yDisplayName = app.GetLocalizedString ("Y");

                    var int32Type  = new ECObjects.Lightweight.LightweightInt32Type (new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                                         new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
                    int32Type.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    int32Type.IsNullDelegate = m_geoRefPropertyNullDelegate;

                    px = LightweightPropertyHelper.CreateIntProperty ("RasterResolutionX", xDisplayName, int32Type, RasterPropertySelector.DpiX, 999, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
                    py = LightweightPropertyHelper.CreateIntProperty ("RasterResolutionY", yDisplayName, int32Type, RasterPropertySelector.DpiY, 998, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (px);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (py);

                    m_resolutionStruct.Add (px);
                    m_resolutionStruct.Add (py);
                    }

                return m_resolutionStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterPixelSize from X and Y distance properties bound to PixelsizeX and
        /// PixelsizeY. One double type carrying the geoRef delegates serves both, and unlike the
        /// resolution values neither is marked with SetRequiresReload.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass PixelsizeStruct
            {
            get
                {
                if (null == m_pixelsizeStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999); 

                    m_pixelsizeStruct = new ECObjects.Lightweight.LightweightClass ("RasterPixelSize", true);

                    string xDisplayName = app.GetLocalizedString ("X");
                    string yDisplayName = app.GetLocalizedString ("Y");

                    var distanceType = new ECObjects.Lightweight.LightweightDoubleType (new ECObjects.Lightweight.LightweightDoubleType.ValueDelegate (GetDoubleDelegate),
                                           new ECObjects.Lightweight.LightweightDoubleType.SetDelegate (SetDoubleDelegate));
                    distanceType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    distanceType.IsNullDelegate = m_geoRefPropertyNullDelegate;

                    m_pixelsizeStruct.Add (LightweightPropertyHelper.CreateDistanceProperty ("RasterPixelSizeX", xDisplayName, distanceType, RasterPropertySelector.PixelsizeX, 999, category, false));
                    m_pixelsizeStruct.Add (LightweightPropertyHelper.CreateDistanceProperty ("RasterPixelSizeY", yDisplayName, distanceType, RasterPropertySelector.PixelsizeY, 998, category, false));
                    }

                return m_pixelsizeStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterDimension with width and height distances using the selectors Width
        /// and Height and the numbers 984 and 983. Its localized X and Y labels are the same
        /// strings the other two-axis structs use.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass DimensionStruct
            {
            get
                {
                if (null == m_dimensionStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999); 

                    m_dimensionStruct = new ECObjects.Lightweight.LightweightClass ("RasterDimension", true);
                    string xDisplayName = app.GetLocalizedString ("X");
                    string yDisplayName = app.GetLocalizedString ("Y");

                    var distanceType = new ECObjects.Lightweight.LightweightDoubleType (new ECObjects.Lightweight.LightweightDoubleType.ValueDelegate (GetDoubleDelegate),
                                           new ECObjects.Lightweight.LightweightDoubleType.SetDelegate (SetDoubleDelegate));
                    distanceType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    distanceType.IsNullDelegate = m_geoRefPropertyNullDelegate;

                    m_dimensionStruct.Add (LightweightPropertyHelper.CreateDistanceProperty ("RasterWidth",  xDisplayName, distanceType, RasterPropertySelector.Width,  984, category, false));
                    m_dimensionStruct.Add (LightweightPropertyHelper.CreateDistanceProperty ("RasterHeight", yDisplayName, distanceType, RasterPropertySelector.Height, 983, category, false));
                    }

                return m_dimensionStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterNumberPixels with integer X and Y pixel counts. Its value type gets
        /// no read-only or null delegate, and both properties pass true where the other
        /// CreateIntProperty calls in this file pass false.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass PixelsStruct
            {
            get
                {
                if (null == m_pixelsStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999); 

                    m_pixelsStruct = new ECObjects.Lightweight.LightweightClass ("RasterNumberPixels", true);

                    string xDisplayName = app.GetLocalizedString ("X");
                    string yDisplayName = app.GetLocalizedString ("Y");

                    var int32Type = new ECObjects.Lightweight.LightweightInt32Type (new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                                        new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
                    var xproperty = LightweightPropertyHelper.CreateIntProperty ("RasterPixelsX", xDisplayName, int32Type, RasterPropertySelector.PixelsX, 999, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, true, null, null);
                    var yproperty = LightweightPropertyHelper.CreateIntProperty ("RasterPixelsY", yDisplayName, int32Type, RasterPropertySelector.PixelsY, 998, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, true, null, null);
                    m_pixelsStruct.Add (xproperty);
                    m_pixelsStruct.Add (yproperty);
                    }

                return m_pixelsStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterTransparency: a transparency flag, colors for an index and an RGB
        /// value, and four percentages. The color and percentage types share one
        /// TransparencyReadOnlyDelegate and one ColorModePropertyNullDelegate, created here and
        /// held only in locals.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass TransparentStruct
            {
            get
                {
                if (null == m_transparentStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Color", app.GetLocalizedString ("Color"), null, 299998);

                    m_transparentStruct = new ECObjects.Lightweight.LightweightClass ("RasterTransparency", true);
                    string transparentDisplayName = app.GetLocalizedString ("Transparency");

                    var booleanLightweightType = new ECObjects.Lightweight.LightweightBooleanType (new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                                     new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));

                    // The flag uses the Transparent selector, the same one given to
                    // RasterTransparent in FillColorCategory, and passes "Show" and "Hide"
                    // directly to CreateBooleanProperty; it has no read-only or null delegate.
                    var transparentProperty =  LightweightPropertyHelper.CreateBooleanProperty ("RasterTransparency", transparentDisplayName, booleanLightweightType, RasterPropertySelector.Transparent, 992, category, false, "Show", "Hide");
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (transparentProperty);

                    m_transparentStruct.Add (transparentProperty);

                    var readonlyDelegate = new ECObjects.Lightweight.ReadOnlyDelegate (this.TransparencyReadOnlyDelegate);

                    var lightweightColorType = new LightweightElementColorType (
                                                   new LightweightElementColorType.ValueDelegate (GetColorDelegate),
                                                   new LightweightElementColorType.SetDelegate (SetColorDelegate));
                    // The null delegate and readonlyDelegate are each created once and assigned to
                    // both lightweightColorType and distanceType, so all six value properties in
                    // this struct share the same two delegates.
                    var nullDelegate = new ECObjects.Lightweight.IsNullDelegate (this.ColorModePropertyNullDelegate);
                    lightweightColorType.IsNullDelegate = nullDelegate;
                    lightweightColorType.IsReadOnlyDelegate = readonlyDelegate;
                    string colorDisplayName = app.GetLocalizedString ("Color");
                    var transparentIndexProperty = LightweightPropertyHelper.CreateProperty ("RasterTransparentIndex", colorDisplayName, lightweightColorType, RasterPropertySelector.Transparentindex, 991, category, false);
                    ECObjects.UI.ECPropertyPane.SetExtendedType (transparentIndexProperty, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Color);

                    m_transparentStruct.Add (transparentIndexProperty);

                    // Both color properties use the same localized Color label and the same value
                    // type; only the selectors Transparentindex and Transparentrgb and the numbers
                    // 991 and 990 differ.
                    var transparentRGBProperty = LightweightPropertyHelper.CreateProperty ("RasterTransparentRGB",   colorDisplayName, lightweightColorType, RasterPropertySelector.Transparentrgb, 990, category, false);
                    ECObjects.UI.ECPropertyPane.SetExtendedType (transparentRGBProperty, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Color);

                    m_transparentStruct.Add (transparentRGBProperty);

                    // Used through CreateDoubleProperty rather than CreateDistanceProperty, so the
                    // four percentages below are created as plain doubles.
                    var distanceType = new ECObjects.Lightweight.LightweightDoubleType (new ECObjects.Lightweight.LightweightDoubleType.ValueDelegate (this.GetDoubleDelegate), new ECObjects.Lightweight.LightweightDoubleType.SetDelegate (this.SetDoubleDelegate));
                    distanceType.IsNullDelegate = nullDelegate;
                    distanceType.IsReadOnlyDelegate = readonlyDelegate;

                    string intensityDisplayName = app.GetLocalizedString ("Intensity");

                    var intensityProperty = LightweightPropertyHelper.CreateDoubleProperty ("RasterTransparencyPercentage", intensityDisplayName, distanceType, RasterPropertySelector.Intensity, 989, category, false);
                    // Each percentage is bounded from 0 to 100 through MinimumValue and
                    // MaximumValue; the bounds are set separately on all four properties, so a new
                    // percentage needs its own pair.
                    intensityProperty.MinimumValue = 0d;
                    intensityProperty.MaximumValue = 100d;

                    m_transparentStruct.Add (intensityProperty);

                    string intensityForeground = app.GetLocalizedString ("Foreground");
                    var foregroundProperty = LightweightPropertyHelper.CreateDoubleProperty ("RasterTransparencyPercentageForeground", intensityForeground, distanceType, RasterPropertySelector.Intensityforeground, 988, category, false);
                    foregroundProperty.MinimumValue = 0d;
                    foregroundProperty.MaximumValue = 100d;

                    m_transparentStruct.Add (foregroundProperty);

                    string intensityBackground = app.GetLocalizedString ("Background");
                    var backgroundProperty = LightweightPropertyHelper.CreateDoubleProperty ("RasterTransparencyPercentageBackground", intensityBackground, distanceType, RasterPropertySelector.Intensitybackground, 987, category, false);
                    backgroundProperty.MinimumValue = 0d;
                    backgroundProperty.MaximumValue = 100d;

                    m_transparentStruct.Add (backgroundProperty);

                    string alleColorIntensityDisplayName = app.GetLocalizedString ("AllColorIntensity");
                    var alleColorIntensityDoubleProperty = LightweightPropertyHelper.CreateDoubleProperty ("RasterTransparencyPercentageAllColor", alleColorIntensityDisplayName, distanceType, RasterPropertySelector.AllColorIntensity, 986, category, false);
                    alleColorIntensityDoubleProperty.MinimumValue = 0d;
                    alleColorIntensityDoubleProperty.MaximumValue = 100d;

                    m_transparentStruct.Add (alleColorIntensityDoubleProperty);
                    }

                return m_transparentStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterWorldFile: a unit integer shown through WorldFileUnitTypeConverter
        /// and a unit factor double. Both share one WorldFilePropertyNullDelegate created here and
        /// the geoRef read-only delegate, and both are marked with SetRequiresReload.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass WorldFileStruct
            {
            get
                {
                if (null == m_worldFileStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999); 

                    m_worldFileStruct = new ECObjects.Lightweight.LightweightClass ("RasterWorldFile", true);
                    ECObjects.Lightweight.IsNullDelegate isNullDelegate = new ECObjects.Lightweight.IsNullDelegate (this.WorldFilePropertyNullDelegate);

                    string unitDisplayName   = app.GetLocalizedString ("Unit");
                    string factorDisplayName = app.GetLocalizedString ("UnitFactor");

                    var enumType     = new ECObjects.Lightweight.LightweightInt32Type (new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                                           new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
                    enumType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    enumType.IsNullDelegate = isNullDelegate;
                    var unitExtendedType = ECObjects.UI.ECPropertyPane.CreateExtendedType ("RasterWorldFileUnit");
                    var unitProperty = LightweightPropertyHelper.CreateIntProperty ("RasterWorldFileUnit", unitDisplayName, enumType, RasterPropertySelector.Worldfileunit, 978, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
                    ECObjects.UI.ECPropertyPane.SetExtendedType (unitProperty, unitExtendedType);
                    ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter (unitExtendedType, typeof (WorldFileUnitTypeConverter));
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (unitProperty);

                    m_worldFileStruct.Add (unitProperty);

                    var distanceType = new ECObjects.Lightweight.LightweightDoubleType (new ECObjects.Lightweight.LightweightDoubleType.ValueDelegate (GetDoubleDelegate),
                                           new ECObjects.Lightweight.LightweightDoubleType.SetDelegate (SetDoubleDelegate));
                    distanceType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    distanceType.IsNullDelegate = isNullDelegate;
                    var factorProperty = LightweightPropertyHelper.CreateDoubleProperty ("RasterWorldFileFactor", factorDisplayName, distanceType, RasterPropertySelector.Worldfilefactor, 977, category, false);
                    // {0:f6} is a fixed-point .NET format string with six decimals, so a factor of
                    // 0.3048 is shown as 0.304800 and a factor of 1 as 1.000000.
                    ECObjects.UI.ECPropertyPane.SetFormatString (factorProperty, "{0:f6}");
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (factorProperty);

                    m_worldFileStruct.Add (factorProperty);
                    }

                return m_worldFileStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterGeocoding: coordinate system name and description, the unit-source
        /// choice, the GeoTIFF unit and factor, and whether the coordinate system is inherited.
        /// Apart from the two name strings, which have no null delegate, its members use
        /// PropertyNullDelegate, and the struct is set not to show null properties.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass GeocodingStruct
            {
            get
                {
                if (null == m_geocodingStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999); 

                    m_geocodingStruct = new ECObjects.Lightweight.LightweightClass ("RasterGeocoding", true);

                    string gcsNameDisplayName               = app.GetLocalizedString ("GCSName");
                    string gcsDescriptionDisplayName        = app.GetLocalizedString ("GCSDescription");

                    var  stringLightweightTypeReadonly = new ECObjects.Lightweight.LightweightStringType (new ECObjects.Lightweight.LightweightStringType.ValueDelegate (GetStringDelegate),
                                                             new ECObjects.Lightweight.LightweightStringType.SetDelegate (SetStringDelegate));
                    // This type's editability comes from GeoRefPropertyReadOnlyDelegate; GCSName
                    // passes false and GCSDescription true as the last argument, and only GCSName
                    // gets the GCSNameEditor UI editor.
                    stringLightweightTypeReadonly.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    var gcsNameProperty = LightweightPropertyHelper.CreateStringProperty ("RasterGCSName", gcsNameDisplayName, stringLightweightTypeReadonly, RasterPropertySelector.GCSName, 975, category, false);
                    var gcsNameExtendedType = ECObjects.UI.ECPropertyPane.CreateExtendedType ("RasterGCSName");
                    ECObjects.UI.ECPropertyPane.SetExtendedType (gcsNameProperty, gcsNameExtendedType);
                    ECObjects.UI.ECPropertyPane.SetExtendedTypeWinFormUIEditor (gcsNameExtendedType, typeof (GCSNameEditor));
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (gcsNameProperty);

                    m_geocodingStruct.Add (gcsNameProperty);
                    m_geocodingStruct.Add (LightweightPropertyHelper.CreateStringProperty ("RasterGCSDescription",  gcsDescriptionDisplayName,  stringLightweightTypeReadonly, RasterPropertySelector.GCSDescription,  974, category, true));

                    string upudDisplayName          = app.GetLocalizedString ("UseUnitFrom");

                    var int32Type = new ECObjects.Lightweight.LightweightInt32Type (new ECObjects.Lightweight.LightweightInt32Type.ValueDelegate (GetIntDelegate),
                                            new ECObjects.Lightweight.LightweightInt32Type.SetDelegate (SetIntDelegate));
                    int32Type.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    int32Type.IsNullDelegate = m_propertyNullDelegate;

                    var booleanType = new ECObjects.Lightweight.LightweightBooleanType (new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                          new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
                    booleanType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    booleanType.IsNullDelegate = m_propertyNullDelegate;

                    string geokeyDisplayName = app.GetLocalizedString ("Geokey");
                    string pcsDisplayName    = app.GetLocalizedString ("PCS");
                    var unitDefinitionProperty = LightweightPropertyHelper.CreateProperty ("RasterUnitDefinitionGeokey", upudDisplayName, booleanType, RasterPropertySelector.Unitdefinitiongeokey, 973, category, false);
                    // The unit-source boolean is labelled with the localized Geokey and PCS
                    // strings, in that order, and is marked with SetRequiresReload.
                    ECObjects.UI.ECPropertyPane.SetBooleanDisplayStrings (unitDefinitionProperty, geokeyDisplayName, pcsDisplayName);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (unitDefinitionProperty);

                    m_geocodingStruct.Add (unitDefinitionProperty);

                    string unitDisplayName   = app.GetLocalizedString ("Unit");
                    ECObjects.Instance.IECInstance unitExtendedType = ECObjects.UI.ECPropertyPane.CreateExtendedType ("RasterGeotiffUnit");
                    // The GeoTIFF unit reuses int32Type, so it has the geoRef read-only delegate
                    // and PropertyNullDelegate, and it is shown through GeotiffUnitTypeConverter
                    // on the RasterGeotiffUnit extended type.
                    var unitProperty = LightweightPropertyHelper.CreateIntProperty ("RasterGeotiffUnit", unitDisplayName, int32Type, RasterPropertySelector.Geotiffunit, 972, category, ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, null, null);
                    ECObjects.UI.ECPropertyPane.SetExtendedType (unitProperty, unitExtendedType);
                    ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter (unitExtendedType, typeof (GeotiffUnitTypeConverter));
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (unitProperty);

                    m_geocodingStruct.Add (unitProperty);

                    var doubleType = new ECObjects.Lightweight.LightweightDoubleType (new ECObjects.Lightweight.LightweightDoubleType.ValueDelegate (GetDoubleDelegate),
                                         new ECObjects.Lightweight.LightweightDoubleType.SetDelegate (SetDoubleDelegate));
                    doubleType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    doubleType.IsNullDelegate = m_propertyNullDelegate;

                    string factorDisplayName = app.GetLocalizedString ("UnitFactor");
                    var factorProperty =  LightweightPropertyHelper.CreateDoubleProperty ("RasterGeotiffFactor", factorDisplayName, doubleType, RasterPropertySelector.Geotifffactor, 971, category, false);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (factorProperty);
                    // Same six-decimal fixed-point format as the world file factor; here it is set
                    // after SetRequiresReload, the reverse of the world file order.
                    ECObjects.UI.ECPropertyPane.SetFormatString (factorProperty, "{0:f6}");

                    m_geocodingStruct.Add (factorProperty);

                    string gcsInheritedDisplayName  = app.GetLocalizedString ("GCSInheritedFromModelState");
                    var inheritedLightweightType = new ECObjects.Lightweight.LightweightBooleanType (new ECObjects.Lightweight.LightweightBooleanType.ValueDelegate (GetBooleanDelegate),
                                                       new ECObjects.Lightweight.LightweightBooleanType.SetDelegate (SetBooleanDelegate));
                    // GCSInherited uses PropertyReadOnlyDelegate, unlike the geoRef read-only
                    // delegate on every other member of this struct, and it is labelled with the
                    // GCSInherited and GCSNOTInherited strings.
                    inheritedLightweightType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
                    inheritedLightweightType.IsNullDelegate = m_propertyNullDelegate;

                    var gCSInheritedProperty  =  LightweightPropertyHelper.CreateProperty ("GCSInherited", gcsInheritedDisplayName,  inheritedLightweightType, RasterPropertySelector.GCSInherited, 970, category, false);
                    ECObjects.UI.ECPropertyPane.SetBooleanDisplayStrings (gCSInheritedProperty, app.GetLocalizedString ("GCSInherited"), app.GetLocalizedString ("GCSNOTInherited"));
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (gCSInheritedProperty);

                    m_geocodingStruct.Add (gCSInheritedProperty);

					Bentley.ECObjects.UI.ECPropertyPane.SetDontShowNullProperties (m_geocodingStruct);
                    }

                return m_geocodingStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterCorners with four 3D points for the upper-left, upper-right,
        /// lower-left and lower-right corners. All four share one DPoint3d type with the geoRef
        /// delegates, each is marked with SetRequiresReload, and the struct is set not to show null
        /// properties.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass CornersStruct
            {
            get
                {
                if (null == m_cornersStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999); 
                    m_cornersStruct = new ECObjects.Lightweight.LightweightClass ("RasterCorners", true);
                    ECObjects.Lightweight.LightweightProperty p;

                    string upperleftDisplayName     = app.GetLocalizedString ("UpperLeft");
                    string upperrightDisplayName    = app.GetLocalizedString ("UpperRight");
                    string lowerleftDisplayName     = app.GetLocalizedString ("LowerLeft");
                    string lowerrightDisplayName    = app.GetLocalizedString ("LowerRight");

                    var dpoint3dType = new ECObjects.Lightweight.LightweightDPoint3dType (new ECObjects.Lightweight.LightweightDPoint3dType.ValueDelegate (GetDPoint3dDelegate),
                                           new ECObjects.Lightweight.LightweightDPoint3dType.SetDelegate (SetDPoint3dDelegate));
                    dpoint3dType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    dpoint3dType.IsNullDelegate = m_geoRefPropertyNullDelegate;

                    // p is reused for each corner; every property is marked and added before p is
                    // reassigned to the next corner.
                    p   = LightweightPropertyHelper.CreateDPoint3dProperty ("RasterUpperLeft",  upperleftDisplayName,   dpoint3dType, RasterPropertySelector.Upperleft,  997, category, false);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (p);
                    m_cornersStruct.Add (p);

                    p   = LightweightPropertyHelper.CreateDPoint3dProperty ("RasterUpperRight", upperrightDisplayName,  dpoint3dType, RasterPropertySelector.Upperright, 996, category, false);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (p);
                    m_cornersStruct.Add (p);

                    p   = LightweightPropertyHelper.CreateDPoint3dProperty ("RasterLowerLeft",  lowerleftDisplayName,   dpoint3dType, RasterPropertySelector.Lowerleft,  995, category, false);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (p);
                    m_cornersStruct.Add (p);

                    p   = LightweightPropertyHelper.CreateDPoint3dProperty ("RasterLowerRight", lowerrightDisplayName,  dpoint3dType, RasterPropertySelector.Lowerright, 994, category, false);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (p);
                    m_cornersStruct.Add (p);

					Bentley.ECObjects.UI.ECPropertyPane.SetDontShowNullProperties (m_cornersStruct);
                    }

                return m_cornersStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterVectors with U and V 3D points. Both share one type with the geoRef
        /// delegates, are marked for reload and hidden with HideProperty before being added, and
        /// the struct is set not to show null properties.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass VectorsStruct
            {
            get
                {
                if (null == m_vectorsStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999); 
                    m_vectorsStruct = new ECObjects.Lightweight.LightweightClass ("RasterVectors", true);
                    ECObjects.Lightweight.LightweightProperty p;

                    string uvectorDisplayName   = app.GetLocalizedString ("U");
                    string vvectorDisplayName   = app.GetLocalizedString ("V");

                    var dpoint3dType = new ECObjects.Lightweight.LightweightDPoint3dType (new ECObjects.Lightweight.LightweightDPoint3dType.ValueDelegate (GetDPoint3dDelegate),
                                           new ECObjects.Lightweight.LightweightDPoint3dType.SetDelegate (SetDPoint3dDelegate));
                    dpoint3dType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    dpoint3dType.IsNullDelegate = m_geoRefPropertyNullDelegate;

                    const bool hidden = true;
                    p   = LightweightPropertyHelper.CreateDPoint3dProperty ("RasterUVector", uvectorDisplayName, dpoint3dType, RasterPropertySelector.UVector, 991, category, false);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (p);
                    ECObjects.UI.ECPropertyPane.HideProperty (p, hidden, false);
                    m_vectorsStruct.Add (p);

                    p   = LightweightPropertyHelper.CreateDPoint3dProperty ("RasterVVector", vvectorDisplayName, dpoint3dType, RasterPropertySelector.VVector, 989, category, false);
                    ECObjects.UI.ECPropertyPane.SetRequiresReload (p);
                    ECObjects.UI.ECPropertyPane.HideProperty (p, hidden, false);
                    m_vectorsStruct.Add (p);
					Bentley.ECObjects.UI.ECPropertyPane.SetDontShowNullProperties (m_vectorsStruct);
                    }

                return m_vectorsStruct;
                }
            }


        /// <summary>
        /// Lazily builds RasterScaleFactor with X and Y doubles tagged with the Scale extended
        /// type, sharing one double type that carries the geoRef delegates.
        /// </summary>
        private ECObjects.Lightweight.LightweightClass ScaleFactorStruct
            {
            get
                {
                if (null == m_scaleFactorStruct)
                    {
                    RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get();
                    ECObjects.Instance.IECInstance category = ECObjects.UI.ECPropertyPane.CreateCategory ("Geometry", app.GetLocalizedString ("Geometry"), null, 299999); 

                    m_scaleFactorStruct = new ECObjects.Lightweight.LightweightClass ("RasterScaleFactor", true);

                    string xDisplayName = app.GetLocalizedString ("X");
                    string yDisplayName = app.GetLocalizedString ("Y");

                    var doubleType = new ECObjects.Lightweight.LightweightDoubleType (new ECObjects.Lightweight.LightweightDoubleType.ValueDelegate (GetDoubleDelegate),
                                         new ECObjects.Lightweight.LightweightDoubleType.SetDelegate (SetDoubleDelegate));
                    doubleType.IsReadOnlyDelegate = m_geoRefPropertyReadOnlyDelegate;
                    doubleType.IsNullDelegate = m_geoRefPropertyNullDelegate;

                    var scalefactorxProperty = LightweightPropertyHelper.CreateDoubleProperty ("RasterScaleFactorX", xDisplayName, doubleType, RasterPropertySelector.ScalefactorX, 999, category, false);
                    ECObjects.UI.ECPropertyPane.SetExtendedType (scalefactorxProperty, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Scale);
                    m_scaleFactorStruct.Add (scalefactorxProperty);

                    var scalefactoryProperty = LightweightPropertyHelper.CreateDoubleProperty ("RasterScaleFactorY", yDisplayName, doubleType, RasterPropertySelector.ScalefactorY, 998, category, false);
                    ECObjects.UI.ECPropertyPane.SetExtendedType (scalefactoryProperty, ECObjects.UI.ECPropertyPane.PropertyExtendedType.Scale);
                    m_scaleFactorStruct.Add (scalefactoryProperty);
                    }

                return m_scaleFactorStruct;
                }
            }


        ///<summary>
        /// Defines the Schema of lightweight property names and Units for RasterPropertyEnabler
        ///</summary>
        ///<returns>IECSchema defining the schema of properties supported by RasterPropertyEnabler</returns>
        public override ECObjects.Schema.IECSchema Schema
            {
            get
                {
                // The first read creates RasterSchema with the arguments 1, 0 and "raster", then
                // adds RasterPropertiesClass, which builds and fills that class if no earlier read
                // has.
                if (null == m_schema)
                    {
                    m_schema = new ECObjects.Schema.ECSchema ("RasterSchema", 1, 0, "raster");
                    m_schema.AddClass (RasterPropertiesClass);
                    }

                return m_schema;
                }
            }


        ///<summary>
        /// Returns the properties of rasterElement that can be displayed in RasterPropertyEnabler
        ///</summary>
        ///<returns>PropertyStatus indicating if RasterPropertyEnabler has handled the rasterProperty selection</returns>
        public override PropertyStatus GetProperties (ECObjects.Instance.ECInstanceList propertyListOut, Bentley.Internal.MicroStation.Elements.Element mstnElement, Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory categoryMask)
            {
            // -1 cast to PropertyStatus marks the unhandled case and is returned both for a null
            // element and for any element whose Type is not Raster.
            const PropertyStatus notHandled = (PropertyStatus) (-1);

            if ((null != mstnElement) && (Bentley.Internal.MicroStation.Elements.Element.ElementType.Raster == mstnElement.Type))
                {
                // One instance is created per call from the shared class, with the element passed
                // in, and appended to propertyListOut; the list is not cleared first.
                propertyListOut.Add (RasterPropertiesClass.CreateInstance (mstnElement));
                return PropertyStatus.Success;
                }

            return notHandled;
            }
        } // end of class RasterPropertyEnabler
} // end of namespace Bentley.Properties.Raster
