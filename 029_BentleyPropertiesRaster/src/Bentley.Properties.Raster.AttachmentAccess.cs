using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Raster;
using Icon = Bentley.MicroStation.WinForms.Icon;

namespace Bentley.Properties.Raster
{
	public partial class RasterPropertiesEnablerApp
	{
		/// <summary>
		/// The host's icon of that name at the size asked; null when it has none. The caller disposes the bitmap.
		/// </summary>
		public Bitmap GetIconByName (string iconName, ref Size iconSize)
		{
			using (Icon icon = new Icon (iconName, Icon.IconTypeFromMdlNameIcon, Icon.IconTypeFromMdlNameStyle, Icon.ColorIndexFromMdlNameIcon, ref iconSize))
			{
				System.Drawing.Icon systemIcon = icon.GetIcon ();
				return null == systemIcon ? null : systemIcon.ToBitmap ();
			}
		}
	}

	/// <summary>The attachment a property value of the pane belongs to.</summary>
	internal static class RasterOfValue
	{
		internal static RasterElement Get (object current)
		{
			IECPropertyValue value = current as IECPropertyValue;
			LightweightInstance instance = null == value ? null : value.Instance as LightweightInstance;
			return null == instance ? null : instance.InstanceData as RasterElement;
		}
	}

	public partial class GCSNameEditor
	{
		/// <summary>The raster record of the enumerator's current element; null when it isn't a raster.</summary>
		protected virtual unsafe HIERaster* GetRasterP (IEnumerator enumerator)
		{
			RasterElement raster = RasterOfValue.Get (enumerator.Current);
			return null == raster ? null : raster.RasterP;
		}

		/// <summary>Only GeoTIFF files store a coordinate system in the file: for them the dialog offers the ones GeoTIFF supports.</summary>
		protected virtual bool IsOnlyDisplayGeotiffSupportedGCS (IEnumerator enumerator)
		{
			RasterElement raster = RasterOfValue.Get (enumerator.Current);
			return null != raster && raster.Format.IndexOf ("GeoTIFF", StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}

	public partial class ViewFlagsTypeEditor
	{
		/// <summary>The views the first selected raster displays in.</summary>
		protected virtual void GetViewFlags (bool[] flags, IEnumerator enumerator)
		{
			RasterElement raster = RasterOfValue.Get (enumerator.Current);
			if (null != raster)
				Array.Copy (raster.Views, flags, Math.Min (flags.Length, raster.Views.Length));
		}

		/// <summary>Gives every selected raster, from the enumerator's current one on, these view flags.</summary>
		protected virtual void SetViewFlags (bool[] flags, IEnumerator enumerator)
		{
			do
			{
				RasterElement raster = RasterOfValue.Get (enumerator.Current);
				if (null != raster)
					Array.Copy (flags, raster.Views, Math.Min (flags.Length, raster.Views.Length));
			}
			while (enumerator.MoveNext ());
		}

		protected partial class ViewsFlagsControl
		{
			/// <summary>Draws the eight view buttons in 14-pixel columns.</summary>
			private unsafe void OnPaint (object sender, PaintEventArgs e)
			{
				for (int i = 0; i < 8; i++)
				{
					Rectangle rec = new Rectangle (i * 14, 0, 14, 20);
					DrawButton (e.Graphics, &rec, i);
				}
			}
		}
	}

	public partial class LayerEditor
	{
		/// <summary>File attachments have no layers to pick: the value stays.</summary>
		public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			return value;
		}
	}

	public partial class VirtualEarthEditor
	{
		/// <summary>File attachments have no map-service layers to pick: the value stays.</summary>
		public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			return value;
		}
	}

	public partial class PageNumberTypeConverter
	{
		/// <summary>The attachment's page, numbered from 1.</summary>
		protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			ECStandardValueMemberArray members = new ECStandardValueMemberArray ();
			RasterElement raster = RasterOfValue.Get (propVal);
			int page = null == raster ? 0 : raster.PageNumber;
			members.Add (new ECStandardValueMember ((page + 1).ToString (), page));
			return members;
		}
	}

	public partial class GeoPriorityTypeConverter
	{
		/// <summary>Where the placement comes from: 0 the attachment, 1 the file's header, 2 its world file.</summary>
		protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			RasterPropertiesEnablerApp app = RasterPropertiesEnablerApp.Get ();
			ECStandardValueMemberArray members = new ECStandardValueMemberArray ();
			members.Add (new ECStandardValueMember (app.GetLocalizedString ("Attachment"), 0));
			members.Add (new ECStandardValueMember (app.GetLocalizedString ("RasterHeader"), 1));
			members.Add (new ECStandardValueMember (app.GetLocalizedString ("SisterFile"), 2));
			return members;
		}
	}

	public partial class RasterChangeHandler
	{
		/// <summary>The values are read from the attachment each time: nothing is kept to refresh, and later handlers still run.</summary>
		public bool HandleChange (DgnProvider providerIn, IChangeContext changeContextIn)
		{
			return false;
		}
	}
}
