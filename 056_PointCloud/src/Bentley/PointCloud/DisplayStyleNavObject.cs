using System.Collections.Generic;
using System.Globalization;
using Bentley.DesignExplorer;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.PointCloud;

namespace Bentley.PointCloud
{
    /// <summary>The domain object of a display style's node in the styles tree: the style's element; its children are
    /// the style's classes, ordered by ClassifNodeComparer.</summary>
    public class DisplayStyleNavObject : IGetNameHandler, IChildHandler, IPropertyHandler, IActionGenerator
    {
        private readonly Element m_element;

        public DisplayStyleNavObject(Element element)
        {
            m_element = element;
        }

        public Element GetElement()
        {
            return m_element;
        }

        public PointCloudDisplayStyle Style
        {
            get { return PointCloudDisplayStyleListManager.FromElement(m_element); }
        }

        public string GetName(NavigatorNode nodeIn)
        {
            return null == Style ? m_element.Text : Style.Name;
        }

        public bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return null != Style && 0 != Style.Classes.Count;
        }

        public List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<NavigatorNode> children = new List<NavigatorNode>();
            foreach (PointCloudClassification classification in Style.Classes)
                children.Add(new NavigatorNode(nodeIn.Provider, new ClassifNavObject(m_element, classification)));
            children.Sort(new ClassifNodeComparer());
            return children;
        }

        public string GetPropertyString(NavigatorNode nodeIn, string propertyNameIn)
        {
            return "StyleName" == propertyNameIn ? GetName(nodeIn) : null;
        }

        public bool SetPropertyString(NavigatorNode nodeIn, string propertyNameIn, string valueIn)
        {
            if ("StyleName" != propertyNameIn || null == Style)
                return false;
            Style.Name = valueIn;
            return true;
        }

        /// <summary>Create, duplicate, delete and apply to the selected or open views.</summary>
        public int GetActionList(NavigatorNode nodeIn, List<Action> actionArrayOut)
        {
            int before = actionArrayOut.Count;
            DisplayStyleActions.AddStyleActions(actionArrayOut, this, true);
            return actionArrayOut.Count - before;
        }
    }

    /// <summary>The root of the styles tree: the point cloud display styles of the model.</summary>
    public class DisplayStyleNavHeader : IGetNameHandler, IChildHandler, IActionGenerator
    {
        private readonly Bentley.Internal.MicroStation.ModelReference m_model;

        public DisplayStyleNavHeader(System.IntPtr dgnModelRef)
        {
            m_model = Bentley.Internal.MicroStation.ModelReference.FromHandle(dgnModelRef);
        }

        public Bentley.Internal.MicroStation.ModelReference Model
        {
            get { return m_model; }
        }

        public string GetName(NavigatorNode nodeIn)
        {
            return Utilities.GetLocalizedString("Styles");
        }

        public bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return null != m_model;
        }

        public List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<NavigatorNode> children = new List<NavigatorNode>();
            foreach (PointCloudDisplayStyle style in PointCloudDisplayStyleListManager.GetStyles(m_model))
                children.Add(new NavigatorNode(nodeIn.Provider, new DisplayStyleNavObject(style.Element)));
            return children;
        }

        /// <summary>Only creating a style applies to the header.</summary>
        public int GetActionList(NavigatorNode nodeIn, List<Action> actionArrayOut)
        {
            int before = actionArrayOut.Count;
            DisplayStyleActions.AddStyleActions(actionArrayOut, this, false);
            return actionArrayOut.Count - before;
        }
    }

    /// <summary>The domain object of a class's node under a display style: the class and the style's element.</summary>
    public class ClassifNavObject : IGetNameHandler, IPropertyHandler, IItemCheckedHandler
    {
        private readonly Element m_element;

        public ClassifNavObject(Element element, PointCloudClassification classification)
        {
            m_element = element;
            Classification = classification;
        }

        public PointCloudClassification Classification { get; private set; }

        public Element GetElement()
        {
            return m_element;
        }

        public string GetName(NavigatorNode nodeIn)
        {
            return Classification.Name;
        }

        /// <summary>The class's check box shows ClassChecked.</summary>
        public bool IsChecked(NavigatorNode nodeIn)
        {
            return Classification.Checked;
        }

        public string GetPropertyString(NavigatorNode nodeIn, string propertyNameIn)
        {
            return "ClassChecked" == propertyNameIn ? Classification.Checked.ToString(CultureInfo.InvariantCulture) : null;
        }

        /// <summary>ClassChecked shows or hides the class's points.</summary>
        public bool SetPropertyString(NavigatorNode nodeIn, string propertyNameIn, string valueIn)
        {
            if ("ClassChecked" != propertyNameIn)
                return false;
            Classification.Checked = bool.Parse(valueIn);
            return true;
        }
    }
}
