/*
 * Turns one report and one DGN template into a table written into the drawing.
 * InitializeReportStructure runs the report's single query through a content model. It then builds
 * a GridTable or a CellTable depending on the template's UseCellTag and calls Create on the
 * result. Both builders take their columns in the order of the query's field display infos and
 * read each row's values by property accessor. Where a value is missing, they use the template's
 * null character.
 */
namespace Bentley.DgnReport
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Bentley.ECObjects.Instance;
    using Bentley.EC.ReportingServices;
    using Bentley.EC.Persistence.Query;
    using Bentley.EC.Presentation.Content;
    using Bentley.EC.Presentation;
    using Bentley.TableGenerator;
    using System.Globalization;
    using Bentley.Geometry;
    using Bentley.EC.Presentation.View;
    using Bentley.EC.Controls;
    using Bentley.UI.Controls.WinForms;
    using Bentley.EC.Presentation.PresentationElements;
    using Bentley.ECObjects.UI;

    /// <summary>
    /// Misc. methods to help make a report.
    /// </summary>
    internal class ECDgnReport : IECDgnReport
    {
        /// <summary>
        /// The grid table uses this text as the first column header when the template's
        /// ShowItemNumber is set.
        /// </summary>
        internal const string ITEM_NUMBER = "Item #";

        protected DPoint3d m_reportOrigin;

        /// <summary>
        /// The flag is set only after Create returns. A second call on the same object then returns
        /// true without writing another table, while every early false leaves it unset.
        /// </summary>
        private bool m_structureInitialized;
        private IECDgnReportTemplate m_dgnReportTemplate;
        private IECReport m_report;

        #region construction / initialization
        public ECDgnReport(IECDgnReportTemplate template, IECReport report)
        {
            m_dgnReportTemplate = template;
            m_report = report;
        }
        #endregion  // construction / initialization

        #region public properties
        public IECDgnReportTemplate DgnTemplate
        {
            get
            {
                if (m_dgnReportTemplate == null && TemplateId != null)
                    m_dgnReportTemplate = ECReportServer.Instance.GetTemplateById(TemplateId) as IECDgnReportTemplate;
                return m_dgnReportTemplate;
            }
            set { m_dgnReportTemplate = value; }
        }

        public IECReport Report
        {
            get
            {
                if (m_report == null && ReportId != null)
                    m_report = ECReportServer.Instance.GetReportById(ReportId);
                return m_report;
            }
            set { m_report = value; }
        }

        public string ReportId
        {
            get
            {
                return m_report == null ? null : m_report.Instance.InstanceId;
            }
            set
            {
                Report.Instance.InstanceId = value;
            }
        }

        public string TemplateId
        {
            get
            {
                return m_dgnReportTemplate == null ? null : m_dgnReportTemplate.Instance.InstanceId;
            }
            set
            {
                m_dgnReportTemplate.Instance.InstanceId = value;
            }
        }

        public DPoint3d ReportOrigin
        {
            get { return m_reportOrigin; }
            set { m_reportOrigin = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// The method returns false without writing anything in five cases: there is no report or
        /// template, AdjustColumnWidth and WrapText are both set, the report has no query, or the
        /// query returns no rows. In the last case it first shows an information message.
        /// </summary>
        public virtual bool InitializeReportStructure(string templateID)
        {
            if (this.m_structureInitialized)
                return true;
            if (this.Report == null || this.DgnTemplate == null)
                return false;

            //TableAPI doesn't yet support wrapping text with AdjustColumnWidth
            if (this.DgnTemplate.AdjustColumnWidth && this.DgnTemplate.WrapText)
                return false;

            //Query for the data
            ContentGroup group = new ContentGroup();
            // The content group is given a list holding only the report's own query.
            List<ECQuery> queryList = new List<ECQuery>();
            if (Report.Query == null)
                return false;
            queryList.Add(Report.Query);
            group.Queries = queryList;

            PersistenceServiceContentModelAdapter adapter = new PersistenceServiceContentModelAdapter(group, ECReportServer.Instance.Connection, -1);
            ContentServicePageableContainer model = adapter.GetModel() as ContentServicePageableContainer;

            // An empty result shows a message naming the report's display label and stops before
            // any table is built.
            if (model.Count < 1)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, LocalizableStrings.NoReportData, Report.DisplayLabel);
                RightToLeftAwareMessageBox.Show(msg, LocalizableStrings.NoReportDataCaption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0);
                return false;
            }

            TableAPI tableWriter;
            // When UseCellTag is true, values fill tagged cells from the cell library; otherwise a
            // plain grid with headers is drawn.
            if (this.DgnTemplate.UseCellTag)
                tableWriter = SetupCellTable(model);
            else
                tableWriter = SetupGridTable(model);
            
            // Both setup methods have already copied every value into strings, so the model can be
            // disposed before Create writes the table.
            model.Dispose();
            tableWriter.Create();
            this.m_structureInitialized = true;
            return this.m_structureInitialized;
        }

        private GridTable SetupGridTable(ContentServicePageableContainer container)
        {
            GridTable newTable = new GridTable("DGN Report");

            //Set Style values
            newTable.Title = this.Report.Name;
            newTable.AdjustColumnWidth = this.DgnTemplate.AdjustColumnWidth;
            newTable.WrapText = this.DgnTemplate.WrapText;
            // CellWidth and CellHeight come through as -1 when the template leaves them unset.
            newTable.ColumnWidth = this.DgnTemplate.CellWidth;
            newTable.RowHeight = this.DgnTemplate.CellHeight;
            newTable.HeaderTextStyle = this.DgnTemplate.HeaderTextStyle;
            newTable.DataTextStyle = this.DgnTemplate.DetailTextStyle;
            newTable.TitleTextStyle = this.DgnTemplate.TitleTextStyle;
            // The MsdTextJustification value is passed to the table as its underlying integer.
            newTable.Justification = (int)this.DgnTemplate.DetailTextAlignment;
            newTable.IsHorizontal = this.DgnTemplate.IsHorizontal;

            // The item-number header is added before the field headers, matching the row values
            // below, where the number also comes first.
            if (this.DgnTemplate.ShowItemNumber)
                newTable.AddHeader(ITEM_NUMBER);

            // The accessors are kept in the same order as the headers added in this loop, so each
            // value lands under its own label.
            List<string> columnAccessors = new List<string>();
            //Build my columns
            foreach (FieldDisplayInfo info in container.ContentGroup.FieldDisplayInfos)
            {
                newTable.AddHeader(info.Label);
                columnAccessors.Add(info.PropertyAccessor);
            }
            //Build my rows
            int rowCount = 1;
            // Rows are numbered from 1 across all pages of the result. With three elements, the
            // item column reads 1, 2, 3.
            foreach (ContentServiceElement element in container.ElementsInAllPages)
            {
                List<string> itemValues = new List<string>();
                if (this.DgnTemplate.ShowItemNumber)
                    itemValues.Add(rowCount.ToString(CultureInfo.CurrentCulture));

                IECInstance dataInstance = element.Element as IECInstance;
                foreach (string accessor in columnAccessors)
                {
                    // A property that is not found, or whose value is null, is written as the
                    // template's null character, which is itself null when that setting is unset.
                    IECPropertyValue value = dataInstance.FindPropertyValue(accessor, false, false, false);
                    if (value == null || value.IsNull)
                        itemValues.Add(this.DgnTemplate.NullCharacter);
                    else
                        itemValues.Add(PropertyValueUtility.GetDefaultDisplayString(value));
                }
                // Each row holds one value per header. For example, with item numbers and three
                // fields, there are four headers and four values.
                newTable.AddRow(itemValues);
                rowCount++;
            }

            return newTable;
        }

        private CellTable SetupCellTable(ContentServicePageableContainer container)
        {
            CellTable newTable = new CellTable("DGN Report");

            //Set up cell values
            newTable.CellLibrary = this.DgnTemplate.CellLibrary;
            // The title, header and data cells are named by the template and resolved from the
            // cell library set just above.
            newTable.TitleCell = this.DgnTemplate.MainHeaderCell;
            newTable.HeaderCell = this.DgnTemplate.HeaderCell;
            newTable.DataCell = this.DgnTemplate.DetailCell;

            //Get the list of column accessors
            List<string> columnAccessors = new List<string>();
            // No headers are added here; only the accessors are collected, to key the row values.
            foreach (FieldDisplayInfo info in container.ContentGroup.FieldDisplayInfos)
            {
                columnAccessors.Add(info.PropertyAccessor);
            }
            //Build my data values
            foreach (ContentServiceElement element in container.ElementsInAllPages)
            {
                // Values are keyed by the upper-cased accessor, so "name" becomes "NAME". Two
                // accessors that differ only in case, or the same accessor twice, make
                // Dictionary.Add throw ArgumentException.
                Dictionary<string, string> itemValues = new Dictionary<string, string>();

                IECInstance dataInstance = element.Element as IECInstance;
                foreach (string accessor in columnAccessors)
                {
                    IECPropertyValue value = dataInstance.FindPropertyValue(accessor, false, false, false);
                    if (value == null || value.IsNull)
                        itemValues.Add(accessor.ToUpperInvariant(), this.DgnTemplate.NullCharacter);
                    else
                        itemValues.Add(accessor.ToUpperInvariant(), PropertyValueUtility.GetDefaultDisplayString(value));
                }
                newTable.AddRow(itemValues);
            }

            return newTable;
        }

        /// <summary>
        /// This method does nothing here and is virtual, so a subclass can add a final step.
        /// </summary>
        public virtual void FinishReport()
        {
        }
        #endregion  // public methods
    }
}
