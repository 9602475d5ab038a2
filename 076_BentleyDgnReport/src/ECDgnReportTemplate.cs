/*
 * Reads DGN report template settings out of one wrapped EC instance, each through a property name
 * defined on DgnReportTemplateFactory. Boolean settings are unboxed straight from NativeValue.
 * String and double settings go through two helpers that turn a missing or null value into null
 * and -1. The detail alignment is parsed from its stored string, with a centered fallback. Clone
 * gives the copy its own cloned instance instead of sharing the original reference.
 */
namespace Bentley.DgnReport
{
    using System;
    using Interop.MicroStationDGN;

    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.EC.ReportingServices;

    /// <summary>
    /// Represents a Single Report Template.
    /// </summary>
    public class ECDgnReportTemplate : IECDgnReportTemplate, IECReportTemplate, ICloneable
    {
        /// <summary>
        /// Matches the namespace-qualified name of DgnReportTemplateFactory and is returned by
        /// ReportTemplateFactoryName.
        /// </summary>
        internal const string EC_DGN_REPORT_TEMPLATE_FACTORY = "Bentley.DgnReport.DgnReportTemplateFactory";
        private IECInstance m_reportTemplateInstance;

        /// <summary>
        /// The instance is stored without any check; GetReportTemplateFromInstance does the
        /// class-name check before calling this.
        /// </summary>
        protected internal ECDgnReportTemplate(IECInstance ecInstance) : base()
        {
            m_reportTemplateInstance = ecInstance;
        }

        public bool WrapText
        {
            get
            {
                // Unboxing throws if NativeValue is null or not a Boolean. EditTemplate sets all
                // five boolean settings to false on new templates, so they hold values from the
                // start.
                return (Boolean)Instance[DgnReportTemplateFactory.EC_TEMPLATE_WRAP_TEXT].NativeValue;
            }
        }

        public MsdTextJustification DetailTextAlignment
        {
            get
            {
                try
                {
                    // Enum.Parse needs an exact member name such as
                    // "msdTextJustificationCenterCenter", or numeric text. A null string throws
                    // ArgumentNullException, and empty or unknown text throws ArgumentException;
                    // both fall back to CenterCenter.
                    MsdTextJustification originXY = (MsdTextJustification)Enum.Parse(typeof(MsdTextJustification), GetStringPropertyValue(DgnReportTemplateFactory.EC_TEMPLATE_DETAIL_TEXT_ALIGNMENT));
                    return originXY;
                }
                catch (ArgumentNullException)
                {
                    return MsdTextJustification.msdTextJustificationCenterCenter;
                }
                catch (ArgumentException)
                {
                    return MsdTextJustification.msdTextJustificationCenterCenter;
                }
            }
        }

        public bool AdjustColumnWidth
        {
            get 
            {
                return (Boolean)Instance[DgnReportTemplateFactory.EC_TEMPLATE_ADJUST_COLUMN_WIDTH].NativeValue;
            }
        }

        public bool ShowItemNumber
        {
            get
            {
                return (Boolean)Instance[DgnReportTemplateFactory.EC_TEMPLATE_SHOW_ITEM_NUMBER].NativeValue;
            }
        }

        public string NullCharacter
        {
            // Returns null when unset, and ECDgnReport then writes that null for every missing
            // data value.
            get { return GetStringPropertyValue(DgnReportTemplateFactory.EC_TEMPLATE_NULLCHAR_PROPERTY); }
        }

        public bool IsHorizontal
        {
            get
            {
                return (Boolean)Instance[DgnReportTemplateFactory.EC_TEMPLATE_IS_HORI_PROPERTY].NativeValue;
            }
        }

        public double CellHeight
        {
            // Returns -1 when unset; ECDgnReport passes it through as the grid row height.
            get { return GetDoublePropertyValue(DgnReportTemplateFactory.EC_TEMPLATE_CELL_HEIGHT_PROPERTY); }
        }

        public double CellWidth
        {
            get { return GetDoublePropertyValue(DgnReportTemplateFactory.EC_TEMPLATE_CELL_WIDTH_PROPERTY); }
        }

        public string Name
        {
            // The property is read by a literal name, and it is not one of the properties that
            // ReportTemplateClass adds.
            get { return Instance["TEMPLATE_NAME"].StringValue; }
        }

        public string HeaderCell
        {
            get { return GetStringPropertyValue(DgnReportTemplateFactory.EC_TEMPLATE_HEADER_C_PROPERTY); }
        }

        public string DetailCell
        {
            get { return GetStringPropertyValue(DgnReportTemplateFactory.EC_TEMPLATE_DETAIL_C_PROPERTY); }
        }

        public string HeaderTextStyle
        {
            // The value is read through StringValue directly rather than through
            // GetStringPropertyValue, so an unset text style is not mapped to null by this class.
            get { return Instance[DgnReportTemplateFactory.EC_TEMPLATE_HEADER_TS_PROPERTY].StringValue; }
        }

        public string DetailTextStyle
        {
            get { return Instance[DgnReportTemplateFactory.EC_TEMPLATE_DETAIL_TS_PROPERTY].StringValue; }
        }

        public string TitleTextStyle
        {
            get { return Instance[DgnReportTemplateFactory.EC_TEMPLATE_TITLE_TS_PROPERTY].StringValue; }
        }

        public string MainHeaderCell
        {
            get { return GetStringPropertyValue(DgnReportTemplateFactory.EC_TEMPLATE_MAIN_HEADER_CELL_PROPERTY); }
        }

        public string CellLibrary
        {
            get { return Instance[DgnReportTemplateFactory.EC_TEMPLATE_CELL_LIBRARY].StringValue; }
        }

        /// <summary>
        /// Returns false if the template uses a grid table
        /// </summary>
        public bool UseCellTag
        {
            get {
                // When this is true, ECDgnReport builds a CellTable from the cell library instead
                // of a GridTable.
                return (Boolean)Instance[DgnReportTemplateFactory.EC_TEMPLATE_USE_CELL_TAG_PROPERTY].NativeValue;
            }
        }

        public IECInstance Instance
        {
            get { return m_reportTemplateInstance; }
            set { m_reportTemplateInstance = value; }
        }

        public string ReportTemplateFactoryName
        {
            get { return EC_DGN_REPORT_TEMPLATE_FACTORY; }
        }

        private string GetStringPropertyValue(string stringAccessor)
        {
            // Both helpers treat a property that is absent and one that is present but null the
            // same way.
            IECPropertyValue value = Instance.GetPropertyValue(stringAccessor);
            if (value == null || value.IsNull)
                return null;
            return value.StringValue;
        }

        private double GetDoublePropertyValue(string stringAccessor)
        {
            IECPropertyValue value = Instance.GetPropertyValue(stringAccessor);
            // -1.00 marks an unset size.
            if (value == null || value.IsNull)
                return -1.00;
            return value.DoubleValue;
        }

        #region ICloneable Members
        public object Clone()
        {
            // MemberwiseClone copies only the wrapper, so the next line swaps in a clone of the
            // instance; without it, both templates would share one instance.
            ECDgnReportTemplate size = this.MemberwiseClone() as ECDgnReportTemplate;
            size.Instance = ((ICloneable)Instance).Clone() as IECInstance;
            return size;
        }
        #endregion
    }

}
