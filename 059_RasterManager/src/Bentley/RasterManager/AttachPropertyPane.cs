/*
 * Builds the property grid for raster attach options. The first call to SetAttachOptionsList
 * assembles a lightweight EC class named AttachSettings from several categories of properties. On
 * each call, every IAttachOptions object passed in is wrapped in an instance of that class and
 * handed to the base pane. FillProperties runs the category builders in a fixed order; each
 * builder binds properties to AttachProperty members and adds ordering numbers, display strings,
 * type converters or editors. The m_isDefault flag is read only while that class is built, and it
 * picks between the default-settings layout and the per-attachment layout.
 */
#region Using directives

using System;
using System.Collections;

using Bentley.Properties;
using Bentley.Properties.Raster;

using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

#endregion

namespace Bentley.RasterManager
	{
	public partial class AttachPropertyPane : ECPropertyPane
		{
		#region Member Variables

		/// <summary>
		/// Holds the AttachSettings class; it is built on the first call to SetAttachOptionsList
		/// and reused by every later call, so its property layout is fixed from then on.
		/// </summary>
		private LightweightClass                        m_ECClass               = null;
		private LightweightInt32Type                    m_intType               = null;
		private LightweightDoubleType                   m_doubleType            = null;
		private LightweightStringType                   m_stringType            = null;
		private LightweightElementColorType             m_colorType             = null;
		private LightweightBooleanType                  m_boolType              = null;
		private IsNullDelegate                          m_propertyNullDelegate  = null;
		/// <summary>
		/// Reused between calls: the set is cleared rather than replaced, and it is the object
		/// passed to the base pane each time.
		/// </summary>
		private ECInstanceListSet                       m_instanceListSet       = null;
		/// <summary>
		/// Selects the default-settings layout. It is consulted only by the Fill methods, which run
		/// once while m_ECClass is null, so changing it after the first SetAttachOptionsList call
		/// has no effect on the properties shown.
		/// </summary>
		private bool                                    m_isDefault             = false;

		#endregion

		#region Instantiate

		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		public void SetAttachOptionsList (ArrayList itemList)
			{
			// Lazy construction: the class and its property definitions are created only once;
			// later calls only rebuild the instances.
			if (null == m_ECClass)
				{
				m_ECClass = new LightweightClass("AttachSettings");
				this.FillProperties (m_ECClass);
				// Applied after all properties have been added, so it covers every property that
				// FillProperties created.
				ECPropertyPane.SetDontShowNullProperties (m_ECClass);
				}

			// Clearing the existing set keeps the same object the base pane already received,
			// instead of allocating a new one on every refresh.
			if (null == m_instanceListSet)
				m_instanceListSet = new ECInstanceListSet();
			else
				m_instanceListSet.Clear();

            // A null list leaves the set empty, but the empty set is still passed to the base pane
            // below, which clears whatever it showed before.
            if (itemList != null)
                {
    			// The foreach casts each ArrayList element to IAttachOptions, so an element of any
    			// other type throws InvalidCastException partway through the fill.
    			foreach (IAttachOptions object1 in itemList)
    				{
    				// Each option object goes into its own single-element list, so three options
    				// produce three lists of one instance each inside the set.
    				ECInstanceList instanceArray = new ECInstanceList();
    				IECInstance    instance1 = m_ECClass.CreateInstance (object1);

    				// Keeps a link from the EC instance back to the IAttachOptions object it was
    				// created from.
    				instance1.ReferenceObject = object1;
    				instanceArray.Add (instance1);

    				m_instanceListSet.Add (instanceArray);
    				}
                }

            // Called on every path, including a null or empty itemList, so the pane always
            // reflects the latest call.
            base.SetInstanceListSet (m_instanceListSet);
			}


		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillProperties (LightweightClass propertiesClassIn)
			{
			// Categories are added in descending category number (1000, 900, 850, 800, 700, 600,
			// 500, 400), with each property numbered just below its category. In default mode the
			// Bing Maps and Image categories are skipped.
			this.FillActionCategory (propertiesClassIn);
			this.FillGeneralCategory (propertiesClassIn);
			if (!m_isDefault)
				this.FillBingMapsCategory (propertiesClassIn);

			this.FillGeometryCategory (propertiesClassIn);
			this.FillColorCategory (propertiesClassIn);
			// FillImageCategory repeats this check internally, so calling it directly in default
			// mode also adds nothing.
			if (!m_isDefault)
				this.FillImageCategory (propertiesClassIn);

			this.FillDisplayPrintCategory (propertiesClassIn);
			this.FillExtendedCategory (propertiesClassIn);
			}

		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillActionCategory (LightweightClass propertiesClassIn)
			{
			// Category number 1000; its properties count down from 999, so the three default-mode
			// entries take 999, 998 and 997.
			IECInstance category = CreateCategory ("Action", RasterManager.GetLocalizedString("Action"), null, 1000, true);
			LightweightProperty newProperty;

			// Boolean properties here show localized Yes/No text instead of true/false.
			newProperty = LightweightPropertyHelper.CreateProperty ("PlaceInteractively",   RasterManager.GetLocalizedString("Place Interactively"), m_boolType, AttachProperty.PlaceInteractively, 999, category, false);
			SetBooleanDisplayStrings (newProperty, RasterManager.GetLocalizedString("Yes"), RasterManager.GetLocalizedString("No"));
			SetRequiresReload (newProperty);
			propertiesClassIn.Add (newProperty);

			// Only the default-settings layout offers the read-only and settings-dialog choices.
			if (m_isDefault)
				{
				newProperty = LightweightPropertyHelper.CreateProperty ("ReadOnly", RasterManager.GetLocalizedString("Attach Raster Read-Only"), m_boolType, AttachProperty.ReadOnly, 998, category, false);
				SetBooleanDisplayStrings (newProperty, RasterManager.GetLocalizedString("Yes"), RasterManager.GetLocalizedString("No"));
				propertiesClassIn.Add (newProperty);

				newProperty = LightweightPropertyHelper.CreateProperty ("OpenSettingsDialog", RasterManager.GetLocalizedString("Open Settings Dialog"), m_boolType, AttachProperty.OpenAttachOptionsDialog, 997, category, false);
				SetBooleanDisplayStrings (newProperty, RasterManager.GetLocalizedString("Yes"), RasterManager.GetLocalizedString("No"));
				propertiesClassIn.Add (newProperty);
				}
			}

		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillGeneralCategory (LightweightClass propertiesClassIn)
			{
			// Unlike the raster-specific categories, labels here come from PropertyManager's
			// localized strings.
			IECInstance category = CreateCategory ("General", PropertyManager.GetLocalizedString("General"), null, 900, true);
			LightweightProperty newProperty;

			// In default mode the level is edited as a name string through LevelNameEditor and
			// stored in AttachProperty.LevelName at number 898. Otherwise it is an integer stored
			// in AttachProperty.Level at number 899, using the standard Level extended type.
			if (m_isDefault)
				{
				IECInstance levelExtendedData;
				newProperty = LightweightPropertyHelper.CreateProperty ("Level", PropertyManager.GetLocalizedString("Level"), m_stringType, AttachProperty.LevelName, 898, category, false);
				levelExtendedData = CreateExtendedType ("AttachLevelName");
				SetExtendedType (newProperty, levelExtendedData);
				SetExtendedTypeWinFormUIEditor (levelExtendedData, typeof (LevelNameEditor));

				propertiesClassIn.Add (newProperty);
				}
			else
				{
				newProperty = LightweightPropertyHelper.CreateProperty ("Level", PropertyManager.GetLocalizedString("Level"), m_intType, AttachProperty.Level, 899, category, false);
				SetExtendedType (newProperty, PropertyExtendedType.Level);
				propertiesClassIn.Add (newProperty);
				}

			newProperty = LightweightPropertyHelper.CreateProperty ("Color", PropertyManager.GetLocalizedString("Color"), m_colorType, AttachProperty.Color, 897, category, false);
			SetExtendedType (newProperty, PropertyExtendedType.Color);
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("Style", PropertyManager.GetLocalizedString("Style"), m_intType, AttachProperty.Style, 896, category, false);
			SetExtendedType (newProperty, PropertyExtendedType.Style);
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("Weight", PropertyManager.GetLocalizedString("Weight"), m_intType, AttachProperty.Weight, 895, category, false);
			SetExtendedType (newProperty, PropertyExtendedType.Weight);
			propertiesClassIn.Add (newProperty);

			// The element class uses a custom extended type so that RasterElementClassConverter
			// turns its integer value into display text and back.
			newProperty = LightweightPropertyHelper.CreateProperty ("Class", PropertyManager.GetLocalizedString("ElementClass"), m_intType, AttachProperty.Class, 894, category, false);
			IECInstance extendedData = CreateExtendedType ("SaveAsClass");
			SetExtendedType (newProperty, extendedData);
			SetExtendedTypeTypeConverter (extendedData, typeof (RasterElementClassConverter));
			
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("Priority", PropertyManager.GetLocalizedString("Priority"), m_intType, AttachProperty.Priority, 893, category, false);
			// The entered priority is bounded to the range from -7864288 through 7864288.
			newProperty.MinimumValue = -7864288;
			newProperty.MaximumValue = 7864288;
			// The plain "{0}" format shows the integer without grouping or decimals, for example
			// 1200 rather than 1,200.
			SetFormatString (newProperty, "{0}");
			propertiesClassIn.Add (newProperty);
			}

		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillBingMapsCategory (LightweightClass propertiesClassIn)
			{
			// Added only outside default mode; its one property maps AttachProperty.BMLayer
			// through BingMapsLayerTypeConverter.
			IECInstance category = CreateCategory ("BingMapsLayer", RasterPropertiesEnablerApp.Get().GetLocalizedString ("BingMapsLayers"), null, 850, true);
			LightweightProperty newProperty;

			// Layers is held as an integer, and the type converter set below turns it into text
			// and back for display.
			newProperty = LightweightPropertyHelper.CreateProperty ("Layers", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Layers"), m_intType, AttachProperty.BMLayer, 849, category, false);

			IECInstance extendedData = CreateExtendedType ("AttachBingMapsLayer");
			SetExtendedType (newProperty, extendedData);
			SetExtendedTypeTypeConverter (extendedData, typeof (BingMapsLayerTypeConverter));
			SetRequiresReload (newProperty);

			propertiesClassIn.Add (newProperty);
			}

		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillGeometryCategory (LightweightClass propertiesClassIn)
			{
			// Geometry gets category number 700, which places it between Image (800) and Color
			// (600).
			IECInstance category = CreateCategory (
				"Geometry", RasterPropertiesEnablerApp.Get().GetLocalizedString("Geometry"), null, 700, true);
			LightweightProperty newProperty;
			newProperty = LightweightPropertyHelper.CreateProperty (
					"GeoPriority", RasterPropertiesEnablerApp.Get().GetLocalizedString ("GeoPriority"), m_intType, AttachProperty.GeoPriority, 699,
																		category, false);
			var customTypeDescriptor = CreateExtendedType ("AttachGeopriority");
			SetExtendedType (newProperty, customTypeDescriptor);
			SetExtendedTypeTypeConverter (customTypeDescriptor, typeof (AttachGeoPriorityTypeConverter));
			SetRequiresReload (newProperty);
			propertiesClassIn.Add (newProperty);

			// The two display strings stand for the true and false states of whether the
			// coordinate system is inherited from the model.
			LightweightProperty gcsInherited = LightweightPropertyHelper.CreateProperty ("GCSInheritedFromModel", RasterPropertiesEnablerApp.Get().GetLocalizedString ("GCSInheritedFromModelState"), m_boolType, AttachProperty.GCSInheritedFromModel, 698, category, false);
			SetBooleanDisplayStrings (gcsInherited, RasterPropertiesEnablerApp.Get().GetLocalizedString ("GCSInherited"), RasterPropertiesEnablerApp.Get().GetLocalizedString ("GCSNOTInherited"));
			propertiesClassIn.Add (gcsInherited);

			// The default Z-value source and the user-defined Z value are offered only in default
			// mode, as numbers 697 and 696.
			if (this.m_isDefault)
				{
				var defaultZValueFrom = LightweightPropertyHelper.CreateProperty (
						"DefaultZValueFrom", RasterManager.GetLocalizedString("Take Default Z Value From"), m_intType, AttachProperty.DefaultZValueFrom,
						697, category, false);
				var defaultZValueFromCustomtypeDescriptor = CreateExtendedType ("AttachDefaultZValueFrom");
				SetExtendedType (defaultZValueFrom, defaultZValueFromCustomtypeDescriptor);
				SetExtendedTypeTypeConverter (defaultZValueFromCustomtypeDescriptor, typeof (DefaultZValueFromTypeConverter));
				SetRequiresReload (defaultZValueFrom);
				propertiesClassIn.Add (defaultZValueFrom);

				LightweightProperty defaultZValueNew = LightweightPropertyHelper.CreateProperty (
						"UserDefinedDefaultZValue", RasterManager.GetLocalizedString("Default Z Value"), m_doubleType,
						AttachProperty.UserDefinedDefaultZValue, 696, category, false);
				// Five fixed decimals, so a Z value of 2.5 is shown as 2.50000.
				SetFormatString (defaultZValueNew, "{0:f5}");
				propertiesClassIn.Add (defaultZValueNew);
				}
			}

		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillImageCategory (LightweightClass propertiesClassIn)
			{
			// Guarding here keeps the method a no-op in default mode regardless of caller.
			if (!m_isDefault)
				{
				IECInstance category = CreateCategory ("Image", RasterPropertiesEnablerApp.Get().GetLocalizedString("Image"), null, 800, true);
				LightweightProperty newProperty = LightweightPropertyHelper.CreateProperty ("LogicalName", RasterPropertiesEnablerApp.Get().GetLocalizedString("LogicalName"), m_stringType, AttachProperty.LogicalName, 799, category, false);
				propertiesClassIn.Add (newProperty);

				newProperty = LightweightPropertyHelper.CreateProperty ("Description", RasterPropertiesEnablerApp.Get().GetLocalizedString("Description"),  m_stringType, AttachProperty.Description, 798, category, false);
				propertiesClassIn.Add (newProperty);
				}
			}


		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillColorCategory (LightweightClass propertiesClassIn)
			{
			// In default mode only Tint, Contrast, Brightness and Invert are added. The
			// per-attachment layout also adds Index1, Index0, BackgroundIndex and Transparency.
			var category = CreateCategory ("Color", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Color"), null, 600, true);
			var newProperty = LightweightPropertyHelper.CreateProperty ("Tint", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Tint"), m_colorType, AttachProperty.Tint, 599, category, false);
			SetExtendedType (newProperty, PropertyExtendedType.Color);
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("Contrast", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Contrast"), m_intType, AttachProperty.Contrast, 598, category, false);
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("Brightness", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Brightness"), m_intType, AttachProperty.Brightness, 597, category, false);
			propertiesClassIn.Add (newProperty);

			if (!m_isDefault)
				{
				// The two index colors use the color type and the standard Color extended type,
				// the same as Tint.
				newProperty = LightweightPropertyHelper.CreateProperty ("Index1",             RasterPropertiesEnablerApp.Get().GetLocalizedString ("Index1"), m_colorType, AttachProperty.Index1, 596, category, false);
				SetExtendedType (newProperty, PropertyExtendedType.Color);
				propertiesClassIn.Add (newProperty);

				newProperty = LightweightPropertyHelper.CreateProperty ("Index0",			 RasterPropertiesEnablerApp.Get().GetLocalizedString ("Index0"), m_colorType, AttachProperty.Index0, 595, category, false);
				SetExtendedType (newProperty, PropertyExtendedType.Color);
				propertiesClassIn.Add (newProperty);

				// BackgroundIndex is an integer shown through BackgroundIndexTypeConverter; like
				// other converter-backed choices here, it is also marked with SetRequiresReload.
				newProperty = LightweightPropertyHelper.CreateProperty ("BackgroundIndex",   RasterPropertiesEnablerApp.Get().GetLocalizedString ("BackgroundIndex"), m_intType, AttachProperty.BackgroundIndex, 594, category, false);
				var customTypeDescriptor = CreateExtendedType ("AttachBackgroundIndex");
				SetExtendedType (newProperty, customTypeDescriptor);
				SetExtendedTypeTypeConverter (customTypeDescriptor, typeof (BackgroundIndexTypeConverter));
				SetRequiresReload (newProperty);
				propertiesClassIn.Add (newProperty);
				}

			newProperty = LightweightPropertyHelper.CreateProperty ("Invert", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Invert"), m_boolType, AttachProperty.Invert, 593, category, false);
			SetBooleanDisplayStrings (newProperty, RasterPropertiesEnablerApp.Get().GetLocalizedString ("InvertDisplay"), RasterPropertiesEnablerApp.Get().GetLocalizedString ("NoInvertDisplay"));
			propertiesClassIn.Add (newProperty);

			// Transparency is numbered 592, after Invert at 593, so it follows Invert when
			// present.
			if (!m_isDefault)
				{
				newProperty = LightweightPropertyHelper.CreateProperty ("Transparency",		RasterPropertiesEnablerApp.Get().GetLocalizedString ("Transparency"), m_boolType, AttachProperty.Transparency, 592, category, false);
				SetBooleanDisplayStrings (newProperty, RasterPropertiesEnablerApp.Get().GetLocalizedString ("Show"), RasterPropertiesEnablerApp.Get().GetLocalizedString ("Hide"));
				propertiesClassIn.Add (newProperty);
				}
			}

		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillDisplayPrintCategory (LightweightClass propertiesClassIn)
			{
			// Every property in this category is added in both layouts, numbered 499 down to 492.
			var category = CreateCategory ("DisplayPrint", RasterPropertiesEnablerApp.Get().GetLocalizedString ("DisplayPrint"), null, 500, true);
            // Views is stored as a string, but it is edited through AttachViewFlagsTypeEditor
            // attached via the custom extended type, not typed in directly.
            LightweightProperty newProperty = LightweightPropertyHelper.CreateProperty("Views", RasterPropertiesEnablerApp.Get().GetLocalizedString("Views"), m_stringType, AttachProperty.Views, 499, category, false);
			var extendedData = CreateExtendedType ("AttachViewsFlags");
			SetExtendedType (newProperty, extendedData);
			SetExtendedTypeWinFormUIEditor (extendedData, typeof (AttachViewFlagsTypeEditor));
			SetRequiresReload (newProperty);
			propertiesClassIn.Add (newProperty);

			// The plane is an integer mapped to names by PlaneTypeConverter; extendedData is
			// reused from the Views property for the new extended type.
			newProperty = LightweightPropertyHelper.CreateProperty ("DisplayPlane", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Plane"), m_intType, AttachProperty.DisplayPlane, 498, category, false);
			extendedData = CreateExtendedType ("AttachRasterPlane");
			SetExtendedType (newProperty, extendedData);
			SetExtendedTypeTypeConverter (extendedData, typeof (PlaneTypeConverter));
			SetRequiresReload (newProperty);
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("Print", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Print"), m_boolType, AttachProperty.Print, 497, category, false);
			SetBooleanDisplayStrings (newProperty, RasterPropertiesEnablerApp.Get().GetLocalizedString ("Printable"), RasterPropertiesEnablerApp.Get().GetLocalizedString ("NotPrintable"));
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("InvertPrint", RasterPropertiesEnablerApp.Get().GetLocalizedString ("InvertPrint"), m_boolType, AttachProperty.PrintInvert, 496, category, false);
			SetBooleanDisplayStrings (newProperty, RasterPropertiesEnablerApp.Get().GetLocalizedString ("InvertPrint"), RasterPropertiesEnablerApp.Get().GetLocalizedString ("NotInvertPrint"));
			propertiesClassIn.Add (newProperty);

			// Both gamma values are doubles shown with five decimals, so 1 appears as 1.00000.
			newProperty = LightweightPropertyHelper.CreateProperty ("PrintGamma", RasterPropertiesEnablerApp.Get().GetLocalizedString ("PrintGamma"), m_doubleType, AttachProperty.PrintGamma, 495, category, false);
			SetFormatString (newProperty, "{0:f5}");
			propertiesClassIn.Add (newProperty);
			
			newProperty = LightweightPropertyHelper.CreateProperty ("DisplayGamma", RasterPropertiesEnablerApp.Get().GetLocalizedString ("DisplayGamma"), m_doubleType, AttachProperty.DisplayGamma, 494, category, false);
			SetFormatString (newProperty, "{0:f5}");
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("Clip", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Clip"), m_boolType, AttachProperty.Clip, 493, category, false);
			SetBooleanDisplayStrings (newProperty, RasterPropertiesEnablerApp.Get().GetLocalizedString ("Show"), RasterPropertiesEnablerApp.Get().GetLocalizedString ("Hide"));
			propertiesClassIn.Add (newProperty);

			// CreateBooleanProperty creates the property and sets its true and false display
			// strings in one call, instead of the separate SetBooleanDisplayStrings call used
			// elsewhere.
			LightweightProperty draping = LightweightPropertyHelper.CreateBooleanProperty (
				"Draping", RasterPropertiesEnablerApp.Get().GetLocalizedString ("Draping"), this.m_boolType, AttachProperty.Draping, 492, category, false, "Yes", "No");
			propertiesClassIn.Add (draping);
			}


		//---------------------------------------------------------------------------------------
		// @bsimethod
		//---------------------------------------------------------------------------------------
		private void FillExtendedCategory (LightweightClass propertiesClassIn)
			{
			// Extended is the lowest category at 400, with its two properties at 399 and 398,
			// added in both layouts.
			IECInstance category = CreateCategory ("Extended", RasterManager.GetLocalizedString("Extended"), null, 400, true);

			LightweightProperty newProperty;
			// Both Extended properties take their label and display strings from PropertyManager,
			// and each reuses its label as the text for the true state.
			newProperty = LightweightPropertyHelper.CreateProperty ("Snappable",  PropertyManager.GetLocalizedString("Snappable"), m_boolType, AttachProperty.Snappable,  399, category, false);
			SetBooleanDisplayStrings (newProperty, PropertyManager.GetLocalizedString("Snappable"), PropertyManager.GetLocalizedString("NotSnappable"));
			propertiesClassIn.Add (newProperty);

			newProperty = LightweightPropertyHelper.CreateProperty ("Locked",   PropertyManager.GetLocalizedString("Locked"), m_boolType, AttachProperty.Locked,   398, category, false);
			SetBooleanDisplayStrings (newProperty, PropertyManager.GetLocalizedString("Locked"), PropertyManager.GetLocalizedString("Unlocked"));
			propertiesClassIn.Add (newProperty);
			}

		#endregion
		}	// class AttachPropertyPane
	}	// namespace Bentley.RasterManager
