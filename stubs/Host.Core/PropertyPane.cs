// Stand-in for the host program: the settings of a property pane (filters, menu providers, requestor, what it
// shows), which makes the EC property pane for a set of instances.
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.Properties
{
    public class PropertyPane
    {
        private readonly ECFilterList m_filters = new ECFilterList ();
        private readonly ECMenuProviderList m_menuProviders;
        private readonly string m_requestor;
        private readonly bool m_showCategories;
        private readonly bool m_showToolbar;
        private readonly bool m_showDescription;
        private readonly string m_stateFileName;

        public PropertyPane (List<IECPresentationFilter> filters, ECMenuProviderList menuProviders, string requestor, bool showCategories, bool showToolbar, bool showDescription, string stateFileName, uint labelWidth)
        {
            if (null != filters)
                m_filters.AddRange (filters);
            m_menuProviders = menuProviders;
            m_requestor = requestor;
            m_showCategories = showCategories;
            m_showToolbar = showToolbar;
            m_showDescription = showDescription;
            m_stateFileName = stateFileName;
            LabelWidth = labelWidth;
        }

        public uint LabelWidth { get; private set; }

        /// <summary>A new EC property pane showing the instances with the pane's settings.</summary>
        public ECPropertyPane CreatePane (ECInstanceListSet instanceListSet)
        {
            return new ECPropertyPane (instanceListSet, m_filters, m_menuProviders, m_requestor, m_showCategories, m_showToolbar, m_showDescription, m_stateFileName);
        }
    }
}
