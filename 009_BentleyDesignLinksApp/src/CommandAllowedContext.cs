/*
 * Decides whether a Design Links key-in may run right now. It bases this on the link of a
 * navigator node, the node and link set selections, the project document's document-management
 * access, and whether the active file is writable. A context is built for one evaluation, and
 * IsCommandAllowed picks the rule for the key-in and calls the query methods that rule needs.
 * Several queries read application state on first use and keep the answer in a field that starts
 * at -1 (or Unknown), so later calls on the same context repeat the first answer. The refresh,
 * local-change, checkout, access and active-file checks are read again on every call. Key-ins it
 * does not recognise are allowed.
 */
namespace Bentley.DesignLinksApp
{
    using Bentley.DesignLinks;
    using Module1 = c.Module1;
    using Bentley.DesignExplorer;
    using Bentley.Internal.MicroStation;
    using System.Collections;
    using System.Collections.Generic;
    using Bentley.Ustn;
    using Bentley.Internal.MicroStation.Elements;

    /// <summary>
    ///  The CommandAllowedContext class is used to initialize a list of conditions
    ///  relevant to Design Links at the time that a command is evaluated.
    ///  It will compute that context and provide access to specific methods to query
    ///  the pertinent state of the environment.  This is used to determine whether
    ///  a command such as LINK ADD will succeed.
    /// </summary>
    partial class CommandAllowedContext
    {
        /// <summary>
        /// Link data of the node the command applies to; stays null when no node was passed and
        /// none is singly selected, which makes FOLLOW and LINKS ADD ELEMENT BYSELECTEDNODES
        /// refuse.
        /// </summary>
        ILink                   m_link;
        /// <summary>
        /// Holds -1 until IsTreeModifyAllowed first runs, then 1 or 0; the int fields below use the
        /// same -1 "not yet read" value, so each of those queries looks at the application at most
        /// once per context.
        /// </summary>
        int                     m_modifyAllowedFlag;
        /// <summary>
        /// Needed beside m_docAccess because Unknown is both its starting value and a possible
        /// answer, so m_docAccess alone cannot tell "not read" from "read, not a DMS document".
        /// </summary>
        bool                    m_accessInitialized;
        MSDocumentAccess        m_docAccess;
        int                     m_numTreesSelected;
        int                     m_numNodesSelected;
        int                     m_proxyNodeFlag;
        int                     m_haveActiveTree;
        /// <summary>
        /// The value cast from -1 marks "not yet read" for IsLibraryMode.
        /// </summary>
        ProjectLocation         m_projectLocation;

        /// <summary>
        /// A null node means "use the selection": the single selected node of the manage tree
        /// supplies the link instead.
        /// </summary>
        public CommandAllowedContext(NavigatorNode navNode)
        {
            if (null == navNode)
            {
                navNode = DesignLinksApp.Get().GetSingleSelectedNode(LinkTreeKey.MANAGE_TREE);
                if (null != navNode)
                    DesignLinksApp.UtilNodeDataFromNavNode(ref m_link, navNode);
            }
            else
            {
                DesignLinksApp.UtilNodeDataFromNavNode(ref m_link, navNode);
            }
            // Every cache is reset to its "not yet read" value, so the first call of each query
            // does the real lookup.
            m_modifyAllowedFlag = -1;
            m_numTreesSelected = -1;
            m_numNodesSelected = -1;
            m_proxyNodeFlag = -1;
            m_haveActiveTree = -1;
            m_projectLocation = (ProjectLocation)(-1);
            m_docAccess = MSDocumentAccess.Unknown;
        }

        /// <summary>
        /// Reads the current user's access to the project document once and caches it; with no
        /// project document, or one that is not a DMS document, the answer is Unknown.
        /// </summary>
        public MSDocumentAccess DMSDocumentMode()
        {
            if (!m_accessInitialized)
            {
                MSDocument pdoc = DesignLinksApp.Get().ProjectDocument;
                if (null != pdoc && pdoc.IsDMSDocument())
                {
                    m_docAccess = pdoc.GetCurrentUserAccess();
                }
                // Set even when nothing was read, so a non-DMS document is not looked up again on
                // each call.
                m_accessInitialized = true;
            }
            return m_docAccess;
        }
        /// <summary>
        /// Not cached: each call asks the project document again; false when there is no document
        /// or it is not a DMS document.
        /// </summary>
        public bool DMSDocumentNeedsRefresh()
        {
            MSDocument pdoc = DesignLinksApp.Get().ProjectDocument;
            if (null != pdoc && pdoc.IsDMSDocument())
            {
                return pdoc.NeedsRefresh();
            }
            return false;
        }
        public bool DMSDocumentHasLocalChanges()
        {
            MSDocument pdoc = DesignLinksApp.Get().ProjectDocument;
            if (null != pdoc && pdoc.IsDMSDocument())
            {
                return pdoc.HasLocalChanges();
            }
            return false;
        }
        /// <summary>
        /// True only when the cached access is not Unknown, so a DMS document whose user access
        /// comes back Unknown counts as non-DMS here.
        /// </summary>
        public bool IsDMSDocument()
        {
            return (MSDocumentAccess.Unknown != DMSDocumentMode());
        }

        /// <summary>
        /// With no project document this answers true, so documents outside a DMS never block
        /// editing on this check.
        /// </summary>
        public bool IsTreeDocumentOutToMe()
        {
            bool retVal = true;
            MSDocument pdoc = DesignLinksApp.Get().ProjectDocument;
            if (null != pdoc)
            {
                // Relies on the order of MSDocumentAccess: any access below Write means the
                // document is not out to this user.
                if (MSDocumentAccess.Write > pdoc.GetCurrentUserAccess())
                {
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Like IsTreeDocumentOutToMe, but uses the access the user could obtain rather than the
        /// access held now; true when there is no project document.
        /// </summary>
        public bool CanTreeDocumentBeCheckedOut()
        {
            bool retVal = true;
            MSDocument pdoc = DesignLinksApp.Get().ProjectDocument;
            if (null != pdoc)
            {
                if (MSDocumentAccess.Write > pdoc.GetAvailableAccess())
                {
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads the project location from the active tree list source on first call only; later
        /// calls reuse it.
        /// </summary>
        public bool IsLibraryMode()
        {
            if ((ProjectLocation)(-1) == m_projectLocation)
            {
                ITreeListSource activeTL = DesignLinksApp.Get().ActiveTreeListSource;
                m_projectLocation = activeTL.GetProjectLocation();
            }
            return (ProjectLocation.LIBRARY == m_projectLocation);
        }

        /// <summary>
        /// Cached as 1 or 0 on first call, from whether the application has a project tree at that
        /// moment.
        /// </summary>
        public bool HaveActiveTree()
        {
            if (0 > m_haveActiveTree)
            {
                int attempt = (null != DesignLinksApp.Get().ProjectTree) ? 1 : 0;
                m_haveActiveTree = attempt;
            }
            bool retVal = (1 == m_haveActiveTree ? true : false);
            return retVal;
        }
        /// <summary>
        /// Not cached: compares the project document's file name with the master file name,
        /// ignoring case, so names differing only in letter case count as the same file.
        /// </summary>
        public bool IsTreeInActiveFile()
        {
            bool retVal = false;
            MSDocument pdoc = DesignLinksApp.Get().ProjectDocument;
            if (null != pdoc)
            {
                unsafe
                {
                    string m1 = pdoc.GetFileName();
                    // Native call; the master file's name comes back as a character pointer and is
                    // copied into a managed string for the comparison.
                    DgnFile* pFile = Module1.mdlDgnFileObj_getMasterFile();
                    if (0 == string.Compare(m1, new string(Module1.dgnFileObj_wGetName(pFile)), true))
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Scans the manage tree's selected nodes once and stops at the first whose key is
        /// PROXIMITY_PRIMARY; a null selection list counts as no proxy node.
        /// </summary>
        public bool ProxyNodeSelected()
        {
            if (0 > m_proxyNodeFlag)
            {
                List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(LinkTreeKey.MANAGE_TREE);

                m_proxyNodeFlag = 0;
                if (null != selectedNodes)
                {
                    foreach (NavigatorNode curNode in selectedNodes)
                    {
                        // Reset for each node so a key from a previous node never carries over.
                        LinkTreeKey key = 0;
                        DesignLinksApp.UtilNodeDataFromNavNode(ref key, curNode);
                        if (LinkTreeKey.PROXIMITY_PRIMARY == key)
                        {
                            m_proxyNodeFlag = 1;
                            break;
                        }
                    }
                }
            }
            bool retVal = (0 == m_proxyNodeFlag) ? false : true;
            return retVal;
        }

        /// <summary>
        /// Counts the selected nodes of the manage tree once; a null list is cached as 0, and for
        /// example three selected nodes give 3 on this and every later call.
        /// </summary>
        public int NumNodesSelected()
        {
            if (0 > m_numNodesSelected)
            {
                List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(LinkTreeKey.MANAGE_TREE);

                if (null == selectedNodes)
                {
                    m_numNodesSelected = 0;
                    return 0;
                }
                m_numNodesSelected = selectedNodes.Count;
            }
            return m_numNodesSelected;
        }

        /// <summary>
        /// Counts the link sets selected in the manage link sets dialog; a missing dialog or a null
        /// list is cached as 0.
        /// </summary>
        public int NumTreesSelected()
        {
            if (0 > m_numTreesSelected)
            {
                // Must get from the global variable which is updated whenever the ManageLinks
                // dialog updates its active list of selected rows.
                ManageLinkSetsDialog linksDlg = ManageLinkSetsDialog.Get();
                if (null == linksDlg)
                {
                    m_numTreesSelected = 0;
                    return 0;
                }
                ArrayList selectedTrees = linksDlg.GetSelectedTrees();
                if (null == selectedTrees)
                {
                    m_numTreesSelected = 0;
                    return 0;
                }
                m_numTreesSelected = selectedTrees.Count;
            }
            return m_numTreesSelected;
        }
        /// <summary>
        /// The active link set may be changed: it is not a library set, its document is out to this user, and,
        /// where the product checks model write access, a set of the active file needs that file writable.
        /// </summary>
        public bool IsTreeModifyAllowed()
        {
            // Cached once per context; the result feeds most of the create, delete, rename and
            // tree commands.
            if (0 > m_modifyAllowedFlag)
            {
                bool allowed = !IsLibraryMode() && IsTreeDocumentOutToMe();
                // The active-file check runs only when the feature aspect is allowed, and only
                // then can a read-only master file block a link set that lives in the active file.
                if (allowed && Bentley.PowerPlatform.FeatureAspects.IsAllowed(Bentley.PowerPlatform.AspectID.ProjectNavigation_DesignLinks_CheckModelRefReadOnly)
                    && IsTreeInActiveFile() && !IsMasterFileWritable())
                    allowed = false;
                m_modifyAllowedFlag = allowed ? 1 : 0;
            }
            return 1 == m_modifyAllowedFlag;
        }

        /// <summary>
        /// Not cached: the active model is writable when the read-only query returns 0.
        /// </summary>
        public bool IsMasterFileWritable()
        {
            unsafe
            {
                return (0 == Module1.mdlModelRef_isReadOnly(Module1.mdlModelRef_getActive()));
            }
        }
        /// <summary>
        /// Returns whether the key-in may run; an empty or null key-in is refused, and each
        /// recognised key-in is compared ignoring case.
        /// </summary>
        public bool IsCommandAllowed(string keyinString)
        {
            if (string.IsNullOrEmpty(keyinString))
                return false;

            // Starts as true so that any key-in not matched below is allowed.
            bool retVal = true;
            string missingTargetAttribute = null;
            // A prefix test, so every key-in starting with PROJECT CREATE LINK, LINKFOLDER
            // included, takes this rule.
            if (keyinString.StartsWith("PROJECT CREATE LINK", System.StringComparison.InvariantCultureIgnoreCase) ||
                (0 == string.Compare(keyinString, "PROJECT CREATE LINKFOLDER", true)))
            {
                // Creating needs an active set that may be changed and no proximity node among the
                // selection.
                retVal = (HaveActiveTree() && IsTreeModifyAllowed() && (!ProxyNodeSelected()));
            }
            else if (0 == string.Compare(keyinString, "PROJECT DELETE", true) ||
                0 == string.Compare(keyinString, "PROJECT RENAME", true))
            {
                // Also needs at least one selected node, so with nothing selected delete and
                // rename are off.
                retVal = (HaveActiveTree() && IsTreeModifyAllowed() && (0 < NumNodesSelected() && (!ProxyNodeSelected())));
            }
            else if (0 == string.Compare(keyinString, "PROJECT FOLLOW", true))
            {
                // Following needs a link whose target is fully qualified; a null link refuses.
                retVal = (null != m_link) && m_link.IsTargetFullyQualified(ref missingTargetAttribute);

                // Configuration-variable links are never followed, even with a complete target.
                if (retVal && null != (m_link as IConfigurationVariableLink))
                {
                    retVal = false;
                }
            }
            else if (0 == string.Compare(keyinString, "PROJECT PRINT", true) ||
                0 == string.Compare(keyinString, "PROJECT VALIDATE", true))
            {
                // Print and validate have no preconditions here.
                retVal = true;
            }
            else if (0 == string.Compare(keyinString, "PROJECT PROPERTIES", true) ||
                     0 == string.Compare(keyinString, "PROJECT TARGETPROPERTIES", true))
            {
                // Only enable if there is exactly one item selected or there is no item selected
                List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(LinkTreeKey.MANAGE_TREE);
                // A null selection list refuses; zero or one selected node allows, two or more
                // refuse.
                if (null != selectedNodes && (1 >= selectedNodes.Count))
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            else if (0 == string.Compare(keyinString, "PROJECT TREE REFRESH", true))
            {
                retVal = true;
            }
            else if (0 == string.Compare(keyinString, "PROJECT RENUMBER", true))
            {
                // Renumbering depends only on the active model being writable.
                retVal = IsMasterFileWritable();
            }
            else if (0 == string.Compare(keyinString, "LINKS ADD ELEMENT BYSELECTEDNODES", true))
            {
                // Checks run in this order: writable model, link present with a fully qualified
                // target, not a configuration-variable link, then the capability check for some
                // link types.
                retVal = IsMasterFileWritable();
                if (retVal)
                {
                    if (null == m_link || !m_link.IsTargetFullyQualified(ref missingTargetAttribute))
                    {
                        retVal = false;
                    }
                }
                // Applies whatever the earlier result, so a configuration-variable link always
                // refuses.
                if (null != (m_link as IConfigurationVariableLink))
                {
                    retVal = false;
                }
                if (retVal)
                {
                    // Only when the capability check returns 0 are Word region, Excel sheet and
                    // PDF region links refused.
                    if (0 == Module1.mdlCapability_isEnabled(452))
                    {
                        object linkInstance = m_link;
                        if ((null != (linkInstance as IWordRegionLink)) ||
                            (null != (linkInstance as IExcelSheetLink)) ||
                            (null != (linkInstance as IPDFRegionLink)))
                        {
                            // These link types require COM
                            retVal = false;
                        }
                    }
                }
            }
            else if (0 == string.Compare(keyinString, "PROJECT TREE CREATE", true) ||
                     0 == string.Compare(keyinString, "PROJECT TREE IMPORT", true))
            {
                // Creating or importing a link set depends only on whether the active set may be
                // changed.
                retVal = IsTreeModifyAllowed();
            }
            else if (0 == string.Compare(keyinString, "PROJECT TREE COPY", true) ||
                     0 == string.Compare(keyinString, "PROJECT TREE RENAME", true))
            {
                // Only enable this if there is exactly one tree selected
                retVal = (IsTreeModifyAllowed() && (1 == NumTreesSelected()));
            }
            else if (0 == string.Compare(keyinString, "PROJECT TREE DELETE", true))
            {
                // Only enable this if there is at least one tree selected
                retVal = (IsTreeModifyAllowed() && (0 < NumTreesSelected()));
            }
            else if (0 == string.Compare(keyinString, "PROJECT DOCUMENT CHECKIN", true))
            {
                // Only check in documents that are not in the active file.  Actually -- its impossible
                // to tell from this layer whether the Master File is the active file so the actual
                // command will validate and show a message indicating that this isn't allowed.
                retVal = (!IsTreeInActiveFile() && IsTreeDocumentOutToMe());
            }
            else if (0 == string.Compare(keyinString, "PROJECT DOCUMENT UPDATESERVER", true))
            {
                // Needs local changes on a DMS document; for a non-DMS document
                // DMSDocumentHasLocalChanges is false, so this refuses.
                retVal = (!IsTreeInActiveFile() && IsTreeDocumentOutToMe() && DMSDocumentHasLocalChanges());
            }
            else if (0 == string.Compare(keyinString, "PROJECT DOCUMENT CHECKOUT", true))
            {
                // Only check out documents that are not in the active file.  Actually -- its impossible
                // to tell from this layer whether the Master File is the active file so the actual
                // command will validate and show a message indicating that this isn't allowed.
                retVal = (!IsTreeInActiveFile() && CanTreeDocumentBeCheckedOut());
            }
            else if (0 == string.Compare(keyinString, "PROJECT DOCUMENT REFRESHLOCAL", true))
            {
                // Likewise refused for non-DMS documents, since DMSDocumentNeedsRefresh is false
                // for them.
                retVal = (!IsTreeInActiveFile() && DMSDocumentNeedsRefresh());
            }
            else if (0 == string.Compare(keyinString, "PROJECT ORGANIZER", true))
            {
                // The organizer allows a null link, a print-definition link or a file-descriptor
                // link; any other link type refuses.
                ILink link = m_link;

                // Only enable this if the link is directly instantiable by the AddinHost -- that means
                // like Link to Target or Link to Print.  However if the active link is null then it is ok
                // also.
                if (null == (link as IPrintDefinitionLink) && null == (link as IFileDescriptor) && null != link)
                {
                    retVal = false;
                }
                else
                {
                    retVal = true;
                }
            }
            else if (0 == string.Compare(keyinString, "PROJECT IPLOTORG", true))
            {
                retVal = true;
            }
            else if (0 == string.Compare(keyinString, "MDL SILENTLOAD NAMEDVWTOOL; NAMEDVIEW FINDUSES", true))
            {
                retVal = true;
            }
            // Unmatched key-ins reach here still true.
            return retVal;
        }
    }
}
