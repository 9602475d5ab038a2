// Stand-in for the EC reporting framework: the report server: the schema of report and template classes (the
// template class of each factory added to it), the data connection reports query, and the reports and templates
// it holds by id.
using System.Collections.Generic;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.ReportingServices
{
    public class ECReportServer
    {
        private static readonly ECReportServer s_instance = new ECReportServer ();
        private readonly ECSchema m_reportSchema = new ECSchema ("ReportingServices", 1, 0, "rpt");
        private readonly Dictionary<string, IECReport> m_reports = new Dictionary<string, IECReport> ();
        private readonly Dictionary<string, IECReportTemplate> m_templates = new Dictionary<string, IECReportTemplate> ();

        public static ECReportServer Instance
        {
            get { return s_instance; }
        }

        public IECSchema ReportSchema
        {
            get { return m_reportSchema; }
        }

        /// <summary>The connection to the data reports query.</summary>
        public RepositoryConnection Connection { get; set; }

        /// <summary>Takes the factory's template class into the report schema.</summary>
        public void AddFactory (IECReportTemplateFactory factory)
        {
            if (null == m_reportSchema.GetClass (factory.ReportTemplateClass.Name))
                m_reportSchema.AddClass (factory.ReportTemplateClass);
        }

        public void AddReport (IECReport report)
        {
            m_reports[report.Instance.InstanceId] = report;
        }

        public void AddTemplate (IECReportTemplate template)
        {
            m_templates[template.Instance.InstanceId] = template;
        }

        /// <summary>null when the server holds no report of that id.</summary>
        public IECReport GetReportById (string reportId)
        {
            IECReport report;
            return null != reportId && m_reports.TryGetValue (reportId, out report) ? report : null;
        }

        public IECReportTemplate GetTemplateById (string templateId)
        {
            IECReportTemplate template;
            return null != templateId && m_templates.TryGetValue (templateId, out template) ? template : null;
        }
    }
}
