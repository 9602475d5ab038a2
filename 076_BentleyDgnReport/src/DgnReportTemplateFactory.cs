/*
 * Describes DGN report templates to the reporting framework and starts report generation from one.
 * ReportTemplateClass builds an EC class on first read, with one property per constant declared
 * below. ECDgnReportTemplate reads its settings through those same constant names, and
 * EditTemplate seeds them on new instances. GenerateReport accepts only templates that implement
 * IECDgnReportTemplate. It wraps the template and report in an ECDgnReport and hands control to
 * InitializeReportStructure, which queries the data and writes the table.
 * GetReportTemplateFromInstance checks an instance's class name against ReportTemplateClass before
 * wrapping it.
 */
namespace Bentley.DgnReport
{
    using System;

    using Bentley.EC.ReportingServices;
    using Bentley.EC.ReportingServices.UI;
    using Bentley.EC.Controls;
    using Bentley.EC.Persistence.Query;
    using Bentley.EC.Presentation.Content;
    using Bentley.EC.Presentation;
    using Bentley.EC.Presentation.View;
    using Bentley.TableGenerator;
    using Bentley.ECObjects;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Instance;
    using Bentley.Collections;
    using Bentley.EC.Persistence;
    using Bentley.Exceptions;

    /// <summary>
    /// Implements the IECReportTemplateFactory interface.  This is the core object for creating Dgn Reports.
    /// </summary>
    public class DgnReportTemplateFactory : IECReportTemplateFactory, IECReportPresentationDescriptor, IECReportMultiTemplateSupport
    {
        #region DgnReport Template Constants
        /// <summary>
        /// ReportTemplateClass uses this name for the class it builds, and
        /// GetReportTemplateFromInstance compares against that class's name. EditTemplate also uses
        /// it to look up the class in the report server schema when it creates a new template.
        /// </summary>
        internal const string EC_DGNTEMPLATE_CLASSNAME = "DGN_REPORT_TEMPLATE";
        /// <summary>
        /// ReportTemplateClass declares properties under these names, and ECDgnReportTemplate and
        /// EditTemplate index instances by the same strings. Each constant therefore ties the class
        /// definition to every read and write of that setting.
        /// </summary>
        internal const string EC_TEMPLATE_HEADER_C_PROPERTY = "HEADER_CELL";
        internal const string EC_TEMPLATE_HEADER_TS_PROPERTY = "HEADER_TEXTSTYLE";
        internal const string EC_TEMPLATE_DETAIL_C_PROPERTY = "DETAIL_CELL";
        internal const string EC_TEMPLATE_DETAIL_TS_PROPERTY = "DETAIL_TEXTSTYLE";
        internal const string EC_TEMPLATE_TITLE_TS_PROPERTY = "TITLE_TEXTSTYLE";
        internal const string EC_TEMPLATE_NULLCHAR_PROPERTY = "NULL_CHARACTER";
        internal const string EC_TEMPLATE_IS_HORI_PROPERTY = "IS_HORIZONTAL";
        internal const string EC_TEMPLATE_CELL_WIDTH_PROPERTY = "CELL_WIDTH";
        internal const string EC_TEMPLATE_CELL_HEIGHT_PROPERTY = "CELL_HEIGHT";
        internal const string EC_TEMPLATE_MAIN_HEADER_CELL_PROPERTY = "MAIN_HEADER_CELL";
        internal const string EC_TEMPLATE_CELL_LIBRARY = "CELL_LIBRARY";
        internal const string EC_TEMPLATE_USE_CELL_TAG_PROPERTY = "USE_CELL_TAG";
        internal const string EC_TEMPLATE_SHOW_ITEM_NUMBER = "SHOW_ITEM_NUMBER";
        internal const string EC_TEMPLATE_ADJUST_COLUMN_WIDTH = "ADJUST_COLUMN_WIDTH";
        internal const string EC_TEMPLATE_DETAIL_TEXT_ALIGNMENT = "DETAIL_TEXT_ALIGNMENT";
        internal const string EC_TEMPLATE_WRAP_TEXT = "WRAP_TEXT";
        #endregion
        /// <summary>
        /// Holds the class built by ReportTemplateClass. It stays null until that property is first
        /// read.
        /// </summary>
        private IECClass m_reportTemplateClass;

        #region IECReportTemplateFactory Members

        /// <summary>
        /// Generates Dgn report based on the template and report instances.
        /// </summary>
        /// <param name="dataConnection">An open connection to the data.</param>
        /// <param name="reportsConnection">A connection to where the report instance will be stored.</param>
        /// <param name="report">An ECReport instance which will be used to generate the actual report.</param>
        /// <param name="reportTemplate">An ECReportTemplate instance which defines how the report will be styled.</param>
        /// <param name="extendedParameters">Any additional parameters that may be desired at the time of generation depending on the implementation</param>
        public void GenerateReport(Bentley.ECSystem.Repository.RepositoryConnection dataConnection,
            Bentley.ECSystem.Repository.RepositoryConnection reportsConnection, IECReport report,
            IECReportTemplate reportTemplate, IExtendedParameters extendedParameters)
        {
            // This check runs before the cast below, so a null template raises
            // ArgumentNullException rather than the invalid-template error.
            if (reportTemplate == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("reportTemplate"));
            // The as-cast yields null for any template that does not implement
            // IECDgnReportTemplate, and such a template is rejected.
            IECDgnReportTemplate dgnTemplate = reportTemplate as IECDgnReportTemplate;
            if (dgnTemplate == null)
                throw ThrowingPolicy.Apply(new ProgrammerException(LocalizableStrings.InvalidECReportTemplate));
            // A new ECDgnReport is created on every call, so its initialized flag starts false
            // each time and every call tries to build a table.
            IECDgnReport dgnReport = new ECDgnReport(dgnTemplate, report);
            // InitializeReportStructure returns false when there is no report, template, query or
            // data, or when AdjustColumnWidth and WrapText are both set. That result is dropped
            // here, so GenerateReport returns normally in all of those cases.
            dgnReport.InitializeReportStructure(reportTemplate.Instance.InstanceId);
        }

        /// <summary>
        /// The getter builds the class once and caches it in m_reportTemplateClass, so later reads
        /// return the same object. Cell names, text styles, the null character, the cell library
        /// and the alignment are strings. The layout switches are booleans, and cell width and
        /// height are doubles.
        /// </summary>
        public IECClass ReportTemplateClass
        {
            get
            {
                if (m_reportTemplateClass == null)
                {
                    m_reportTemplateClass = new ECClass(EC_DGNTEMPLATE_CLASSNAME, false);
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_DETAIL_C_PROPERTY, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_DETAIL_TS_PROPERTY, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_HEADER_C_PROPERTY, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_HEADER_TS_PROPERTY, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_IS_HORI_PROPERTY, ECObjects.BooleanType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_NULLCHAR_PROPERTY, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_TITLE_TS_PROPERTY, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_CELL_HEIGHT_PROPERTY, ECObjects.DoubleType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_CELL_WIDTH_PROPERTY, ECObjects.DoubleType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_USE_CELL_TAG_PROPERTY, ECObjects.BooleanType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_MAIN_HEADER_CELL_PROPERTY, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_CELL_LIBRARY, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_SHOW_ITEM_NUMBER, ECObjects.BooleanType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_ADJUST_COLUMN_WIDTH, ECObjects.BooleanType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_DETAIL_TEXT_ALIGNMENT, ECObjects.StringType));
                    m_reportTemplateClass.Add(new ECProperty(EC_TEMPLATE_WRAP_TEXT, ECObjects.BooleanType));
                }
                return m_reportTemplateClass;
            }
        }

        public IECReportTemplate GetReportTemplateFromInstance(IECInstance ecInstance)
        {
            // Only the class names are compared, so any instance whose class is named
            // DGN_REPORT_TEMPLATE is accepted and wrapped.
            if (ecInstance.ClassDefinition.Name != ReportTemplateClass.Name)
            {
                throw ThrowingPolicy.Apply(new ProgrammerException(LocalizableStrings.InvalidECInstanceType));
            }
            return new ECDgnReportTemplate(ecInstance);
        }

        /// <summary>
        /// Every report is treated as valid for every template.
        /// </summary>
        public bool IsReportValidForTemplate(IECReport report, IECReportTemplate reportTemplate)
        {
            return true;
        }

        /// <summary>
        /// This factory supplies no default template, so callers always receive null.
        /// </summary>
        public IECReportTemplate DefaultTemplate
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Brings up a defined form that will allow the user to edit the parameters of the template.
        /// </summary>
        /// <param name="reportTemplate">A report template to edit, or null if the form should used to create a new report template</param>
        /// <returns>The new ECReportTemplate created by the user.</returns>
        public IECReportTemplate EditTemplate(IECReportTemplate reportTemplate)
        {
            // The edit title is the default; the branch below replaces it when a new template is
            // created.
            string windowTitle = LocalizableStrings.EditTemplate;
            if (reportTemplate == null)
            {
                // A new template is built from the report server schema's class of the same name.
                // Its five boolean settings are then set to false because ECDgnReportTemplate
                // unboxes them directly from NativeValue, and that unboxing would throw if the
                // values were left null.
                reportTemplate = new ECDgnReportTemplate(ECReportServer.Instance.ReportSchema[EC_DGNTEMPLATE_CLASSNAME].CreateInstance());
                windowTitle = LocalizableStrings.CreateNewTemplate;
                reportTemplate.Instance[EC_TEMPLATE_USE_CELL_TAG_PROPERTY].NativeValue = false;
                reportTemplate.Instance[EC_TEMPLATE_IS_HORI_PROPERTY].NativeValue = false;
                reportTemplate.Instance[EC_TEMPLATE_SHOW_ITEM_NUMBER].NativeValue = false;
                reportTemplate.Instance[EC_TEMPLATE_ADJUST_COLUMN_WIDTH].NativeValue = false;
                reportTemplate.Instance[EC_TEMPLATE_WRAP_TEXT].NativeValue = false;
            }
            else if (reportTemplate is IECDgnReportTemplate == false)
                throw ThrowingPolicy.Apply(new ProgrammerException(LocalizableStrings.InvalidECReportTemplate));
            // The form works on the template passed in or on the one just created, and its result
            // is returned to the caller unchanged.
            EditDgnReportTemplateForm form = new EditDgnReportTemplateForm(reportTemplate, windowTitle);
            IECReportTemplate returnTemplate = form.EditDgnReportTemplate();
            return returnTemplate;
        }

        public string RightClickDisplay
        {
            get { return LocalizableStrings.InsertIntoDrawing; }
        }

        public string FactoryDescription
        {
            get { return LocalizableStrings.DGNTemplates; }
        }

        /// <summary>
        /// Each read creates a new application object. Right-click insertion is enabled only while
        /// the active model is not read-only.
        /// </summary>
        public bool IsRightClickEnabled
        {
            get
            {
                Bentley.Interop.MicroStationDGN.Application app = new Bentley.Interop.MicroStationDGN.ApplicationClass();
                return !app.ActiveModelReference.IsReadOnly;
            }
        }

        #endregion
    }
}
