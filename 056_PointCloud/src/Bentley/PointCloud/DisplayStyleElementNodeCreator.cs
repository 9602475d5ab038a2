/*
 * Supplies design-navigator nodes and actions for point cloud display style elements, and
 * registers itself as a property presentation filter. The constructor stores itself in a static
 * field, then adds itself to the navigator node-creator manager and to the property filter list.
 * Instance builds a creator on first read only if none has been constructed yet. Node creation
 * accepts only display style elements, and action requests are passed to whichever of two adapter
 * types the node carries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Imaging;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.DesignExplorer;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using Bentley.Properties;
using Bentley.UI.Attributes;
using PropertyManager = Bentley.Properties.PropertyManager;

namespace Bentley.PointCloud
    {
    [Bentley.DesignExplorer.ElementExplorer.InstanceOnLoad]
    internal partial class DisplayStyleElementNodeCreator : IElementNavigatorNodeCreator, IECPresentationFilter, IActionGenerator
        {
        #region fields
        /// <summary>
        /// Every constructor call sets this, so Instance returns the most recently constructed
        /// creator.
        /// </summary>
        private static DisplayStyleElementNodeCreator s_instance;
        #endregion

        public DisplayStyleElementNodeCreator()
            {
            s_instance = this;
            // When the manager is not available, navigator registration is skipped, but the
            // property filter below is still added.
            if (DgnNavigatorNodeCreatorManager.Get() != null)
                {
                DgnNavigatorNodeCreatorManager.Get().AddNavigatorNodeCreator(this);
                }
            PropertyManager.Instance.PropertyFilters.Add(this);
            }

        #region IECPresentationFilter members

        /// <summary>
        /// Returns Show for every property, whatever requestor, category or values are passed in.
        /// </summary>
        public virtual PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string
            stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
            {
            return PresentationFilterReturnValue.Show;
            }
        #endregion



        public static DisplayStyleElementNodeCreator Instance
            {
            get
                {
                // Constructing here also runs both registrations done in the constructor.
                if (s_instance == null)
                    {
                    s_instance = new DisplayStyleElementNodeCreator();
                    }
                return s_instance;
                }
            }

        /// <summary>
        /// A point cloud display style's element gets a style node; other elements are left to other creators.
        /// </summary>
        public virtual unsafe NavigatorNode CreateNavigatorNodeForElement(NodeCreateStatus* createStatusOut, INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.Elements.Element elementIn)
            {
            // For a null element or one of another type, null is returned and the status pointer
            // is left unwritten.
            if (null == elementIn || Bentley.Internal.MicroStation.Elements.Element.ElementType.PointCloudDisplayStyle != elementIn.Type)
                return null;
            *createStatusOut = NodeCreateStatus.STATUS_SUCCEED;
            return new NavigatorNode(providerIn, new DisplayStyleNavObject(elementIn));
            }

        public virtual int GetActionList(NavigatorNode nodeIn, List<Bentley.DesignExplorer.Action> actionArrayOut)
            {
            // The header adapter is tried before the object adapter. A node with neither yields 0
            // and adds nothing to the list.
            DisplayStyleNavHeader pPadnavHeader = nodeIn.DomainAdapter as DisplayStyleNavHeader;
            if (null != pPadnavHeader)
                {
                return pPadnavHeader.GetActionList(nodeIn, actionArrayOut);
                }
            DisplayStyleNavObject pPad = nodeIn.DomainAdapter as DisplayStyleNavObject;
            if (null != pPad)
                {
                return pPad.GetActionList(nodeIn, actionArrayOut);
                }
            return 0;
            }
        }

    }
