/*
 * Wraps one native raster attachment record behind the IAttachOptions interface. It reads and
 * writes the record's fields through the pointer given to the constructor. Most members pass
 * values straight through with plain casts between signed, unsigned and enum types, while contrast
 * and brightness go through the RasterManager unit helpers. Error state, capabilities and DEM
 * filters depend on whether the record yields a raster handle, and members with no native
 * counterpart return constants.
 */
using System;
using System.Runtime.CompilerServices;
using Bentley.Ustn.Raster;
using Bentley.MicroStation;
using Bentley.Internal.MicroStation;


namespace Bentley.RasterManager
{
    unsafe public class MRasterAttachItem : IAttachOptions, IDisposable
    {
        /// <summary>
        /// Every member dereferences this pointer without a null check, so it must point at a live
        /// record for as long as the wrapper is used.
        /// </summary>
        RasterAttachItem* m_pItem;

        /// <summary>
        /// Only the pointer is stored, so writes through this wrapper change the caller's native
        /// record directly.
        /// </summary>
        public MRasterAttachItem(RasterAttachItem* pItem)
        {
            m_pItem = pItem;
        }

        #region RasterAttachItem Methods

        public HIERaster* GetDgnRasterP()
        {
            return m_pItem->GetDgnRasterP();
        }

        /// <summary>
        /// The caller's numberOfPages pointer is passed on unchanged to the native call.
        /// </summary>
        public UInt32 GetPageNumber( UInt32* numberOfPages )
        {
            return m_pItem->GetPageNumber( numberOfPages );
        }
       
        public string Filespec
        {
            // new string(char*) copies the native null-terminated characters, so each read
            // allocates a fresh managed string.
            get { return new string (m_pItem->filespec); }
        }

        /// <summary>
        /// The native file status bits (a password error among them) of the attached file.
        /// </summary>
        public int FileStatus
        {
            get { return m_pItem->fileStatus; }
        }

        public bool MultipageRaster
        {
            // Page counts of 0 and 1 both read as a single-page raster.
            get { return m_pItem->numberOfPages > 1; }
        }

        public string StatusString
        {
            get { return new string (m_pItem->GetDefaultAttachmentStatusString()); }
        }
        
        #endregion

        #region IAttachOptions implementation

        /// <summary>
        /// HasWarning and HasError never both hold. An error means there is no raster handle, and a
        /// warning needs a handle plus a non-zero default attachment status; a handle with status 0
        /// gives neither.
        /// </summary>
        public bool HasWarning { get { return GetDgnRasterP() != null && m_pItem->GetDefaultAttachmentStatus() != 0 ? true : false; } }
        public bool HasError { get { return GetDgnRasterP() == null; } }
        /// <summary>
        /// The casts between Int32 and UInt32 are unchecked by default, so setting -1 stores
        /// 0xFFFFFFFF and a stored value above Int32.MaxValue reads back negative. Color, Index0,
        /// Index1, Tint and BackgroundIndex convert the same way.
        /// </summary>
        public virtual Int32 Level { get { return (int)m_pItem->Level; } set { m_pItem->Level = (UInt32)value; } }
        /// <summary>
        /// This member and OpenAttachOptionsDialog, ReadOnly, DefaultZValueFrom and
        /// UserDefinedDefaultZValue return constants and discard writes.
        /// </summary>
        public virtual string LevelName { get { return null; } set { } }
        public virtual Int32 Style { get { return m_pItem->LineStyle; } set { m_pItem->LineStyle = value; } }
        public virtual UInt32 Weight { get { return m_pItem->LineWeight; } set { m_pItem->LineWeight = value; } }
        public virtual Int32 Class { get { return m_pItem->Class; } set { m_pItem->Class = value; } }
        public virtual Int32 Priority { get { return m_pItem->Priority; } set { m_pItem->Priority = value; } }
        public virtual Int32 DisplayPlane { get { return (int)m_pItem->DisplayPriorityPlane; } set { m_pItem->DisplayPriorityPlane = (RasterDisplayPriorityPlane)value; } }
        public virtual Int32 Color { get { return (int)m_pItem->DefaultForegroundColor; } set { m_pItem->DefaultForegroundColor = (UInt32)value; } }
        public virtual Int32 Index1 { get { return (int)m_pItem->DefaultIndex1; } set { m_pItem->DefaultIndex1 = (UInt32)value; } }
        public virtual Int32 Index0 { get { return (int)m_pItem->DefaultIndex0; } set { m_pItem->DefaultIndex0 = (UInt32)value; } }
        public virtual bool Transparency { get { return m_pItem->DefaultTransparency; } set { m_pItem->DefaultTransparency = value; } }
        public virtual bool PlaceInteractively { get { return m_pItem->PlaceInteractively; } set { m_pItem->PlaceInteractively = value; } }
        public virtual bool OpenAttachOptionsDialog
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        public virtual bool ReadOnly { get { return false; } set { } }
        /// <summary>
        /// An existing attachment keeps its logical name and description; reads give null and
        /// SetLogicalName stores nothing.
        /// </summary>
        public virtual string LogicalName { get { return null; } }
        public virtual int SetLogicalName (string val) { return 32768; }
        public virtual string Description { get { return null; } set { } }
        public virtual bool IsBingMapsRaster { get { return m_pItem->BingMapsRaster; } }
        /// <summary>
        /// Every capability is reported available once a raster handle exists, and cap is never
        /// examined.
        /// </summary>
        public virtual bool get_Capability (GEOCAPABILITY cap) { return GetDgnRasterP () != null; }
        [IndexerName("ViewState")]
        public virtual bool this[Int32 viewNumber]
        {
            get { return m_pItem->GetViewState (viewNumber); }
            set { m_pItem->SetViewState (viewNumber, value); }
        }

        public virtual Int32 GeoPriority { get { return m_pItem->GeoPriority; } set { m_pItem->GeoPriority = value; } }
        public virtual Int32 Tint { get { return (Int32)m_pItem->DefaultTintColor; } set { m_pItem->DefaultTintColor = (uint)value; } }
        public virtual Int32 Contrast 
        { 
            get
            { 
                // The percentage is rounded half away from zero because the int cast alone
                // truncates toward zero. For example, 12.6 becomes 13 and -12.6 becomes -13.
                return (Int32)(RasterManager.rlUtilUnits_getPercentFromSignedRange (m_pItem->DefaultContrast) >= 0.0 
                    ? RasterManager.rlUtilUnits_getPercentFromSignedRange (m_pItem->DefaultContrast) + 0.5 
                    : RasterManager.rlUtilUnits_getPercentFromSignedRange (m_pItem->DefaultContrast) - 0.5); 
            }
            // The percentage is converted back into the native signed range. Brightness below uses
            // the same pair of conversions.
            set { m_pItem->DefaultContrast = RasterManager.rlUtilUnits_getSignedRangeFromPercent (value); }
        }
        public virtual Int32 Brightness
        {
            get
            {
                return (Int32)(RasterManager.rlUtilUnits_getPercentFromSignedRange (m_pItem->DefaultBrightness) >= 0.0
                    ? RasterManager.rlUtilUnits_getPercentFromSignedRange (m_pItem->DefaultBrightness) + 0.5
                    : RasterManager.rlUtilUnits_getPercentFromSignedRange (m_pItem->DefaultBrightness) - 0.5);
            }
            set { m_pItem->DefaultBrightness = RasterManager.rlUtilUnits_getSignedRangeFromPercent (value); }
        }
        public virtual Int32 BackgroundIndex { get { return (Int32)m_pItem->DefaultBackgroundColor; } set { m_pItem->DefaultBackgroundColor = (uint)value; } }
        public virtual bool Invert { get { return m_pItem->DefaultInvert; } set { m_pItem->DefaultInvert = value; } }
        public virtual bool Print { get { return m_pItem->DefaultPrint; } set { m_pItem->DefaultPrint = value; } }
        public virtual bool PrintInvert { get { return m_pItem->DefaultPrintInvert; } set { m_pItem->DefaultPrintInvert = value; } }
        public virtual Double DisplayGamma { get { return m_pItem->DefaultDisplayGamma; } set { m_pItem->DefaultDisplayGamma = value; } }
        public virtual Double PrintGamma { get { return m_pItem->DefaultPrintGamma; } set { m_pItem->DefaultPrintGamma = value; } }
        public virtual bool Clip { get { return m_pItem->DefaultClip; } set { m_pItem->DefaultClip = value; } }
        public virtual bool Snappable { get { return m_pItem->DefaultSnappable; } set { m_pItem->DefaultSnappable = value; } }
        public virtual bool Locked { get { return m_pItem->DefaultLocked; } set { m_pItem->DefaultLocked = value; } }
        public virtual bool Draping { get { return m_pItem->DefaultDraping; } set { m_pItem->DefaultDraping = value; } }
        public virtual bool GCSInheritedFromModel { get { return m_pItem->DefaultGCSInheritedFromModel; } set { m_pItem->DefaultGCSInheritedFromModel = value; } }
        public virtual int DefaultZValueFrom { get { return 0; } set { } }
        public virtual Double UserDefinedDefaultZValue { get { return 0.0; } set { } }
        public virtual int BMLayer 
        { 
            get 
            { 
                return (int)m_pItem->DefaultBMLayer; 
            } 
            set 
            { 
                m_pItem->DefaultBMLayer = (BingMapsLayer)value; 
            } 
        }
        
        public virtual bool Binary { get { return m_pItem->Binary; } }
        /// <summary>
        /// The raster handle is passed even when it is null, so mdlRaster_HasDEMFilters receives
        /// that case.
        /// </summary>
        public virtual bool HasDEMFilters { get { return RasterManager.mdlRaster_HasDEMFilters (GetDgnRasterP()); } }

        #endregion

        /// <summary>
        /// Nothing is released here, and this class never frees the native record.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
