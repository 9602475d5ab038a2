/*
 * Presents the raster annotation hilite settings in an ECObjects property pane. The constructor
 * builds a lightweight class with two properties in one Hilite category: a dynamic hilite element
 * color and a transparency value. It then shows a single instance whose instance data is an
 * AnnotationsSettings object. Transparency reads and writes go through that object straight to the
 * native raster user-preferences structure, so each edit lands there immediately.
 */
using System;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Schema;
using Bentley.Properties;

namespace Bentley.RasterManager
    {
    public class AnnotationsSettingsPane : ECPropertyPane
        {
        private LightweightClass        m_ECClass   = null;
        /// <summary>
        /// The getter lambda casts the instance data to AnnotationsSettings and returns its
        /// Transparency, and the setter assigns the edited value back. This means any instance
        /// using this type must be created over an AnnotationsSettings object, which the
        /// constructor does with m_settings.
        /// </summary>
        private LightweightDoubleType   m_doubleType = LightweightDoubleType.Create (typeof(double), "", "", 0, 0, 1, 100,
                                            (instanceData, propertyData, arrayIndex, propVal) => ((AnnotationsSettings) instanceData).Transparency,
                                            (instanceData, propertyData, arrayIndex, propVal, value) => ((AnnotationsSettings) instanceData).Transparency = value);
        /// <summary>
        /// The color type's label and description are localized at field initialization, when the
        /// pane is constructed.
        /// </summary>
        private LightweightElementColorType
                                        m_colorType = new LightweightElementColorType (RasterManager.GetLocalizedString ("Hilite Color"), "", RasterManager.GetLocalizedString ("This color is partially transparent."));

        private ReadOnlyDelegate        m_propertyReadOnlyDelegate = null;
        /// <summary>
        /// Acts as the instance data behind the one displayed instance; it is owned by the pane and
        /// disposed with it.
        /// </summary>
        private AnnotationsSettings     m_settings = new AnnotationsSettings ();

        /*--------------------------------------------------------------------------------------*
        * Shows the one instance, over the raster user preferences, of the class FillProperties builds.
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public AnnotationsSettingsPane ()
            {
            m_ECClass = new LightweightClass ("AnnotationsSettings");
            // The class is populated before CreateInstance, so the instance carries both
            // properties.
            FillProperties (m_ECClass);

            // One list containing one instance, wrapped in a one-entry set, gives a pane that
            // edits exactly this object.
            ECInstanceList list = new ECInstanceList ();
            list.Add (m_ECClass.CreateInstance (m_settings));
            ECInstanceListSet instanceListSet = new ECInstanceListSet ();
            instanceListSet.Add (list);
            SetInstanceListSet (instanceListSet);
            }

        /// <summary>
        /// m_settings is disposed only on the explicit path; the base pane is disposed in both
        /// cases.
        /// </summary>
        protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                m_settings.Dispose ();
            base.Dispose (disposing);
            }
        /*--------------------------------------------------------------------------------------*
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void FillProperties (LightweightClass propertiesClassIn)
            {
            RasterManager    pApp = RasterManager.Get ();

            // Both properties are added under this single category, labeled with the localized
            // "Hilite" text.
            IECInstance category = CreateCategory ("General", RasterManager.GetLocalizedString ("Hilite"), null, 500, true);
            LightweightProperty hiliteColorProperty = LightweightPropertyHelper.CreateProperty ("Dynamic", RasterManager.GetLocalizedString ("Dynamic"), m_colorType,  AnnotationsSettingsProperty.DynamicHilite, 499, category, false);
            // The ElementColor extended type makes the pane treat the value as an element color
            // rather than a plain value.
            SetExtendedType (hiliteColorProperty, PropertyExtendedType.ElementColor);
            propertiesClassIn.Add (hiliteColorProperty);

            LightweightProperty transProperty = LightweightPropertyHelper.CreateProperty ("Transparency", RasterManager.GetLocalizedString ("Transparency"), m_doubleType,  AnnotationsSettingsProperty.HiliteTransparency, 498, category, false);
            // The Transparency extended type selects the transparency editor for the double value.
            SetExtendedType (transProperty, PropertyExtendedType.Transparency);
            propertiesClassIn.Add (transProperty);
            }

        /*---------------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        [return:MarshalAs(UnmanagedType.U1)]
        private bool PropertyReadOnlyDelegate (object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
            {
            // Returns false for every instance, property and index, so nothing in the pane is
            // read-only.
            return false;
            }

        /*---------------------------------------------------------------------------------**//**
        * @bsimethod
        +===============+===============+===============+===============+===============+======*/
        private class AnnotationsSettings : IDisposable
            {
            public AnnotationsSettings()
                {
                }

            void OnPreferencesChanged() {}

            public double Transparency
                {
                // Each get and set dereferences the pointer that mdlRasterUserprefs_get returns,
                // and no value is cached here, so the pane reads the current native value.
                get{ unsafe { return Module1.mdlRasterUserprefs_get()->transparency; } }
                set { unsafe { Module1.mdlRasterUserprefs_get()->transparency = value; } }
				}

            protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing)
                {
                }

            public void Dispose ()
                {
                this.Dispose (true);
                GC.SuppressFinalize (this);
                }
            }
        }
    }
