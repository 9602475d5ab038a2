/*
 * Holds a template path and a list of viewports. The list is created on the first add, so
 * Viewports is null until a viewport is added. The constructor is private, so only code inside
 * this class creates models.
 */
using System.Collections.Generic;

namespace Syrofen.PrintPreparation
{
    public class PrintPrepModel
    {
		string m_templatePath;
        List<PrintPrepViewport> m_viewports;

        private PrintPrepModel()
        {
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so callers' changes go straight into
        /// the model.
        /// </summary>
        public IList<PrintPrepViewport> Viewports
        {
            get
            {
                return m_viewports;
            }
        }

        public string TemplatePath
        {
            get
            {
                return m_templatePath;
            }
            set
            {
                m_templatePath = value;
            }
        }

        void AddPrintPrepViewport(PrintPrepViewport viewport)
        {
            // Creates the list on first use, so an empty model keeps it null.
            if (m_viewports == null)
            {
                m_viewports = new List<PrintPrepViewport>();
            }

            m_viewports.Add(viewport);
        }
    }
}
