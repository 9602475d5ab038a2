/*
 * Supplies the choice lists that property-grid fields in the raster Save As, attach and property
 * panes show; each class overrides GetStandardValueMemberArray to return localized label/value
 * pairs. The Save As converters read the MRasterSaveAsSettings object behind a property value.
 * Colour modes are filtered by the masks of every selected record, compressions by one record's
 * file type, and file types come from that record's own list. The name tables s_colorModes,
 * s_compressions and s_fileTypes are indexed by the engine's codes, so their order must match
 * those codes, and every entry of s_fileTypeCompressions must index into s_compressions. The other
 * converters return constant lists, except the geo priority list, which keeps only options that
 * every selected attachment supports.
 */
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
        /// <summary>The raster engine's colour modes by code; a mode is offered when its bit is set in the settings' mask.</summary>
        internal static readonly string[] s_colorModes = { "Monochrome", "Gray Scale", "256 Colors", "True Color", "True Color with Alpha" };

        /// <summary>
        /// Lists the colour modes the file type allows (bit n of ColorModeMask allows mode n) of every selected
        /// settings record.
        /// </summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // Starts with all bits set so that ANDing in each record's mask leaves only the modes
            // every selected record allows. If no value yields a settings record, every mode stays
            // offered.
            uint mask = uint.MaxValue;
            // Walks every selected property value, not just propVal, so a multi-selection sees the
            // common set. Example: masks 0b01011 and 0b00110 combine to 0b00010, which offers only
            // "Gray Scale" (mode 1).
            foreach (IECPropertyValue propValue in propertyDescriptor)
                {
                MRasterSaveAsSettings settings = null == propValue ? null : propValue.Instance.ReferenceObject as MRasterSaveAsSettings;
                if (null != settings)
                    mask &= settings.ColorModeMask;
                }

            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();
            // Mask bits above the table length are ignored. Each member's value is the mode's
            // index, which is its code.
            for (int mode = 0; mode < s_colorModes.Length; mode++)
                if (0 != (mask & (1u << mode)))
                    members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString (s_colorModes[mode]), mode));
            return members;
            }
        }

    // File\Raster Manager\Save As...: <List> Color Compression.
    public class CompressionTypeConverter : ECSimpleListTypeConverter
        {
        /// <summary>The raster engine's compressions by code.</summary>
        internal static readonly string[] s_compressions = { "No Compression", "LZW", "Deflate", "JPEG", "CCITT Group 4", "PackBits", "RLE" };

        /// <summary>The compressions each file type (by code, as FileTypeTypeConverter lists them) can be written with.</summary>
        private static readonly int[][] s_fileTypeCompressions = { new[] { 0, 1, 2, 3, 4, 5 }, new[] { 3 }, new[] { 2 }, new[] { 0, 6 }, new[] { 1 }, new[] { 3 }, new[] { 0, 6 } };

        /// <summary>Lists the compressions the selected file type can be written with.</summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();
            // Only the primary value's record is consulted here; the rest of the selection is not
            // read.
            MRasterSaveAsSettings settings = null == propVal ? null : propVal.Instance.ReferenceObject as MRasterSaveAsSettings;
            // A missing record, or a file type code with no row in the table, yields an empty list
            // rather than indexing out of range.
            if (null == settings || settings.FileType >= s_fileTypeCompressions.Length)
                return members;

            // Example: FileType 3 selects row {0, 6}, listing "No Compression" and "RLE" with
            // values 0 and 6.
            foreach (int compression in s_fileTypeCompressions[settings.FileType])
                members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString (s_compressions[compression]), compression));
            return members;
            }
        }

    // File\Raster Manager\Save As...: <List> Save File As.
    public class FileTypeTypeConverter : ECSimpleListTypeConverter
        {
        /// <summary>The raster engine's file types by code.</summary>
        internal static readonly string[] s_fileTypes = { "TIFF", "JPEG", "PNG", "BMP", "GIF", "JPEG 2000", "Intergraph RLE" };

        /// <summary>Lists the file types the settings' list holds (codes the names above lack show as their number), by name.</summary>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();
            MRasterSaveAsSettings settings = null == propVal ? null : propVal.Instance.ReferenceObject as MRasterSaveAsSettings;
            if (null == settings)
                return members;

            // The size and items are read through the native file type list held by the settings,
            // so the choices follow whatever that list contains.
            uint count = settings.GetFileTypeListSize ();
            for (uint index = 0; index < count; index++)
                {
                uint fileType = settings.GetFileTypeListItemAt (index);
                // Example: code 2 shows the localized "PNG", while code 9, beyond the table, shows
                // as "9".
                string name = fileType < s_fileTypes.Length ? RasterManager.GetLocalizedString (s_fileTypes[fileType]) : fileType.ToString ();
                members.Add (new ECStandardValueMember (name, (int)fileType));
                }
            // Sorting happens after all items are added, so the shown order comes from
            // Module1.CompareFileType and not from the native list order.
            members.Sort (Module1.CompareFileType);
            return members;
            }
        }

    // <List> Element class of the raster.
    public class RasterElementClassConverter : ECSimpleListTypeConverter
        {
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            // A fixed two-entry list whose labels come from MicroStationExt's string table rather
            // than RasterManager's. The values 0 and 2 are the codes stored for the property.
            members.Add (new ECStandardValueMember (MicroStationExt.GetLocalizedString ("Primary"), 0));
            members.Add (new ECStandardValueMember (MicroStationExt.GetLocalizedString ("Construction"), 2));
            return members;
            }
        }

    // File\Raster Manager\Save As...: <List> GCS From.
    public class RasterGCSInputSourceTypeConverter : Bentley.ECObjects.UI.ECSimpleListTypeConverter
        {
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            // The values are RasterGCSInputSource members cast to int, the same enum type that
            // TakeGCSFrom reads and writes.
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Current Model"), (int)RasterGCSInputSource.AmbientDgn));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Input Raster"), (int)RasterGCSInputSource.ExistingRaster));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("Name Specified"), (int)RasterGCSInputSource.NameSpecified));
            return members;
            }
        }

    // File\Raster Manager\Save As...: <List> Save Sister File As.
    public class SisterFileTypeConverter : ECSimpleListTypeConverter
        {
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            // Three fixed entries in this order, with SisterFileType members cast to int as their
            // values.
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("None"), (int)SisterFileType.None));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("HGR"), (int)SisterFileType.Hgr));
            members.Add (new ECStandardValueMember (RasterManager.GetLocalizedString ("World File"), (int)SisterFileType.WorldFile));
            return members;
            }
        }

    /// <summary>
    /// Offers only the coordinate-system sources that every selected attachment reports as a
    /// capability.
    /// </summary>
    public class AttachGeoPriorityTypeConverter : ECSimpleListTypeConverter
        {
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            // All four flags start true and can only be cleared, so the result is the intersection
            // across the selection. With nothing selected, or only null values, all four options
            // are offered.
            bool hasRasterHeader = true;
            bool hasSisterFile = true;
            bool hasAttachment = true;
            bool hasFile = true;

            foreach (IECPropertyValue propValue in propertyDescriptor)
                {
                // Null or IsNull values are skipped and do not restrict the list.
                if (null != propValue && !propValue.IsNull)
                    {
                    IAttachOptions attachOption = propValue.Instance.ReferenceObject as IAttachOptions;
                    // Each capability is queried only while its flag is still set, so an option
                    // already ruled out is not checked again.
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

            // Options are added in the order Attachment, File, RasterHeader, SisterFile, which is
            // the order shown. The File label comes from RasterManager, while the other three come
            // from RasterPropertiesEnablerApp.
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
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            // Four fixed entries whose values are DefaultZValueSource members, listed in this
            // order.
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
        protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray ();

            // A fixed list whose values skip 1, so a stored value of 1 matches no entry.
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
