// Stand-in for the host program: the marker settings of a callout's dynamic view: on/off overall and per category.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation.Elements
{
    public class DynamicViewSettings
    {
        private bool m_isOn;
        private readonly Dictionary<uint, bool> m_categories = new Dictionary<uint, bool> ();

        public bool IsOn
        {
            get { return m_isOn; }
        }

        public void SetIsOn (bool isOn)
        {
            m_isOn = isOn;
        }

        public void SetIsOn (bool isOn, uint xAttributeId)
        {
            m_categories[xAttributeId] = isOn;
        }

        /// <summary>One checked node per marker category; they are enabled while the markers are on.</summary>
        public void FillMarkerTreeView (TreeNodeCollection nodes)
        {
            foreach (KeyValuePair<uint, bool> category in m_categories)
            {
                TreeNode node = nodes.Add ("Marker " + category.Key);
                node.Checked = category.Value;
                node.Tag = new MarkerCategoryNodeData { xAttributeId = category.Key, isEnabled = m_isOn };
            }
        }
    }
}
