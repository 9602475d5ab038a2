/*
 * Wraps element-template operations for topoGRAPH. pathFromTGName turns a short template name into
 * a path under the topoGRAPH folder, and the name-based methods pass that path to the
 * AttachAndApplyAny, ActivateAny and RemoveAny helpers. The listing methods walk the current
 * template file's node tree recursively and keep only the nodes that cannot have children. The
 * cell overloads also set the text style on the cell's text sub-elements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Interop.MicroStationDGN;
using Ele = Bentley.Internal.MicroStation.Elements.Element;
using Bentley.MicroStation.Templates.Support;

namespace Bentley.topoGRAPH.Core
{
    public partial class TGTemplateHelper
    {
        /// <summary>
        /// This is the root folder that pathFromTGName prepends and that FilterTGNodes matches
        /// against.
        /// </summary>
        private const string DEFAULTPATH = "topoGRAPH";
        /// <summary>
        /// For example, the name Contour becomes topoGRAPH\Contour.
        /// </summary>
        private const string SEPERATOR_TEMPLATE = "\\";
        private const string DEFAULTLEVELNAME = "Default";

		public static bool AttachAndApplyToElement(string name, Bentley.Interop.MicroStationDGN.Element element)
		{
			return AttachAndApplyAnyToElement(pathFromTGName(name), element);
		}

		public static bool AttachAndApplyToElement(string name, Ele element)
		{
			return AttachAndApplyAnyToElement(pathFromTGName(name), element);
		}

        /// <summary>
        /// The template is applied first, and then each text sub-element gets the text style; the
        /// returned value comes only from the template step.
        /// </summary>
        public static bool SetTextStyleAndTemplateToCell(string templatePath, Bentley.Interop.MicroStationDGN.TextStyle textStyle, CellElement cellElement)
        {
		    bool result = AttachAndApplyAnyToElement(templatePath, cellElement);
            ElementEnumerator elemEnum = cellElement.GetSubElements();
            while (elemEnum.MoveNext())
            {
                if (elemEnum.Current.IsTextElement())
                {
                    elemEnum.Current.AsTextElement().TextStyle = textStyle;
					result = result ? true : false;
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike the COM overload, this one sets text styles first and applies the template last,
        /// and it skips text elements whose string is null or empty.
        /// </summary>
        public static bool SetTextStyleAndTemplateToCell(string templatePath, uint textStyleId, Cell cellElement)
        {
            IIterator iter = cellElement.GetChildrenIterator();
            while (iter.MoveNextElement())
            {
                // Both plain text elements and text nodes are handled.
                if (iter.CurrentElement.Type == Ele.ElementType.Text || iter.CurrentElement.Type == Ele.ElementType.TEXT_NODE)
                {
                    Text textElement = (Text)iter.CurrentElement;
                    if (!string.IsNullOrEmpty(textElement.TextString))
                    {
                        textElement.SetTextStyleByID(textStyleId);
                    }
                }
            }
            return AttachAndApplyAnyToElement(templatePath, cellElement);
        }

        public static bool Activate(string name)
        {
            return ActivateAny(pathFromTGName(name));
        }

        public static IList<string> GetTGElementTemplates()
        {
            // The returned strings are node names, not full paths, so two leaves with the same
            // name in different folders both appear with identical text.
            List<ECXDataTreeNode> nodesList = FilterTGNodes(TemplateExtensionManager.ElementTemplateDataTree.CurrentFile.Nodes);
            List<string> tgTemplatesToReturn = new List<string>();
            foreach (ECXDataTreeNode node in nodesList)
            {
                tgTemplatesToReturn.Add(node.Name);
            }
            return tgTemplatesToReturn;
        }

        public static List<string> GetAllElementTemplates()
        {
            // Unlike GetTGElementTemplates, this returns the full path of every leaf, with no
            // topoGRAPH filter.
            List<ECXDataTreeNode> nodesList = FlattenAllNodes(TemplateExtensionManager.ElementTemplateDataTree.CurrentFile.Nodes);
            List<string> tgTemplatesToReturn = new List<string>();
            foreach (ECXDataTreeNode node in nodesList)
            {
                tgTemplatesToReturn.Add(node.FullPath);
            }
            return tgTemplatesToReturn;
        }
        public static bool RemoveFromElement(string name, Bentley.Internal.MicroStation.Elements.Element element)
        {
            return RemoveAnyFromElement(pathFromTGName(name), element);
        }

        public static string pathFromTGName(string name)
        {
            StringBuilder pathBuilder = new StringBuilder(DEFAULTPATH);
            pathBuilder.Append(SEPERATOR_TEMPLATE);
            pathBuilder.Append(name);
            string path = pathBuilder.ToString();
            return path;
        }

        private static List<ECXDataTreeNode> FilterTGNodes(ECXDataTreeNodeCollection nodesList)
        {
            List<ECXDataTreeNode> tgNodesList = new List<ECXDataTreeNode>();
            foreach (ECXDataTreeNode node in nodesList)
            {
                // A node is kept when it cannot have children and its full path starts with the
                // topoGRAPH prefix; folder nodes are never added but are still searched.
                if (!node.AllowChildren 
                    && node.FullPath.StartsWith(DEFAULTPATH))
                {
                    tgNodesList.Add(node);
                }
                // The recursion is depth-first, so the results follow tree order, with each node's
                // matches placed before those of its next sibling.
                if (node.Nodes.Count > 0)
                {
                    tgNodesList.AddRange(FilterTGNodes(node.Nodes));
                }
            }
            return tgNodesList;
        }

        private static List<ECXDataTreeNode> FlattenAllNodes(ECXDataTreeNodeCollection nodesList)
        {
            List<ECXDataTreeNode> flatTreeNodes = new List<ECXDataTreeNode>();
            foreach (ECXDataTreeNode node in nodesList)
            {
                // This is the same leaf rule as in FilterTGNodes, without the path prefix check.
                if (!node.AllowChildren)
                {
                    flatTreeNodes.Add(node);
                }
                if (node.Nodes.Count > 0)
                {
                    flatTreeNodes.AddRange(FlattenAllNodes(node.Nodes));
                }
            }
            return flatTreeNodes;
        }
    }
}
