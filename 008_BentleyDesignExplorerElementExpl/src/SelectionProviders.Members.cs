using System;
using System.Collections;
using System.Collections.Generic;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.MicroStation;
    using Bentley.UI.Controls.WinForms;

    /// <summary>
    /// Splits a string at a delimiter into its non-empty parts.
    /// </summary>
    internal class StringParser
    {
        private readonly string m_string;
        private readonly char m_delimiter;

        internal StringParser (string stringIn, char delimiterIn)
        {
            m_string = stringIn;
            m_delimiter = delimiterIn;
        }

        /// <summary>
        /// The parts in order; null for a null string.
        /// </summary>
        internal List<string> Parse ()
        {
            if (null == m_string)
                return null;
            List<string> parts = new List<string> ();
            foreach (string part in m_string.Split (m_delimiter))
                if (0 < part.Length)
                    parts.Add (part);
            return parts;
        }
    }

    public partial class SelectionProvider
    {
        /// <summary>
        /// The drawing's selection set changed: the view shows it anew.
        /// </summary>
        private void ElementSelectionCallback (AddIn addIn, AddIn.SelectionChangedEventArgs eventArgsIn)
        {
            ScheduleReload ();
        }

        /// <summary>
        /// The nodes among those given that show an element or a named group: only they take part
        /// in the drawing's selection.
        /// </summary>
        private static List<NavigatorNode> BuildNodesToAddToSelection (List<NavigatorNode> navigatorNodesIn)
        {
            List<NavigatorNode> nodes = new List<NavigatorNode> ();
            foreach (NavigatorNode node in navigatorNodesIn)
                if (node.DomainAdapter is NavElement || node.DomainAdapter is NavNamedGroup)
                    nodes.Add (node);
            return nodes;
        }

        private static List<NavigatorNode> BuildNodesToRemoveFromSelection (List<NavigatorNode> navigatorNodesIn)
        {
            return BuildNodesToAddToSelection (navigatorNodesIn);
        }
    }

    public partial class ElementIDSelectionProvider
    {
        /// <summary>
        /// Element IDs separated by spaces; "file:NAME" makes the IDs after it belong to that file,
        /// and IDs of a file that is not the open master file are skipped. IDs of no element are
        /// skipped too.
        /// </summary>
        private void AddElementIDs (string elementIDsStringIn)
        {
            m_elementIDList = new ArrayList ();
            List<string> tokens = new StringParser (elementIDsStringIn, DELIMITER_CHAR).Parse ();
            if (null == tokens)
                return;
            bool inOpenFile = true;
            foreach (string token in tokens)
            {
                if (token.StartsWith (FILE_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    inOpenFile = DgnFileObject.CheckIfMasterFile (token.Substring (FILE_PREFIX.Length));
                    continue;
                }
                long elementID;
                if (!inOpenFile || !Int64.TryParse (token, out elementID))
                    continue;
                Element element = Element.FromElementId (elementID);
                if (null != element)
                    m_elementIDList.Add (element);
            }
        }
    }

    public partial class NamedGroupSelectionProvider
    {
        /// <summary>
        /// The named group of that name in the active model; a name no group has is skipped.
        /// </summary>
        private void AddNamedGroup (string namedGroupIn)
        {
            if (null == m_namedGroupList)
                m_namedGroupList = new ArrayList ();
            foreach (Element element in ModelReference.Active.GetElements ())
            {
                NamedGroup namedGroup = element as NamedGroup;
                if (null != namedGroup && namedGroup.Name == namedGroupIn)
                {
                    m_namedGroupList.Add (namedGroup);
                    return;
                }
            }
        }
    }

    public partial class SavedViewSelectionProvider
    {
        /// <summary>
        /// The saved view of that name in the active model; a name no view has is skipped.
        /// </summary>
        private void AddSavedView (string savedViewIn)
        {
            if (null == m_savedViewList)
                m_savedViewList = new ArrayList ();
            foreach (Element element in ModelReference.Active.GetElements ())
            {
                View view = element as View;
                if (null != view && view.Name == savedViewIn)
                {
                    m_savedViewList.Add (view);
                    return;
                }
            }
        }
    }

    public partial class DgnLevelListProvider
    {
        /// <summary>
        /// A level was added, changed or deleted: the list is read anew.
        /// </summary>
        private void LevelChangeCallback (AddIn addIn, AddIn.LevelChangeEventArgs eventArgsIn)
        {
            ScheduleReload ();
        }
    }

    /// <summary>
    /// The header of a selection view that follows another tree: the selected element nodes of
    /// that tree, made anew for this one.
    /// </summary>
    public class NavTreeSelectionHeader : IChildHandler, IGetNameHandler
    {
        private readonly NavigatorTree m_sourceTree;

        public NavTreeSelectionHeader (NavigatorTree sourceTreeIn)
        {
            m_sourceTree = sourceTreeIn;
        }

        public virtual bool CanHaveChildren (NavigatorNode nodeIn)
        {
            return true;
        }

        public virtual List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<NavigatorNode> children = new List<NavigatorNode> ();
            DgnNavigatorNodeCreatorManager creatorManager = DgnNavigatorNodeCreatorManager.Get ();
            if (null == m_sourceTree || null == creatorManager)
                return children;
            List<NavigatorNode> selected = m_sourceTree.GetSelectedNavigatorNodes ();
            if (null == selected)
                return children;
            foreach (NavigatorNode sourceNode in selected)
            {
                NavElement navElement = sourceNode.DomainAdapter as NavElement;
                if (null == navElement || null == navElement.Element)
                    continue;
                NavigatorNode node = creatorManager.CreateNavigatorNodeForElement (nodeIn.Provider, navElement.Element);
                if (null != node)
                    children.Add (node);
            }
            return children;
        }

        public virtual string GetName (NavigatorNode nodeIn)
        {
            return (null == nodeIn) ? null : ElementExplorer.Get ().GetLocalizedString ("NODE_NAME_SelectionHeaderName");
        }
    }
}
