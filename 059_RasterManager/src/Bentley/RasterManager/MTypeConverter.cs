using MicroStationExt = Bentley.MicroStation.Templates.Support.TemplateExtensionManager;
using Bentley.ECObjects.UI;
using Bentley.Properties.Raster;
using Bentley.ECObjects;
using Bentley.Ustn.Raster;
using Bentley.ECObjects.Instance;
using System.Collections.Generic;
using Bentley.Properties;
using System.Drawing.Design;

namespace Bentley.RasterManager
    {
    // File\Raster Manager\Save As...: <List> Color.
    public class ColorModeTypeConverter : ECSimpleListTypeConverter
        {
        }

    // File\Raster Manager\Save As...: <List> Color Compression.
    public class CompressionTypeConverter : ECSimpleListTypeConverter
        {
        }

    // File\Raster Manager\Save As...: <List> Save File As.
    public class FileTypeTypeConverter : ECSimpleListTypeConverter
        {
        }

    // <List> Element class of the raster.
    public class RasterElementClassConverter : ECSimpleListTypeConverter
        {
        /// <summary>
        /// Lists only two element classes; the stored values are 0 and 2, so 1 is never offered.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            // The stored value is the number, not the text, so reordering entries changes only
            // display order.
            members.Add (new ECStandardValueMember (MicroStationExt.GetLocalizedString ("Primary"), 0));
            members.Add (new ECStandardValueMember (MicroStationExt.GetLocalizedString ("Construction"), 2));
            return members;
            }
        }

    // File\Raster Manager\Save As...: <List> GCS From.
    public class RasterGCSInputSourceTypeConverter : Bentley.ECObjects.UI.ECSimpleListTypeConverter
        {
        /// <summary>
        /// Each entry stores the RasterGCSInputSource enum value cast to int; the cast must match
        /// the type of the property being edited.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Current Model"), (int)RasterGCSInputSource.AmbientDgn));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Input Raster"), (int)RasterGCSInputSource.ExistingRaster));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Name Specified"), (int)RasterGCSInputSource.NameSpecified));
            return members;
            }
        }

    // File\Raster Manager\Save As...: <List> Save Sister File As.
    public class SisterFileTypeConverter : ECSimpleListTypeConverter
        {
        /// <summary>
        /// Offers the three sister file choices; the value stored is the SisterFileType enum value
        /// cast to int.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("None"), (int)SisterFileType.None));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("HGR"), (int)SisterFileType.Hgr));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("World File"), (int)SisterFileType.WorldFile));
            return members;
            }
        }

    /// <summary>
    /// Offers only the geo-reference sources that every selected attachment supports, so a choice
    /// made for a multi-selection is valid for all of them.
    /// </summary>
    public class AttachGeoPriorityTypeConverter : ECSimpleListTypeConverter
        {
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // Each flag starts true and can only be cleared; with no non-null value, all four
            // sources are listed.
            bool hasRasterHeader = true;
            bool hasSisterFile = true;
            bool hasAttachment = true;
            bool hasFile = true;

            foreach (IECPropertyValue propValue in propertyDescriptor)
                {
                // Null or null-valued entries are skipped and do not restrict the list.
                if (null != propValue && !propValue.IsNull)
                    {
                    IAttachOptions attachOption = propValue.Instance.ReferenceObject as IAttachOptions;
                    // Once a flag is false it stays false, so get_Capability is not queried again
                    // for that source.
                    if (hasRasterHeader && !attachOption.get_Capability (GEOCAPABILITY.RASTERHEADER))
                        hasRasterHeader = false;
                    if (hasSisterFile && !attachOption.get_Capability (GEOCAPABILITY.SISTERFILE))
                        hasSisterFile = false;
                    if (hasAttachment && !attachOption.get_Capability (GEOCAPABILITY.ATTACHMENT))
                        hasAttachment = false;
                    if (hasFile && !attachOption.get_Capability (GEOCAPABILITY.FILE))
                        hasFile = false;
                    }
                }

            // store the flag value into ECStandardValue structure.
            ECStandardValueMemberArray members = new ECStandardValueMemberArray();

            // add ECStandardValue into the structure if it supports.
            if (hasAttachment)
                members.Add(new ECStandardValueMember(RasterPropertiesEnablerApp.Get().GetLocalizedString("Attachment"), (int)RasterCoordinateSystemOption.Attachment));

            // The order of these checks fixes the display order: Attachment, File, RasterHeader,
            // SisterFile.
            if (hasFile)
                members.Add(new ECStandardValueMember(RasterManager.GetLocalizedString ("File"), (int)RasterCoordinateSystemOption.File));

            if (hasRasterHeader)
                members.Add(new ECStandardValueMember(RasterPropertiesEnablerApp.Get().GetLocalizedString("RasterHeader"), (int)RasterCoordinateSystemOption.RasterHeader));

            if (hasSisterFile)
                members.Add(new ECStandardValueMember(RasterPropertiesEnablerApp.Get().GetLocalizedString("SisterFile"), (int)RasterCoordinateSystemOption.SisterFile));

            return members;
            }
        }

    // Attach\Raster Properties: <List> Default Z Value From.
    public class DefaultZValueFromTypeConverter : Bentley.ECObjects.UI.ECSimpleListTypeConverter
        {
        /// <summary>
        /// Lists the four sources for the default Z value; the stored value is the
        /// DefaultZValueSource enum value cast to int.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Global Origin"), (int)DefaultZValueSource.GlobalOrigin));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Active ACS Origin"), (int)DefaultZValueSource.ActiveAcsOrigin));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Active View Depth"), (int)DefaultZValueSource.ActiveViewDepth));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("User Defined"), (int)DefaultZValueSource.UserDefined));

            return members;
            }
        }

    // <List> Interpolation mode.
    public class InterpolationTypeConverter : ECSimpleListTypeConverter
        {
        /// <summary>
        /// The stored values are 0, 2, 3, 4, 5 and 6; 1 is not offered, so the list index and the
        /// stored value differ after the first entry.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            // Entry order sets only display order; each entry keeps its own number.
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Default"), 0));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Nearest neighbour"), 2));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Average"), 3));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Preserve line"), 4));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Cubic convolution"), 5));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Bilinear"), 6));

            return members;
            }
        }
    }
