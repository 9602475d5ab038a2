using System;
using System.Text;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.Properties;

namespace Bentley.RasterManager
	{
	/// <summary>
	/// The value delegates of the attach property pane: each reads or writes the attach options the instance was
	/// created for (its instance data), the property's AttachProperty selector telling which value.
	/// </summary>
	public partial class AttachPropertyPane
		{
		/// <summary>isDefault: the pane of the default attachment options, else the one of the images being attached.</summary>
		public AttachPropertyPane (bool isDefault)
			{
			m_isDefault             = isDefault;
			m_propertyNullDelegate  = new IsNullDelegate (PropertyNullDelegate);

			m_intType               = new LightweightInt32Type (GetIntDelegate, SetIntDelegate);
			m_doubleType            = new LightweightDoubleType (GetDoubleDelegate, SetDoubleDelegate);
			m_stringType            = new LightweightStringType (GetStringDelegate, SetStringDelegate);
			m_colorType             = new LightweightElementColorType (GetIntDelegate, SetIntDelegate);
			m_boolType              = new LightweightBooleanType (GetBoolDelegate, SetBoolDelegate);
			m_intType.IsNullDelegate    = m_propertyNullDelegate;
			m_doubleType.IsNullDelegate = m_propertyNullDelegate;
			m_colorType.IsNullDelegate  = m_propertyNullDelegate;
			}

		/// <summary>
		/// The two binary colours apply to binary images only, the map layer to map attachments only, the Z value to
		/// a user-defined source only.
		/// </summary>
		private LWIsNullReturnValue PropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.Index0:
				case AttachProperty.Index1:
					return options.Binary ? LWIsNullReturnValue.NotNull : LWIsNullReturnValue.Yes;
				case AttachProperty.BMLayer:
					return options.IsBingMapsRaster ? LWIsNullReturnValue.NotNull : LWIsNullReturnValue.Yes;
				case AttachProperty.UserDefinedDefaultZValue:
					return (int) DefaultZValueSource.UserDefined == options.DefaultZValueFrom ? LWIsNullReturnValue.NotNull : LWIsNullReturnValue.Yes;
				}
			return LWIsNullReturnValue.NotNull;
			}

		private int GetIntDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.Level:              return options.Level;
				case AttachProperty.Color:              return options.Color;
				case AttachProperty.Style:              return options.Style;
				case AttachProperty.Weight:             return (int) options.Weight;
				case AttachProperty.Class:              return options.Class;
				case AttachProperty.Priority:           return options.Priority;
				case AttachProperty.BMLayer:            return options.BMLayer;
				case AttachProperty.GeoPriority:        return options.GeoPriority;
				case AttachProperty.DefaultZValueFrom:  return options.DefaultZValueFrom;
				case AttachProperty.Tint:               return options.Tint;
				case AttachProperty.Contrast:           return options.Contrast;
				case AttachProperty.Brightness:         return options.Brightness;
				case AttachProperty.Index0:             return options.Index0;
				case AttachProperty.Index1:             return options.Index1;
				case AttachProperty.BackgroundIndex:    return options.BackgroundIndex;
				case AttachProperty.DisplayPlane:       return options.DisplayPlane;
				}
			throw new ArgumentException ("not an int attach property: " + propertyData);
			}

		private void SetIntDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, int value)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.Level:              options.Level = value; break;
				case AttachProperty.Color:              options.Color = value; break;
				case AttachProperty.Style:              options.Style = value; break;
				case AttachProperty.Weight:             options.Weight = (uint) value; break;
				case AttachProperty.Class:              options.Class = value; break;
				case AttachProperty.Priority:           options.Priority = value; break;
				case AttachProperty.BMLayer:            options.BMLayer = value; break;
				case AttachProperty.GeoPriority:        options.GeoPriority = value; break;
				case AttachProperty.DefaultZValueFrom:  options.DefaultZValueFrom = value; break;
				case AttachProperty.Tint:               options.Tint = value; break;
				case AttachProperty.Contrast:           options.Contrast = value; break;
				case AttachProperty.Brightness:         options.Brightness = value; break;
				case AttachProperty.Index0:             options.Index0 = value; break;
				case AttachProperty.Index1:             options.Index1 = value; break;
				case AttachProperty.BackgroundIndex:    options.BackgroundIndex = value; break;
				case AttachProperty.DisplayPlane:       options.DisplayPlane = value; break;
				default: throw new ArgumentException ("not an int attach property: " + propertyData);
				}
			}

		private double GetDoubleDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.PrintGamma:                 return options.PrintGamma;
				case AttachProperty.DisplayGamma:               return options.DisplayGamma;
				case AttachProperty.UserDefinedDefaultZValue:   return options.UserDefinedDefaultZValue;
				}
			throw new ArgumentException ("not a double attach property: " + propertyData);
			}

		private void SetDoubleDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, double value)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.PrintGamma:                 options.PrintGamma = value; break;
				case AttachProperty.DisplayGamma:               options.DisplayGamma = value; break;
				case AttachProperty.UserDefinedDefaultZValue:   options.UserDefinedDefaultZValue = value; break;
				default: throw new ArgumentException ("not a double attach property: " + propertyData);
				}
			}

		/// <summary>Views: the numbers of the views (1 to 8) the raster shows in, comma separated.</summary>
		private string GetStringDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.LevelName:      return options.LevelName;
				case AttachProperty.LogicalName:    return options.LogicalName;
				case AttachProperty.Description:    return options.Description;
				case AttachProperty.Views:
					StringBuilder views = new StringBuilder ();
					for (int view = 0; view < 8; view++)
						if (options[view])
							views.Append (0 == views.Length ? "" : ",").Append (view + 1);
					return views.ToString ();
				}
			throw new ArgumentException ("not a string attach property: " + propertyData);
			}

		private void SetStringDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.LevelName:      options.LevelName = value; break;
				case AttachProperty.LogicalName:    options.SetLogicalName (value); break;
				case AttachProperty.Description:    options.Description = value; break;
				case AttachProperty.Views:
					bool[] on = new bool[8];
					foreach (string number in (value ?? "").Split (new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
						{
						int view;
						if (int.TryParse (number, out view) && view >= 1 && view <= 8)
							on[view - 1] = true;
						}
					for (int view = 0; view < 8; view++)
						options[view] = on[view];
					break;
				default: throw new ArgumentException ("not a string attach property: " + propertyData);
				}
			}

		private bool GetBoolDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.PlaceInteractively:     return options.PlaceInteractively;
				case AttachProperty.ReadOnly:               return options.ReadOnly;
				case AttachProperty.OpenAttachOptionsDialog: return options.OpenAttachOptionsDialog;
				case AttachProperty.GCSInheritedFromModel:  return options.GCSInheritedFromModel;
				case AttachProperty.Invert:                 return options.Invert;
				case AttachProperty.Transparency:           return options.Transparency;
				case AttachProperty.Print:                  return options.Print;
				case AttachProperty.PrintInvert:            return options.PrintInvert;
				case AttachProperty.Clip:                   return options.Clip;
				case AttachProperty.Draping:                return options.Draping;
				case AttachProperty.Snappable:              return options.Snappable;
				case AttachProperty.Locked:                 return options.Locked;
				}
			throw new ArgumentException ("not a boolean attach property: " + propertyData);
			}

		private void SetBoolDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, bool value)
			{
			IAttachOptions options = (IAttachOptions) instanceData;
			switch ((AttachProperty) propertyData)
				{
				case AttachProperty.PlaceInteractively:     options.PlaceInteractively = value; break;
				case AttachProperty.ReadOnly:               options.ReadOnly = value; break;
				case AttachProperty.OpenAttachOptionsDialog: options.OpenAttachOptionsDialog = value; break;
				case AttachProperty.GCSInheritedFromModel:  options.GCSInheritedFromModel = value; break;
				case AttachProperty.Invert:                 options.Invert = value; break;
				case AttachProperty.Transparency:           options.Transparency = value; break;
				case AttachProperty.Print:                  options.Print = value; break;
				case AttachProperty.PrintInvert:            options.PrintInvert = value; break;
				case AttachProperty.Clip:                   options.Clip = value; break;
				case AttachProperty.Draping:                options.Draping = value; break;
				case AttachProperty.Snappable:              options.Snappable = value; break;
				case AttachProperty.Locked:                 options.Locked = value; break;
				default: throw new ArgumentException ("not a boolean attach property: " + propertyData);
				}
			}
		}
	}
