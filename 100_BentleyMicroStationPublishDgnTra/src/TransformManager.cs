/*
 * Shows a set of EC schemas as a checkable WinForms tree, records the user's filtering
 * (unchecking) and relabeling of schemas, classes and properties, and writes those edits into a
 * copied target schema graph with new version numbers. The constructor runs Initialize, which
 * indexes the source schemas by name and reads the schemas from any earlier map settings.
 * LoadSchema must run next: it builds the source and target graph dictionaries, the schema
 * analyzer used for derived-class lookups, and the list of top-level nodes. Edits then go through
 * ApplyNodeChanges, ApplyNodeChangesForDerivedClassesNodes, SynchronizeTreeNodes and
 * RevertNodeChanges, which share node styling rules and set m_isDirty. GenerateTransformedSchemas
 * turns the tree state into schema edits and version bumps, and PopulateMapSchemaSettingsList
 * pairs each edited target schema with its source schema.
 */
namespace Bentley.MicroStation.PublishDgn.TransformationControls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;
    using Bentley.EC.Persistence.Query;
    using Bentley.ECObjects;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Standards;
    using Bentley.ECObjects.Transformation;
    using Bentley.ECObjects.UI;
    using Bentley.EC.Presentation.Image;
    using Bentley.EC.SchemaEvolution;
    using Bentley.ECSystem.Repository;
    using Bentley.MicroStation.PublishDgn.Common;

    public class TransformManager
    {
        /// <summary>
        /// Set to true by rename, filter and derived-property edits; nothing in this class sets it
        /// back to false.
        /// </summary>
        private bool m_isDirty;
        /// <summary>
        /// When true, only classes that have instances in the repository (plus the classes their
        /// properties come from) are loaded into the tree.
        /// </summary>
        private bool m_enableShowClassesHavingInstances;
        private string m_currentDirectory;
        /// <summary>
        /// Evolved schemas taken from earlier map settings; when a loaded schema has a match here
        /// by name, its missing classes and properties start unchecked and its labels start
        /// relabeled.
        /// </summary>
        private List<IECSchema> m_evolvedSchemas;
        /// <summary>
        /// Receives every class and property skipped because its display options mark it hidden;
        /// those items get no tree node.
        /// </summary>
        private ArrayList m_hiddenItemsCollection;
        private ImageList m_treeViewImageList;
        private RepositoryConnection m_currentECConnection;
        private ImageService m_imageService;
        /// <summary>
        /// Source schemas keyed by schema Name only, so two versions of one schema cannot both be
        /// held; Initialize keeps the first and flags the conflict.
        /// </summary>
        private Dictionary<string, IECSchema> m_sourceSchemas;
        /// <summary>
        /// Names of properties that calculated properties depend on or that serve as a class's
        /// instance label; only the keys are used, and every value is null.
        /// </summary>
        private Dictionary<string, IECProperty> m_requiredPropertyCollection;
        private static HybridDictionary s_propertiesNotToBeFiltered;
        /// <summary>
        /// Built in LoadSchema over the evolved schemas; derived-class lookups depend on it, so
        /// they only work after LoadSchema has run.
        /// </summary>
        private ECSchemaAnalyzer m_ecSchemaAnalyzer;
        /// <summary>
        /// Top-level schema nodes in load order, captured before the tree is sorted;
        /// GenerateTransformedSchemas walks this list rather than treeView.Nodes.
        /// </summary>
        private List<TreeNode> m_treeNodeCollection;
        private ResourceManager m_resourceManager;
        /// <summary>
        /// Cleared by Initialize when two source schemas share a name; LoadSchema,
        /// PopulateMapSchemaSettingsList and GenerateTransformedSchemas then do nothing.
        /// </summary>
        private bool m_initialized;
        /// <summary>
        /// Copy of the source graph that receives all edits; its schemas are the objects shown in
        /// the tree.
        /// </summary>
        private SchemaGraphNodeDictionary m_targetGraphNodeDictionary;
        /// <summary>
        /// Graph of the untouched source schemas, kept so each edited target schema can be paired
        /// with its original by name.
        /// </summary>
        private SchemaGraphNodeDictionary m_sourceGraphNodeDictionary;

        public bool IsDirty { get { return m_isDirty; } }

        /// <summary>
        /// Upper-case names of geometric array properties that stay visible by default.
        /// </summary>
        private static HybridDictionary RequiredArrayProperties
        {
            get
            {
                // The backing field is static, so one lazily created dictionary is shared by every
                // TransformManager.
                if (null == s_propertiesNotToBeFiltered)
                    s_propertiesNotToBeFiltered = new HybridDictionary();
                return s_propertiesNotToBeFiltered;
            }
        }

        /// <summary>
        /// Initialize runs before the connection and image service are stored; it does not use
        /// them, but tree loading does, so those must be set before LoadSchema is called.
        /// </summary>
        public TransformManager(RepositoryConnection currentECConnection, List<IECSchema> sourceSchemas, List<MapSchemaSettings> mapSchemaSettingsList,
            string workingDir, bool hideItemTypesWithNoItems, ImageList treeViewImageList)
        {
            Initialize(sourceSchemas, mapSchemaSettingsList, workingDir, hideItemTypesWithNoItems, treeViewImageList);
            m_currentECConnection = currentECConnection;
            m_imageService = ImageServiceFactory.GetService();
        }

        /// <summary>
        /// Rebuilds the whole tree from scratch. Standard schemas are left out. Supplemental
        /// schemas go into the graphs but get no tree node of their own. The tree shows the target
        /// copies, so later edits never touch the source schemas.
        /// </summary>
        public void LoadSchema(TreeView treeView)
        {
            List<IECSchema> evolvedSchemas;
            List<IECClass> filteredClasses;
            SchemaGraphNode evolvedSchemaGraphNode = null;
            if (m_initialized)
            {
                // Clearing first keeps a second LoadSchema call from leaving duplicate schema
                // nodes.
                treeView.Nodes.Clear();
                evolvedSchemas = new List<IECSchema>();
                List<IECSchema> sourceSchemasList = new List<IECSchema>();
                // Exclude standard schemas.
                List<IECSchema> defaultInputSchemas = new List<IECSchema>();
                foreach (IECSchema source in m_sourceSchemas.Values)
                {
                    // Standard schemas are left out of both graphs, so they never get a node, a
                    // version bump or map settings.
                    if (MapSchemaSettings.IsStandardSchema(source)) continue;

                    bool isSupplemental = SupplementalSchemaMetaData.IsSupplemental(source);
                    // Supplemental schemas are added to the graph input so each primary schema
                    // node carries its supplementals, but only primary schemas become rows in the
                    // tree.
                    defaultInputSchemas.Add(source);

                    if (!isSupplemental)
                        sourceSchemasList.Add(source);
                }
                // Create dictionary with supplemental schemas.
                SchemaGraphNodeDictionary sourceGraphNodeDictionary = SchemaGraphFactory.Create(defaultInputSchemas);
                m_sourceGraphNodeDictionary = sourceGraphNodeDictionary;
                // The target dictionary is a copy, so relabeling, removal and version bumps land
                // on the copy while the source graph keeps the original full names for later
                // comparison.
                m_targetGraphNodeDictionary = SchemaGraphFactory.Copy(sourceGraphNodeDictionary, SchemaGraphCopyOption.CopySchemasOriginal);

                foreach (IECSchema primarySchema in sourceSchemasList)
                {
                    if (SupplementalSchemaMetaData.IsSupplemental(primarySchema)) continue;

                    evolvedSchemaGraphNode = null;
                    // Looked up by full name, which still matches because the copy has not been
                    // edited yet; a miss only trips the debug assert and the schema is dropped
                    // from the tree.
                    m_targetGraphNodeDictionary.TryGetValue(primarySchema.FullName, out evolvedSchemaGraphNode);
                    System.Diagnostics.Debug.Assert(evolvedSchemaGraphNode != null);
                    if (evolvedSchemaGraphNode != null)
                        evolvedSchemas.Add(evolvedSchemaGraphNode.PrimarySchema);
                }
                System.Diagnostics.Debug.Assert(sourceSchemasList.Count == evolvedSchemas.Count);

                filteredClasses = null;
                if (m_enableShowClassesHavingInstances)
                {
                    // Instances are queried against the source schemas, then mapped onto the
                    // same-named classes of the target copies so that the tree nodes refer to
                    // target objects.
                    filteredClasses = TransformUtils.GetECClassesHavingInstances(m_currentECConnection, sourceSchemasList);
                    filteredClasses = GetTargetECClassesForSchemas(evolvedSchemas, filteredClasses);
                }

                IECSchema[] evolvedSchemas_Array = new IECSchema[evolvedSchemas.Count];
                evolvedSchemas.CopyTo(evolvedSchemas_Array);
                // The analyzer sees only the evolved primary schemas, so derived classes are found
                // only within those schemas.
                m_ecSchemaAnalyzer = new ECSchemaAnalyzer(evolvedSchemas_Array);

                foreach (IECSchema evolvedSchema in evolvedSchemas)
                {
                    LoadECSchemaInTreeView(treeView, evolvedSchema, filteredClasses);
                    Logger.Log.info("Loading schema" + " " + evolvedSchema.FullName);
                }
                
                // Captured before Sort so this list keeps load order. Schema nodes removed for
                // having no classes are already gone and are not included.
                m_treeNodeCollection = new List<TreeNode>();
                foreach (ECNode node in treeView.Nodes)
                {
                    m_treeNodeCollection.Add(node);
                }
                treeView.Sort();
            }
        }

        /// <summary>
        /// Styles one node for an action without touching its relatives. Rename makes it bold.
        /// Filter shows unchecked nodes gray and italic, and checked nodes in the normal style,
        /// keeping bold when renamed. Revert restores the normal look and the original label.
        /// IsRenamed and IsFiltered are set here, but Revert does not clear them; RevertNodeChanges
        /// does that.
        /// </summary>
        public void ChangeNodeProperties(ECNode ecNode, ActionType actionType)
        {
            if (actionType == ActionType.Rename)
            {
                ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Bold);
                ecNode.IsRenamed = true;
            }
            else if (actionType == ActionType.Filter)
            {
                // Read-only derived nodes keep the gray color given at creation, so for them only
                // the font and IsFiltered change below.
                if (ecNode.Type != NodeType.DerivedTypesNode && ecNode.Type != NodeType.DerivedClassNode && ecNode.Type != NodeType.DerivedPropertyNode)
                {
                    if (ecNode.Checked)
                    {
                        Color _blue = Color.Blue;
                        // Blue marks an ancestor of a changed node, set by
                        // ChangeParentNodeProperties; re-checking such a node must not erase that
                        // marker, so only a non-blue color is reset.
                        if (ecNode.ForeColor != _blue)
                        {
                            ecNode.ForeColor = Color.Empty;
                        }
                        if (ecNode.IsRenamed)
                        {
                            ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Bold);
                        }
                        else
                        {
                            ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Regular);
                        }
                        ecNode.IsFiltered = false;
                    }
                    else
                    {
                        Color _gray = Color.Gray;
                        ecNode.ForeColor = _gray;
                        if (ecNode.IsRenamed)
                        {
                            ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Bold | FontStyle.Italic);
                        }
                        else
                        {
                            ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Italic);
                        }
                        ecNode.IsFiltered = true;
                    }
                }
                else if (ecNode.Checked)
                {
                    if (ecNode.IsRenamed)
                    {
                        ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Bold);
                    }
                    else
                    {
                        ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Regular);
                    }
                    ecNode.IsFiltered = false;
                }
                else
                {
                    if (ecNode.IsRenamed)
                    {
                        ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Bold | FontStyle.Italic);
                    }
                    else
                    {
                        ecNode.ChangeNodeFont(SystemFonts.DefaultFont, FontStyle.Italic);
                    }
                    ecNode.IsFiltered = true;
                }
            }
            else if (actionType == ActionType.Revert)
            {
                // Derived nodes are left out so they keep their gray read-only color after a
                // revert.
                if (((ecNode.Type == NodeType.SchemaNode) || (ecNode.Type == NodeType.ClassNode)) || (ecNode.Type == NodeType.PropertyNode))
                {
                    ecNode.ForeColor = Color.Empty;
                }
                ecNode.NodeFont = new Font(SystemFonts.DefaultFont, FontStyle.Regular);
                // Text is reset only when it differs from DisplayLabel. For example, a class shown
                // as "Pipe Run" with DisplayLabel "Pipe" goes back to "Pipe".
                if (0 != string.Compare(ecNode.Text, ecNode.DisplayLabel, false))
                {
                    ecNode.Text = ecNode.DisplayLabel;
                }
            }
        }

        /// <summary>
        /// Colors every ancestor of the node blue, up to and including the root schema node, to
        /// show that something below it changed. For a property node, both its class node and its
        /// schema node turn blue. A root node has no ancestors, so nothing happens for it.
        /// </summary>
        public void ChangeParentNodeProperties(ECNode ecNode, ActionType actionType)
        {
            ECNode parentNode = ecNode;
            if (ecNode.Parent != null)
            {
                do
                {
                    Color _blue = Color.Blue;
                    parentNode.Parent.ForeColor = _blue;
                    parentNode = parentNode.Parent as ECNode;
                }
                while (parentNode.Parent != null);
            }
        }

        /// <summary>
        /// Applies an edit to a node and keeps the tree consistent. A checked node forces all
        /// ancestors to be checked. An unchecked node unchecks each ancestor whose children are now
        /// all unchecked. The node's own check state then cascades down to its non-inherited
        /// descendants. Finally ancestors are colored blue and the manager is marked dirty.
        /// </summary>
        public void ApplyNodeChanges(ECNode currNode, string strNodeDisplayLabel, ActionType actionType)
        {
            if (actionType == ActionType.Rename)
            {
                // A rename changes only this node's style and the ancestor color; check states and
                // children are left alone.
                ChangeNodeProperties(currNode, ActionType.Rename);
                ChangeParentNodeProperties(currNode, ActionType.Rename);
                m_isDirty = true;
                return;
            }
            ChangeNodeProperties(currNode, actionType);
            if (currNode.Checked)
            {
                ECNode ecParentNode = currNode.Parent as ECNode;
                if (ecParentNode != null)
                {
                    // Checking a node checks its whole ancestor chain, since a visible class or
                    // property cannot sit under a filtered parent.
                    do
                    {
                        ecParentNode.Checked = true;
                        ChangeNodeProperties(ecParentNode, actionType);
                        ecParentNode = ecParentNode.Parent as ECNode;
                    } while (ecParentNode != null);
                }
            }
            else
            {
                ECNode parentNode = currNode;
                // Walks all the way up. For example, unchecking P1 of a class that also has a
                // checked P2 leaves the class checked; unchecking P2 as well unchecks the class,
                // and the schema follows only if no other class under it is still checked.
                while (parentNode.Parent != null)
                {
                    bool shouldUnCheckParent = true;
                    foreach (ECNode node in parentNode.Parent.Nodes)
                    {
                        if (node.Checked)
                        {
                            shouldUnCheckParent = false;
                            break;
                        }
                    }

                    if (shouldUnCheckParent)
                    {
                        parentNode.Parent.Checked = false;
                        ChangeNodeProperties(parentNode.Parent as ECNode, actionType);
                    }

                    parentNode = parentNode.Parent as ECNode;
                }
            }
            if (currNode.Nodes.Count > 0)
            {
                // ignoreInherited is false, so read-only derived nodes and their subtrees keep
                // their state during the cascade.
                CheckAllChildNodes(currNode, currNode.Checked, false);
            }
            ChangeParentNodeProperties(currNode, actionType);
            m_isDirty = true;
        }

        /// <summary>
        /// Spreads an edit on a class or property node to the nodes for the derived classes the
        /// analyzer reports. Schema nodes and untagged nodes are ignored, as are classes or
        /// properties without derived classes. When the base node ends up unchecked, a message
        /// lists the affected derived classes. Each derived class or property node found in the
        /// same tree is then given the base node's check state and styling.
        /// </summary>
        public void ApplyNodeChangesForDerivedClassesNodes(ECNode baseNode, string strDisplayLabel, TreeView treeView, ActionType actionType)
        {
            List<IECClass> derivedClassesList = null;
            if ((baseNode.Tag != null) && !(baseNode.Tag is IECSchema))
            {
                string listofDerivedNodes = null;
                if ((baseNode.Tag as IECClass) != null)
                {
                    if (!GetDerivedClassesForECClass(baseNode.Tag as IECClass, ref derivedClassesList))
                        return;
                    // For Filter and Revert, the read-only "derived classes" header under the base
                    // class node, and each entry under it, take the base node's check state so the
                    // header matches the class.
                    if ((actionType == ActionType.Filter) || (actionType == ActionType.Revert))
                    {
                        foreach (ECNode derivedClassHeaderNode in baseNode.Nodes)
                        {
                            if (derivedClassHeaderNode.Type == NodeType.DerivedTypesNode)
                            {
                                derivedClassHeaderNode.Checked = baseNode.Checked;
                                ChangeNodeProperties(derivedClassHeaderNode, actionType);
                                foreach (ECNode derivedNode in derivedClassHeaderNode.Nodes)
                                {
                                    derivedNode.Checked = baseNode.Checked;
                                    ChangeNodeProperties(derivedNode, actionType);
                                }
                            }
                        }
                    }
                }
                else if (((baseNode.Tag as IECProperty) == null) || !GetDerivedClassesForECClass((baseNode.Tag as IECProperty).ClassDefinition, ref derivedClassesList))
                {
                    return;
                }
                if (!baseNode.Checked)
                {
                    string strMsg = null;
                    if (baseNode.Type == NodeType.ClassNode)
                    {
                        strMsg = string.Format(GetLocalizedString("MSGID_Base_Class"), (baseNode.Tag as IECClass).DisplayLabel);
                    }
                    else
                    {
                        strMsg = string.Format(GetLocalizedString("MSGID_Base_Property"), (baseNode.Tag as IECProperty).DisplayLabel);
                    }
                    int index = 0;
                    // Builds a comma-separated list of labels. With derived classes labeled B and
                    // C, the loop gives "B, C"; the separator is added only while index is below
                    // the count, so there is no trailing comma.
                    foreach (IECClass derivedClass in derivedClassesList)
                    {
                        index += 1;
                        listofDerivedNodes = listofDerivedNodes + derivedClass.DisplayLabel;
                        if (index < derivedClassesList.Count)
                        {
                            listofDerivedNodes = listofDerivedNodes + ", ";
                        }
                    }
                    TransformUtils.DisplayMessage(11, strMsg, listofDerivedNodes, 0);
                }
                foreach (IECClass derivedClass in derivedClassesList)
                {
                    // For a class base the property argument is null, so the derived class node
                    // itself is returned. For a property base, the node under the derived class
                    // tagged with the same property object is returned.
                    ECNode ecDerivedNode = FindNode(derivedClass, baseNode.Tag as IECProperty, treeView);
                    if (ecDerivedNode != null)
                    {
                        if ((baseNode.Tag as IECClass) != null)
                        {
                            // A renamed base class does not rename its derived classes; only check
                            // state and styling are carried over.
                            if (actionType != ActionType.Rename)
                            {
                                ecDerivedNode.Checked = baseNode.Checked;
                                // Recursing through ApplyNodeChanges also updates the derived
                                // class's ancestors and its own non-inherited properties. The
                                // inherited properties are set separately just below, because that
                                // cascade skips them.
                                ApplyNodeChanges(ecDerivedNode, strDisplayLabel, actionType);
                                foreach (ECNode derivedPropertyNode in ecDerivedNode.Nodes)
                                {
                                    if (IsInherited(derivedPropertyNode))
                                    {
                                        derivedPropertyNode.Checked = baseNode.Checked;
                                        ChangeNodeProperties(derivedPropertyNode, actionType);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(strDisplayLabel))
                            {
                                // The derived property keeps the "label (owning class)" form used
                                // when the node was created, now with the new label. For example,
                                // renaming to "Length" under class Pipe gives "Length (Pipe)".
                                ecDerivedNode.Text = string.Format("{0} ({1})", strDisplayLabel, (baseNode.Tag as IECProperty).ClassDefinition.DisplayLabel);
                            }
                            ecDerivedNode.Checked = baseNode.Checked;
                            ChangeNodeProperties(ecDerivedNode, actionType);
                            m_isDirty = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors an edit made in one tree onto the matching node of another tree. The match uses
        /// the same class or property object, so both trees must have been built from the same
        /// schema objects. Only class and property nodes are mirrored; for any other node type
        /// syncNode stays null and nothing happens.
        /// </summary>
        public void SynchronizeTreeNodes(ECNode nodeToSyn, string nodeLabel, TreeView treeViewToUpdate, ActionType actionType)
        {
            ECNode syncNode = null;
            if (nodeToSyn.Type == NodeType.ClassNode)
            {
                IECClass nodeTag = nodeToSyn.Tag as IECClass;
                syncNode = FindNode(nodeTag, null, treeViewToUpdate);
            }
            else if (nodeToSyn.Type == NodeType.PropertyNode)
            {
                IECProperty nodeTag = nodeToSyn.Tag as IECProperty;
                syncNode = FindNode(nodeTag.ClassDefinition, nodeTag, treeViewToUpdate);
            }
            if (syncNode != null)
            {
                if (!string.IsNullOrEmpty(nodeLabel))
                {
                    syncNode.Text = nodeLabel;
                }
                // The check state is copied before the edit is applied, because ApplyNodeChanges
                // and the derived-class propagation read the node's Checked value to decide what
                // to do with relatives.
                syncNode.Checked = nodeToSyn.Checked;
                if (actionType == ActionType.Revert)
                {
                    RevertNodeChanges(syncNode, ActionType.Revert);
                }
                else
                {
                    ApplyNodeChanges(syncNode, nodeLabel, actionType);
                    ApplyNodeChangesForDerivedClassesNodes(syncNode, nodeLabel, treeViewToUpdate, actionType);
                }
            }
        }

        /// <summary>
        /// Recursively sets the check state and filter styling on every descendant. When
        /// ignoreInherited is false, inherited (derived) nodes are skipped along with their whole
        /// subtrees.
        /// </summary>
        public void CheckAllChildNodes(ECNode ecNode, bool nodeChecked, bool ignoreInherited)
        {
            foreach (ECNode childNode in ecNode.Nodes)
            {
                if (ignoreInherited || !IsInherited(childNode))
                {
                    childNode.Checked = nodeChecked;
                    ChangeNodeProperties(childNode, ActionType.Filter);
                    if (childNode.Nodes.Count > 0)
                    {
                        CheckAllChildNodes(childNode, nodeChecked, ignoreInherited);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one settings entry per non-standard primary schema in the target graph, in
        /// inheritance order. Each entry holds the target schema and its supplementals, and the
        /// same-named source schema and its supplementals. A changed version is detected by
        /// comparing full names, so this only reports changes after GenerateTransformedSchemas has
        /// bumped the versions.
        /// </summary>
        public void PopulateMapSchemaSettingsList(TreeView treeView, List<MapSchemaSettings> mapSchemaSettingsList)
        {
            if (m_initialized)
            {
                MapSchemaSettings mapSchemaSettings;
                // Below code is to skip displaying "No map settings" message
                // when user enabled show classes with instances filter on target.
                bool bConfigChanges = false;

                foreach (IECSchema evolvedSchema in SchemaGraphFactory.OrderSchemasByInheritanceHierarchy(m_targetGraphNodeDictionary))
                {
                    if (MapSchemaSettings.IsStandardSchema(evolvedSchema)) continue;
                    if (SupplementalSchemaMetaData.IsSupplemental(evolvedSchema)) continue;
                    SchemaGraphNode evolvedSchemaGraphNode = null;
                    // Pairing is by Name rather than FullName, because a bumped target schema no
                    // longer shares its full name with the source.
                    if (!m_sourceGraphNodeDictionary.TryGetValueByName(evolvedSchema.Name, out evolvedSchemaGraphNode))
                    {
                        System.Diagnostics.Debug.Assert(false, "Source graph node not found for " + evolvedSchema.Name);
                        continue;
                    }

                    // Below code is to skip displaying "No map settings" message
                    // when user enabled show classes with instances filter on target.
                    if (string.Compare(evolvedSchemaGraphNode.PrimarySchema.FullName, evolvedSchema.FullName, true) != 0)
                        bConfigChanges = true;

                    // An entry is added even when the full names match, so the caller receives
                    // every schema in the list whether or not it changed.
                    mapSchemaSettings = new MapSchemaSettings();
                    mapSchemaSettings.EvolvedSchema = evolvedSchema;
                    mapSchemaSettings.EvolvedSupplementalSchemas = GetSupplementalSchemasList(m_targetGraphNodeDictionary, mapSchemaSettings.EvolvedSchema.FullName);
                    mapSchemaSettings.SourceSchema = evolvedSchemaGraphNode.PrimarySchema;
                    mapSchemaSettings.SourceSchemaFullName = mapSchemaSettings.SourceSchema.FullName;
                    mapSchemaSettings.SourceSupplementalSchemas = GetSupplementalSchemasList(m_sourceGraphNodeDictionary, mapSchemaSettings.SourceSchema.FullName);
                    mapSchemaSettingsList.Add(mapSchemaSettings);
                }

                if (!bConfigChanges)
                {
                    string strMsg = GetLocalizedString("MSGID_No_Map_Settings");
                    TransformUtils.DisplayMessage(11, strMsg, null, 0);
                }
            }
        }

        /// <summary>
        /// Turns the tree into schema edits through one change-tracking editor over the target
        /// graph. Unchecked classes and direct properties are removed, and relabeled ones are
        /// renamed. Each schema is then placed in a major list when anything was removed or an
        /// inherited property was filtered, or in a minor list when only labels changed. Versions
        /// are bumped next, and finally supplemental metadata is rewritten to point at the new
        /// primary versions.
        /// </summary>
        public void GenerateTransformedSchemas(TreeView treeView)
        {
            if (m_initialized)
            {
                List<IECSchema> schemasVersionMajor = new List<IECSchema>();
                List<IECSchema> schemasVersionMinor = new List<IECSchema>();
                ChangeTrackingSchemaEditor editor = new ChangeTrackingSchemaEditor(m_targetGraphNodeDictionary);

                foreach (ECNode schemaNode in m_treeNodeCollection)
                {
                    bool schemaMarkedForRemoval = false;
                    bool hasChanges = false;
                    IECSchema evolvedSchema = (IECSchema)schemaNode.Tag;
                    foreach (ECNode childNode in schemaNode.Nodes)
                    {
                        // Classes are matched by node Name, the class name, not by the possibly
                        // edited Text.
                        IECClass evolvedClass = evolvedSchema.GetClass(childNode.Name);
                        if (null == evolvedClass)
                        {
                            // A class node with no class of that name in the schema is counted as
                            // a removal, which forces a major version bump.
                            schemaMarkedForRemoval = true;
                            continue;
                        }
                        if (!childNode.Checked)
                        {
                            // Removing a class is a breaking change, so the schema goes to the
                            // major list and the class's property nodes are skipped.
                            editor.RemoveClass(evolvedSchema.FullName, evolvedClass.Name, true, true);
                            schemaMarkedForRemoval = true;
                            continue;
                        }
                        else
                        {
                            if (childNode.Text != childNode.DisplayLabel)
                            {
                                editor.RelabelClass(evolvedSchema.FullName, evolvedClass.Name, childNode.Text);
                                hasChanges = true;
                            }
                        }

                        foreach (ECNode propertyNode in childNode.Nodes)
                        {
                            // Inherited property nodes produce no edit here, since their
                            // definition lives in another class. Only their state affects the
                            // version: unchecked means major and relabeled means minor. The
                            // read-only derived-classes header also counts as inherited.
                            if (IsInherited(propertyNode))
                            {
                                if (!propertyNode.Checked)
                                {
                                    schemaMarkedForRemoval = true;
                                }
                                else if (propertyNode.Text != propertyNode.DisplayLabel)
                                {
                                    hasChanges = true;
                                }
                            }
                            else
                            {
                                string evolvedPropertyName = propertyNode.Name;
                                IECProperty evolvedProperty = evolvedClass[evolvedPropertyName];
                                if (null == evolvedProperty)
                                    continue;
                                if (!propertyNode.Checked)
                                {
                                    // The removal also covers derived classes, which is consistent
                                    // with the derived property nodes having been unchecked along
                                    // with the base property.
                                    editor.RemoveProperty(evolvedSchema.FullName, evolvedClass.Name, evolvedProperty.Name, InheritanceTraversalOption.BaseAndDerived, true);
                                    schemaMarkedForRemoval = true;
                                    continue;
                                }
                                else
                                {
                                    if (propertyNode.Text != propertyNode.DisplayLabel)
                                    {
                                        // The new label is applied to this class's property only;
                                        // derived classes are not relabeled.
                                        editor.RelabelProperty(evolvedSchema.FullName, evolvedClass.Name, evolvedProperty.Name, propertyNode.Text, InheritanceTraversalOption.BaseOnly, true);
                                        hasChanges = true;
                                    }
                                }
                            }
                        }
                    }
                    string schemaToWrite;
                    int versionMajor, versionMinor;
                    Bentley.ECObjects.ECObjects.ParseFullSchemaName(out schemaToWrite, out versionMajor, out versionMinor, evolvedSchema.FullName);
                    // A removal outranks a relabel, so a schema that has both is placed only in
                    // the major list.
                    if (schemaMarkedForRemoval)
                        schemasVersionMajor.Add(evolvedSchema);
                    else if (hasChanges)
                        schemasVersionMinor.Add(evolvedSchema);
                }

                // Runs before the metadata loop below, which copies the already bumped primary
                // versions into each supplemental schema's metadata.
                UpdateSchemasVersions(schemasVersionMajor, schemasVersionMinor);

                SupplementalSchemaMetaData supplementalSchemaMetaData = null;
                // Update primary and iupplemental shemas versions.
                foreach (SchemaGraphNode node in m_targetGraphNodeDictionary)
                {
                    if (!node.HasSupplementalSchema)
                        continue;

                    foreach (ECSchema supplementalEvolvedSchema in node.SupplementalSchemas)
                    {
                        if (SupplementalSchemaMetaData.TryGetFromSchema(supplementalEvolvedSchema, out supplementalSchemaMetaData))
                        {
                            // Supplemental metadata records which version of the primary schema it
                            // supplements, so it must follow the primary's new major and minor
                            // numbers. For example, a primary bumped from 1.0 to 2.0 makes its
                            // supplementals record 2 and 0.
                            supplementalSchemaMetaData.PrimarySchemaMajorVersion = node.PrimarySchema.VersionMajor;
                            supplementalSchemaMetaData.PrimarySchemaMinorVersion = node.PrimarySchema.VersionMinor;
                            SupplementalSchemaMetaData.SetMetadata(supplementalEvolvedSchema, supplementalSchemaMetaData);
                        }
                    }
                }
                // Run after all metadata is updated so supplementation is applied against the
                // final versions.
                SchemaGraphFactory.UpdateSupplementation(m_targetGraphNodeDictionary);
            }
        }

        /// <summary>
        /// Returns every schema in the target graph that directly or indirectly references the
        /// given schema, found depth-first. If C references B and B references A, calling this for
        /// A yields B and then C. A schema reachable by two paths appears once for each path, so
        /// the result can contain duplicates.
        /// </summary>
        public List<IECSchema> GetReferencingSchemas(IECSchema ecSchema)
        {
            List<IECSchema> schemas = new List<IECSchema>();
            SchemaGraphNode schemaGraphNode = null;
            schemaGraphNode = null;
            m_targetGraphNodeDictionary.TryGetValueByName(ecSchema.Name, out schemaGraphNode);
            bool bIsNullOrEmpty = !(null == schemaGraphNode);
            System.Diagnostics.Debug.Assert(bIsNullOrEmpty);
            foreach (SchemaGraphNode node in schemaGraphNode.ReferencingSchemas)
            {
                ECSchema schema = (ECSchema)node.PrimarySchema;
                schemas.Add(schema);
                schemas.AddRange(GetReferencingSchemas(schema));
            }
            return schemas;
        }

        /// <summary>
        /// Extends the list in place with every schema that references any of its entries, skipping
        /// ones already present. The loop runs over a copy, because adding to the list while
        /// enumerating it would throw.
        /// </summary>
        public void GetReferencingSchemas(List<IECSchema> schemasList)
        {
            List<IECSchema> schemasList_Temp = new List<IECSchema>();
            schemasList_Temp.AddRange(schemasList);
            foreach (IECSchema schema in schemasList_Temp)
            {
                foreach (IECSchema refSchema in GetReferencingSchemas(schema))
                {
                    if (!schemasList.Contains(refSchema))
                        schemasList.Add(refSchema);
                }
            }
        }

        /// <summary>
        /// Both lists are first widened to include referencing schemas, since a schema that depends
        /// on a changed schema must change version too. Then major versions are incremented, and
        /// minor versions are incremented only for schemas not already bumped major. For example,
        /// if A is in the major list and B references A, B is bumped major as well and its minor
        /// bump is skipped.
        /// </summary>
        public void UpdateSchemasVersions(List<IECSchema> schemasVersionMajor, List<IECSchema> schemasVersionMinor)
        {
            GetReferencingSchemas(schemasVersionMajor);
            GetReferencingSchemas(schemasVersionMinor);

            foreach (ECSchema schemaMajor in schemasVersionMajor)
            {
                schemaMajor.SetVersionMajor(schemaMajor.VersionMajor + 1);
            }
            foreach (ECSchema schemaMinor in schemasVersionMinor)
            {
                if (schemasVersionMajor.Contains(schemaMinor))
                    continue;
                schemaMinor.SetVersionMinor(schemaMinor.VersionMinor + 1);
            }
            // Update primary and supplemental schemas versions.
            UpdateSupplementalSchemasVersions(schemasVersionMajor, schemasVersionMinor);
        }

        /// <summary>
        /// For each target-graph node with supplementals, a supplemental schema is bumped major
        /// when its primary or any schema it references is in the major list. Failing that, it is
        /// bumped minor when its primary or any schema it references is in the minor list. A
        /// supplemental gets at most one bump.
        /// </summary>
        public void UpdateSupplementalSchemasVersions(List<IECSchema> schemasVersionMajor, List<IECSchema> schemasVersionMinor)
        {
            foreach (SchemaGraphNode node in m_targetGraphNodeDictionary)
            {
                if (!node.HasSupplementalSchema)
                    continue;

                foreach (ECSchema supplementalSchema in node.SupplementalSchemas)
                {
                    bool bUpdateMinor = false;

                    if (schemasVersionMajor.Contains(node.PrimarySchema))
                    {
                        supplementalSchema.SetVersionMajor(supplementalSchema.VersionMajor + 1);
                        // The flag records that a major bump already happened, which skips the
                        // minor checks below.
                        bUpdateMinor = true;
                    }
                    else
                    {
                        foreach (ECSchema referencedSchema in supplementalSchema.GetReferencedSchemas())
                        {
                            if (schemasVersionMajor.Contains(referencedSchema))
                            {
                                supplementalSchema.SetVersionMajor(supplementalSchema.VersionMajor + 1);
                                bUpdateMinor = true;
                                break;
                            }
                        }

                        if (!bUpdateMinor)
                        {
                            if (schemasVersionMinor.Contains(node.PrimarySchema))
                                supplementalSchema.SetVersionMinor(supplementalSchema.VersionMinor + 1);
                            else
                            {
                                foreach (ECSchema referencedSchema in supplementalSchema.GetReferencedSchemas())
                                {
                                    if (schemasVersionMinor.Contains(referencedSchema))
                                    {
                                        supplementalSchema.SetVersionMinor(supplementalSchema.VersionMinor + 1);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Schema, class and property nodes are editable. Every other node type, namely the
        /// derived-types header, derived class and derived property nodes, counts as inherited and
        /// read-only.
        /// </summary>
        public bool IsInherited(ECNode ecNode)
        {
            if (((ecNode.Type != NodeType.SchemaNode) && (ecNode.Type != NodeType.ClassNode)) && (ecNode.Type != NodeType.PropertyNode))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads the resource manager on first use. A missing key, or any exception while loading,
        /// gives null, so callers must handle a null string.
        /// </summary>
        public string GetLocalizedString(string key)
        {
            try
            {
                if (m_resourceManager == null)
                {
                    m_resourceManager = new ResourceManager("Bentley.MicroStation.PublishDgn.TransformationControls.LocalizableStrings", Assembly.GetExecutingAssembly());
                }
                return m_resourceManager.GetString(key);
            }
            catch (Exception) {}
            return null;
        }

        public bool IsModified(ECNode ecNode)
        {
            if (ecNode.IsRenamed)
            {
                return true;
            }
            return ecNode.IsFiltered;
        }
        
        /// <summary>
        /// Undoes the user's changes on a node. A node that was only renamed gets its label and
        /// style back. A filtered node is re-checked and both flags are cleared. For a leaf, its
        /// ancestors are re-checked and restyled; a node with children goes through
        /// ApplyNodeChanges so its subtree is re-checked too. The result is always spread to the
        /// matching derived class nodes.
        /// </summary>
        public void RevertNodeChanges(ECNode ecNode, ActionType actionType)
        {
            if (ecNode.IsRenamed && !ecNode.IsFiltered)
            {
                ChangeNodeProperties(ecNode, actionType);
                ecNode.IsRenamed = false;
                
            }
            else if (ecNode.IsFiltered)
            {
                // Checked is set before styling, because the style chosen by ChangeNodeProperties
                // and the cascade in ApplyNodeChanges both depend on it.
                ecNode.Checked = true;
                ecNode.IsFiltered = false;
                ecNode.IsRenamed = false;
                if (ecNode.Nodes.Count == 0)
                {
                    ChangeNodeProperties(ecNode, actionType);
                    ECNode ecParentNode = ecNode.Parent as ECNode;
                    while (ecParentNode != null)
                    {
                        ecParentNode.Checked = true;
                        ChangeNodeProperties(ecParentNode, ActionType.Filter);
                        ecParentNode = ecParentNode.Parent as ECNode;
                    }
                }
                else
                {
                    // Passing Revert through ApplyNodeChanges re-checks the ancestors and cascades
                    // the checked state to children with filter styling, while the node itself is
                    // restyled with Revert.
                    ApplyNodeChanges(ecNode, null, actionType);
                }
            }
            // A null label means derived property nodes keep their current text and only take the
            // check state.
            ApplyNodeChangesForDerivedClassesNodes(ecNode, null, ecNode.TreeView, actionType);
        }

        /// <summary>
        /// Searches only three levels: schema nodes whose tag is the class's schema, then class
        /// nodes whose tag is the class, then that class node's direct property children. Tags are
        /// compared by object identity, so a class from another copy of the schema is never found.
        /// Returns the first match, or null.
        /// </summary>
        public ECNode FindNode(IECClass ecClass, IECProperty ecProperty, TreeView treeView)
        {
            foreach (ECNode ecSchemaNode in treeView.Nodes)
            {
                if ((ecSchemaNode.Tag as IECSchema) != ecClass.Schema)
                    continue;
                foreach (ECNode ecClassNode in ecSchemaNode.Nodes)
                {
                    if ((ecClassNode.Tag as IECClass) != ecClass)
                        continue;
                    // A null property asks for the class node itself.
                    if (null == ecProperty)
                        return ecClassNode;
                    foreach (ECNode ecPropertyNode in ecClassNode.Nodes)
                    {
                        if ((ecPropertyNode.Tag as IECProperty) != ecProperty)
                            continue;
                        return ecPropertyNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Moves the selection from a read-only derived class or derived property node to the
        /// editable node where that class or property is defined, when such a node exists in the
        /// same tree. All other node types are ignored.
        /// </summary>
        public void FindAndNavigate(ECNode ecNode)
        {
            if (ecNode.Type == NodeType.DerivedClassNode)
            {
                IECClass ecClass = ecNode.Tag as IECClass;
                if (ecClass != null)
                {
                    ECNode ecClassNode = FindNode(ecClass, null, ecNode.TreeView);
                    if (ecClassNode != null)
                    {
                        ecNode.TreeView.SelectedNode = ecClassNode;
                    }
                }
            }
            else if (ecNode.Type == NodeType.DerivedPropertyNode)
            {
                IECProperty ecProperty = ecNode.Tag as IECProperty;
                if (ecProperty != null)
                {
                    ECNode ecPropertyNode = FindNode(ecProperty.ClassDefinition, ecProperty, ecNode.TreeView);
                    if (ecPropertyNode != null)
                    {
                        ecNode.TreeView.SelectedNode = ecPropertyNode;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when any schema in handledSchemas directly references parentSchema,
        /// compared by object identity. Standard schemas in a reference list are skipped, and a
        /// schema reporting null references is treated as having none.
        /// </summary>
        public bool IsSchemaBeingReferenced(IECSchema parentSchema, List<IECSchema> handledSchemas)
        {
            foreach (IECSchema schema in handledSchemas)
            {
                IECSchema[] referencedSchemas = schema.GetReferencedSchemas();
                if (null == referencedSchemas)
                    continue;
                for (int i = 0; i < referencedSchemas.Length; i++)
                {
                    IECSchema referencedSchema = referencedSchemas[i];
                    if (MapSchemaSettings.IsStandardSchema(referencedSchema))
                        continue;
                    if (referencedSchema == parentSchema)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches by property name only, so a property listed as required in one class also counts
        /// as required in every other class with a property of that name.
        /// </summary>
        public bool IsRequiredProperty(IECProperty ecProperty)
        {
            return m_requiredPropertyCollection.ContainsKey(ecProperty.Name);
        }

        /// <summary>
        /// Resets the manager's state and indexes the source schemas by name. A second schema with
        /// a name already seen triggers a warning that shows both full names and clears
        /// m_initialized. The first schema stays in the dictionary.
        /// </summary>
        private void Initialize(List<IECSchema> sourceSchemas, List<MapSchemaSettings> mapSchemaSettingsList, string workingDir,
            bool hideItemTypesWithNoItems, ImageList treeViewImageList)
        {
            m_enableShowClassesHavingInstances = hideItemTypesWithNoItems;
            m_currentDirectory = workingDir;
            m_sourceSchemas = new Dictionary<string, IECSchema>();
            m_treeViewImageList = treeViewImageList;
            m_requiredPropertyCollection = new Dictionary<string, IECProperty>();
            m_hiddenItemsCollection = new ArrayList();
            m_initialized = true;
            foreach (IECSchema sourceSchema in sourceSchemas)
            {
                if (!m_sourceSchemas.ContainsKey(sourceSchema.Name))
                {
                    m_sourceSchemas.Add(sourceSchema.Name, sourceSchema);
                }
                else
                {
                    IECSchema duplciateSchema = null;
                    if (m_sourceSchemas.TryGetValue(sourceSchema.Name, out duplciateSchema))
                    {
                        string strMessage = GetLocalizedString("MSGID_Duplicate_Schema");
                        // Falls back to a built-in English message when the localized string
                        // cannot be loaded, because string.Format would fail on a null format.
                        if (!string.IsNullOrEmpty(strMessage))
                            strMessage = string.Format(strMessage, duplciateSchema.FullName, sourceSchema.FullName);
                        else
                            strMessage = string.Format("ECSchemas with different versions were discovered. This may result in inconsistent behavior: \"{0}\" and \"{1}\"", duplciateSchema.FullName, sourceSchema.FullName);
                        TransformUtils.DisplayMessage(10, strMessage, null, 0);
                        m_initialized = false;
                    }
                }
            }
            m_evolvedSchemas = new List<IECSchema>();
            // Only settings that have a source schema contribute their evolved schema.
            for (int i = 0; i < mapSchemaSettingsList.Count; i++)
            {
                if (mapSchemaSettingsList[i].SourceSchema != null)
                    m_evolvedSchemas.Add(mapSchemaSettingsList[i].EvolvedSchema);
            }
        }

        /// <summary>
        /// Adds one schema subtree. Classes are all of the schema's classes, or only the
        /// instance-bearing ones when that filter is on. When an earlier evolved schema of the same
        /// name exists, class and property nodes start in its filtered or relabeled state and the
        /// schema node is checked only if some class is. A schema that ends up with no class nodes
        /// is removed from the tree. Any exception is logged and shown to the user.
        /// </summary>
        private void LoadECSchemaInTreeView(TreeView treeView, IECSchema sourceSchema, List<IECClass> filteredClasses)
        {
            bool isLateReferenced = false;
            try
            {
                ECNode ecSchemaNode = CreateECNode(sourceSchema, sourceSchema.Name, sourceSchema.DisplayLabel, NodeType.SchemaNode);
                treeView.Nodes.Add(ecSchemaNode);
                ecSchemaNode.ToolTipText = ecSchemaNode.FullPath;
                IECSchema evolvedSchema = GetEvolvedSchema(sourceSchema);
                IECClass[] ecClasses = null;
                // With the filter on and no filtered list, this yields no classes, and the schema
                // node is removed further down.
                if (m_enableShowClassesHavingInstances)
                {
                    List<IECClass> tempClasses = GetECClassesForSchema(sourceSchema, filteredClasses);
                    ecClasses = tempClasses.ToArray();
                }
                else
                    ecClasses = sourceSchema.GetClasses();
                LoadECClassesInTreeView(ecSchemaNode, sourceSchema, evolvedSchema, ecClasses);
                if (evolvedSchema != null)
                {
                    // The schema node's check state is recomputed after all classes are loaded.
                    // While classes load, ApplyNodeChanges can uncheck the schema node after
                    // seeing only the classes added so far.
                    isLateReferenced = true;
                    foreach (ECNode ecClassnode in ecSchemaNode.Nodes)
                    {
                        if (ecClassnode.Checked)
                        {
                            isLateReferenced = false;
                            break;
                        }
                    }
                    if (isLateReferenced)
                        ecSchemaNode.Checked = false;
                    else
                        ecSchemaNode.Checked = true;
                    ChangeNodeProperties(ecSchemaNode, ActionType.Filter);
                }
                
                if (ecSchemaNode.Nodes.Count == 0)
                {
                    treeView.Nodes.Remove(ecSchemaNode);
                }
            }
            catch (Exception ex)
            {
                Logger.Log.error(ex.Message + "  " + ex.StackTrace);
                MessageBox.Show("Exception - " + ex.ToString());
            }
            treeView.CollapseAll();
        }

        /// <summary>
        /// Adds a node for each non-relationship, non-hidden class, along with its derived-classes
        /// header and its property nodes. When an evolved schema exists, a class missing from it
        /// starts unchecked, which also unchecks its own properties, and a class whose evolved
        /// label differs shows that label as a rename.
        /// </summary>
        private void LoadECClassesInTreeView(ECNode schemaNode, IECSchema sourceSchema, IECSchema evolvedSchema, IECClass[] ecClasses)
        {
            for (int i = 0; i < ecClasses.Length; i++)
            {
                IECClass ecSourceClass = ecClasses[i];

                // Relationship classes are recognized by runtime type name and get no node.
                if (ecSourceClass.GetType().Name.Equals("ECRelationshipClass"))
                {
                    continue;
                }

                if (IsHidden(ecSourceClass))
                {
                    m_hiddenItemsCollection.Add(ecSourceClass);
                    continue;
                }

                ECNode classNode = CreateECNode(ecSourceClass, ecSourceClass.Name, ecSourceClass.DisplayLabel, NodeType.ClassNode);
                schemaNode.Nodes.Add(classNode);
                AddDerivedClassesNodesForECClass(classNode, ecSourceClass);
                IECClass ecEvolvedClass = null;
                if (evolvedSchema != null)
                {
                    ecEvolvedClass = evolvedSchema.GetClass(ecSourceClass.Name);
                }
                LoadECPropertiesInTreeView(classNode, ecSourceClass, ecEvolvedClass);

                if (evolvedSchema != null)
                {
                    if (ecEvolvedClass == null)
                    {
                        classNode.Checked = false;
                        // Going through ApplyNodeChanges, not just ChangeNodeProperties, also
                        // unchecks this class's non-inherited property nodes and updates its
                        // ancestors.
                        ApplyNodeChanges(classNode, null, ActionType.Filter);
                    }
                    else if(0 != string.Compare(ecSourceClass.DisplayLabel, ecEvolvedClass.DisplayLabel))
                    {
                        classNode.Text = ecEvolvedClass.DisplayLabel;
                        ApplyNodeChanges(classNode, ecEvolvedClass.DisplayLabel, ActionType.Rename);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one node per non-hidden property while collecting required property names. A
        /// property from another class becomes a read-only node labeled "label (origin class)". An
        /// overriding property becomes a read-only node for its root base property. Any other
        /// property becomes an editable node. Its initial state is then taken from the evolved
        /// class, or from the default geometric filter on a first run.
        /// </summary>
        private void LoadECPropertiesInTreeView(ECNode classNode, IECClass sourceClass, IECClass evolvedClass)
        {
            foreach (IECProperty ecProperty in sourceClass)
            {
                CalculatedECPropertySpecification _propertyContent = null;
                try
                {
                    // Properties without a calculated-property specification, or whose
                    // specification cannot be read, simply add no required names.
                    _propertyContent = EncapsulatedECCustomAttribute<IECProperty, CalculatedECPropertySpecification>.Get(ecProperty);
                }
                catch (Exception) { }
                if (_propertyContent != null)
                {
                    foreach (CalculatedECPropertyRequiredPropertyAccessor reqProp in _propertyContent.RequiredPropertyCollection)
                    {
                        if (!m_requiredPropertyCollection.ContainsKey(reqProp.Property.Name))
                        {
                            m_requiredPropertyCollection.Add(reqProp.Property.Name, null);
                        }
                    }
                }
                if (IsHidden(sourceClass, ecProperty))
                {
                    m_hiddenItemsCollection.Add(ecProperty);
                    continue;
                }
                ECNode propertyNode = null;
                IECClass originClass = ECClassHelper.GetOriginClass(sourceClass, ecProperty);
                if (originClass != sourceClass)
                {
                    string strProperty = string.Format("{0} ({1})", ecProperty.DisplayLabel, originClass.DisplayLabel);
                    propertyNode = CreateECNode(ecProperty, ecProperty.Name, strProperty, NodeType.DerivedPropertyNode);
                    string tooltip = string.Format(GetLocalizedString("TXT_Derived_Property_ToolTip"), originClass.DisplayLabel, originClass.Schema.DisplayLabel);
                    propertyNode.ToolTipText = tooltip;
                }
                else if (null != ecProperty.BaseProperty)
                {
                    // Follows BaseProperty to the root, so an override of an override is shown,
                    // and tagged, as the topmost base property with that property's class label.
                    IECProperty ecPropertyBase = ecProperty;
                    while (null != ecPropertyBase.BaseProperty)
                    {
                        ecPropertyBase = ecPropertyBase.BaseProperty;
                    }
                    IECClass ecClassBase = ecPropertyBase.ClassDefinition;
                    string strProperty = string.Format("{0} ({1})", ecPropertyBase.DisplayLabel, ecClassBase.DisplayLabel);
                    propertyNode = CreateECNode(ecPropertyBase, ecPropertyBase.Name, strProperty, NodeType.DerivedPropertyNode);
                    string tooltip = string.Format(GetLocalizedString("TXT_Derived_Property_ToolTip"), ecClassBase.DisplayLabel, ecClassBase.Schema.DisplayLabel);
                    propertyNode.ToolTipText = tooltip;
                }
                else
                {
                    propertyNode = CreateECNode(ecProperty, ecProperty.Name, ecProperty.DisplayLabel, NodeType.PropertyNode);
                    InstanceLabelSpecification instanceLabelSpec = null;
                    IECClass classDef = ecProperty.ClassDefinition;
                    try
                    {
                        if (EncapsulatedECCustomAttribute<IECClass, InstanceLabelSpecification>.ExistsOn(classDef))
                        {
                            instanceLabelSpec = EncapsulatedECCustomAttribute<IECClass, InstanceLabelSpecification>.Get(classDef);
                        }
                    }
                    catch (Exception) { }
                    // The property named by the class's instance-label specification, compared
                    // case-insensitively, is recorded as required.
                    if ((instanceLabelSpec != null) && (string.Compare(instanceLabelSpec.PropertyName, propertyNode.Name, StringComparison.InvariantCultureIgnoreCase) == 0))
                    {
                        if (!m_requiredPropertyCollection.ContainsKey(ecProperty.Name))
                        {
                            m_requiredPropertyCollection.Add(ecProperty.Name, null);
                        }
                    }
                }
                classNode.Nodes.Add(propertyNode);
                bool removeProperty = false;
                // With no earlier map settings at all, geometric properties start unchecked; with
                // earlier settings, their saved state wins.
                if (m_evolvedSchemas.Count == 0)
                {
                    removeProperty = FilterArrayTypesProperties(propertyNode, ecProperty);
                }
                if (evolvedClass != null)
                {
                    IECProperty evolvedProperty = evolvedClass[ecProperty.Name];
                    if (evolvedProperty == null)
                    {
                        propertyNode.Checked = false;
                        if (!removeProperty)
                        {
                            ChangeNodeProperties(propertyNode, ActionType.Filter);
                            if (!IsInherited(propertyNode))
                            {
                                // Inherited property nodes do not color their ancestors blue,
                                // because filtering them does not change this class's own
                                // definition.
                                ChangeParentNodeProperties(propertyNode, ActionType.Filter);
                            }
                        }
                    }
                    else if (0 != string.Compare(ecProperty.DisplayLabel, evolvedProperty.DisplayLabel))
                    {
                        propertyNode.Text = evolvedProperty.DisplayLabel;
                        ChangeNodeProperties(propertyNode, ActionType.Rename);
                        if (!IsInherited(propertyNode))
                        {
                            ChangeParentNodeProperties(propertyNode, ActionType.Rename);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a checked node whose Name is the EC name, whose Text and tooltip are the display
        /// label and whose Tag is the EC object, then sets the icon and Type for the node kind.
        /// Derived nodes are drawn gray with a lock icon. An unlisted node type returns the node
        /// without a Type or icon.
        /// </summary>
        private ECNode CreateECNode(object ecObject, string strName, string strDisplayLabel, NodeType nodeType)
        {
            ECNode m_newNode = new ECNode(strDisplayLabel);
            m_newNode.Checked = true;
            m_newNode.Name = strName;
            m_newNode.ToolTipText = strDisplayLabel;
            m_newNode.Tag = ecObject;
            switch (nodeType)
            {
                case NodeType.SchemaNode:
                    {
                        m_newNode.ImageKey = "ECSchema.ico";
                        m_newNode.SelectedImageKey = "ECSchema.ico";
                        m_newNode.Type = NodeType.SchemaNode;
                        return m_newNode;
                    }
                case NodeType.ClassNode:
                    {
                        // Relationship classes are filtered out before this point by
                        // LoadECClassesInTreeView, so class nodes normally take the icon from the
                        // image service.
                        if (!ecObject.GetType().Name.Equals("ECRelationshipClass"))
                        {
                            string iconKey = GetImageKeyForClassNode(ecObject as IECClass);
                            m_newNode.ImageKey = iconKey;
                            m_newNode.SelectedImageKey = iconKey;
                        }
                        else
                        {
                            m_newNode.ImageKey = "ECRelationshipClass.ico";
                            m_newNode.SelectedImageKey = "ECRelationshipClass.ico";
                        }
                        m_newNode.Type = NodeType.ClassNode;
                        return m_newNode;
                    }
                case NodeType.PropertyNode:
                    {
                        m_newNode.ImageKey = "ECProperty.ico";
                        m_newNode.SelectedImageKey = "ECProperty.ico";
                        m_newNode.Type = NodeType.PropertyNode;
                        return m_newNode;
                    }
                case NodeType.DerivedClassNode:
                    {
                        m_newNode.SelectedImageKey = "ReadOnlyLockedNode.ico";
                        m_newNode.ImageKey = "ReadOnlyLockedNode.ico";
                        Color _gray = Color.Gray;
                        m_newNode.ForeColor = _gray;
                        m_newNode.Type = NodeType.DerivedClassNode;
                        return m_newNode;
                    }
                case NodeType.DerivedPropertyNode:
                    {
                        m_newNode.SelectedImageKey = "ReadOnlyLockedNode.ico";
                        m_newNode.ImageKey = "ReadOnlyLockedNode.ico";
                        Color _gray = Color.Gray;
                        m_newNode.ForeColor = _gray;
                        m_newNode.Type = NodeType.DerivedPropertyNode;
                        return m_newNode;
                    }
                case NodeType.DerivedTypesNode:
                    {
                        m_newNode.SelectedImageKey = "ReadOnlyLockedNode.ico";
                        m_newNode.ImageKey = "ReadOnlyLockedNode.ico";
                        Color _gray = Color.Gray;
                        m_newNode.ForeColor = _gray;
                        m_newNode.Type = NodeType.DerivedTypesNode;
                        return m_newNode;
                    }
            }
            return m_newNode;
        }

        /// <summary>
        /// Looks up the same class and property by name in the source schemas and asks the property
        /// pane whether that property is hidden. A class or property not found there counts as
        /// visible.
        /// </summary>
        private bool IsHidden(IECClass ecClass, IECProperty ecProperty)
        {
            IECSchema ecSchemaOCV = m_sourceSchemas[ecClass.Schema.Name];
            if (null == ecSchemaOCV)
                return false;
            IECClass ecClassOCV = ecSchemaOCV[ecClass.Name];
            if (ecClassOCV != null)
            {
                IECProperty ecPropertyOCV = ecClassOCV[ecProperty.Name];
                if (ecPropertyOCV == null)
                    return false;
                return ECPropertyPane.IsHidden(ecPropertyOCV);
            }
            return false;
        }

        /// <summary>
        /// A class is hidden when its DisplayOptions custom attribute has a Hidden value that
        /// parses as true. A missing attribute, missing value or unparseable text all count as not
        /// hidden, since TryParse leaves false on failure.
        /// </summary>
        private bool IsHidden(IECClass ecClass)
        {
            IECSchema ecSchemaOCV = m_sourceSchemas[ecClass.Schema.Name];
            if (null == ecSchemaOCV)
                return false;
            bool bHide = false;
            IECClass ecClassOCV = ecSchemaOCV[ecClass.Name];
            if (ecClassOCV != null)
            {
                IECInstance ecInstance = ecClassOCV.GetCustomAttributes("DisplayOptions");
                if (ecInstance != null)
                {
                    IECPropertyValue propertyValue = ecInstance.GetPropertyValue("Hidden");
                    if (propertyValue != null)
                    {
                        bool.TryParse(propertyValue.StringValue, out bHide);
                        return bHide;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a read-only header node under the class, with one read-only child per derived
        /// class, but only when the analyzer reports at least one derived class. Failures are
        /// logged and leave the class without a header.
        /// </summary>
        private void AddDerivedClassesNodesForECClass(ECNode classNode, IECClass ecClass)
        {
            List<IECClass> derivedClassesList = null;
            try
            {
                if (GetDerivedClassesForECClass(ecClass, ref derivedClassesList))
                {
                    // The header is tagged with a new stand-alone class object, so FindNode and
                    // the schema edit code never match it to a real class.
                    ECClass derivedClassesHeaderNodeTag = new ECClass("DerivedClasses");
                    derivedClassesHeaderNodeTag.DisplayLabel = GetLocalizedString("TXT_Derived_Classes");
                    ECNode derivedClassesHeaderNode = CreateECNode(derivedClassesHeaderNodeTag, derivedClassesHeaderNodeTag.Name, derivedClassesHeaderNodeTag.DisplayLabel, NodeType.DerivedTypesNode);
                    classNode.Nodes.Add(derivedClassesHeaderNode);
                    foreach (IECClass derivedClass in derivedClassesList)
                    {
                        ECNode derivedClassNode = CreateECNode(derivedClass, derivedClass.Name, derivedClass.DisplayLabel, NodeType.DerivedClassNode);
                        derivedClassNode.ToolTipText = string.Format(GetLocalizedString("TXT_Derived_Class_ToolTip"), derivedClass.DisplayLabel, derivedClass.Schema.DisplayLabel);
                        derivedClassesHeaderNode.Nodes.Add(derivedClassNode);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log.error(ex.Message + "  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Asks the image service for the class's expanded image. A non-default image is registered
        /// in the shared image list once, under its suggested file name without extension, which is
        /// then used as the key. For example, "Pipe.png" becomes key "Pipe". Otherwise the generic
        /// class icon key is returned.
        /// </summary>
        private string GetImageKeyForClassNode(IECClass ecClass)
        {
            ECImage image = m_imageService.GetImage(m_currentECConnection, new ImageKey(ImageKey.CreateECClassImageMoniker(ecClass, new string[] { "Expanded" })));
            if (image != null && !image.IsDefault)
            {
                string imageFileName = Path.GetFileNameWithoutExtension(image.SuggestedFileName);
                if (!m_treeViewImageList.Images.ContainsKey(imageFileName))
                {
                    m_treeViewImageList.Images.Add(imageFileName, image.Image);
                }
                return imageFileName;
            }
            else
            {
                return "ECClass.ico";
            }
        }

        /// <summary>
        /// Returns true only when the analyzer reports one or more derived classes. The out list is
        /// assigned even when it is empty or null. On an exception the error is logged and false is
        /// returned.
        /// </summary>
        private bool GetDerivedClassesForECClass(IECClass baseClass, ref List<IECClass> derivedClassesList)
        {
            try
            {
                List<IECClass> ecClasses = m_ecSchemaAnalyzer.GetClassDescriptor(baseClass).GetDerivedClasses();
                derivedClassesList = ecClasses;
                if ((ecClasses != null) && (ecClasses.Count > 0))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log.error(ex.Message + "  " + ex.StackTrace);
            }
            return false;
        }

        private bool IsSupplementalSchemaOfThePrimarySchema(IECSchema primarySchema, IECSchema supplementalSchema)
        {
            if (supplementalSchema.Name.StartsWith(primarySchema.Name + "_Supplemental_", StringComparison.Ordinal))
                return true;
            return false;
        }

        /// <summary>
        /// Returns a new list of the supplemental schemas of the graph node with that exact full
        /// name. An unknown name, or a node without supplementals, gives an empty list.
        /// </summary>
        private List<IECSchema> GetSupplementalSchemasList(SchemaGraphNodeDictionary schemaGraphNodeDictionary, string schemaFullName)
        {
            SchemaGraphNode graphNode = null;
            List<IECSchema> supplementalSchemasList = new List<IECSchema>();
            graphNode = null;
            schemaGraphNodeDictionary.TryGetValue(schemaFullName, out graphNode);
            if (graphNode != null && graphNode.HasSupplementalSchema)
            {
                supplementalSchemasList.AddRange(graphNode.SupplementalSchemas);
            }
            return supplementalSchemasList;
        }

        /// <summary>
        /// Unchecks a property on first load when its type, or its array element type, is one of
        /// the four geometric types listed below, unless its upper-cased name is in
        /// RequiredArrayProperties. Returns true when the node was unchecked. The type is read from
        /// the source schema's copy of the property, found by schema, class and property name.
        /// </summary>
        private bool FilterArrayTypesProperties(ECNode ecPropertyNode, IECProperty ecProperty)
        {
            if (!m_sourceSchemas.ContainsKey(ecProperty.ClassDefinition.Schema.Name))
                return false;
            string typeTypeName;

            IECProperty actualECProperty = m_sourceSchemas[ecProperty.ClassDefinition.Schema.Name][ecProperty.ClassDefinition.Name][ecProperty.Name];
            typeTypeName = actualECProperty.Type.ToString();

            // For an array property, the test is made against the element type instead of the
            // array type itself.
            if (typeTypeName == "Bentley.JSpace.JArrayType")
            {
                IECArrayType arrayType = actualECProperty.Type as IECArrayType;
                if ((arrayType != null) && (arrayType.ElementType != null))
                {
                    typeTypeName = arrayType.ElementType.ToString();
                }
            }

            if ((typeTypeName != "Bentley.JSpace.JDTransform3dType") &&
               (typeTypeName != "Bentley.JSpace.JDRange3dType") &&
               (typeTypeName != "Bentley.JSpace.JDVector3dType") &&
               (typeTypeName != "Bentley.JSpace.JDPoint3dType"))
                return false;

            if (RequiredArrayProperties.Contains(actualECProperty.Name.ToUpper()))
                return false;

            ecPropertyNode.Checked = false;
            ChangeNodeProperties(ecPropertyNode, ActionType.Filter);

            return true;
        }

        /// <summary>
        /// Linear search of the earlier evolved schemas by name, using a case-sensitive comparison;
        /// returns the first match, or null when there is none.
        /// </summary>
        private IECSchema GetEvolvedSchema(IECSchema ecSchema)
        {
            IECSchema evolvedSchema = null;
            List<IECSchema> schemaList = m_evolvedSchemas;
            if ((schemaList != null) && (schemaList.Count > 0))
            {
                for (int i = 0; i < m_evolvedSchemas.Count; i++)
                {
                    if (0 == string.Compare(m_evolvedSchemas[i].Name, ecSchema.Name))
                    {
                        evolvedSchema = m_evolvedSchemas[i];
                        break;
                    }
                }
            }
            return evolvedSchema;
        }

        /// <summary>
        /// Maps each instance-bearing class onto the class of the same name in the target schema
        /// whose full name matches, and copies the original display label onto that target class.
        /// Classes with no match are dropped, and a null input gives an empty list. The classes
        /// that supply their properties are then appended.
        /// </summary>
        private List<IECClass> GetTargetECClassesForSchemas(List<IECSchema> ecSchema, List<IECClass> classesToTransform)
        {
            List<IECClass> classes = new List<IECClass>();
            if (classesToTransform == null)
                return classes;
            foreach (IECClass classToTranform in classesToTransform)
            {
                foreach (IECSchema schemaToTranform in ecSchema)
                {
                    if (classToTranform.Schema.FullName == schemaToTranform.FullName)
                    {
                        IECClass ecClass = schemaToTranform[classToTranform.Name];
                        if (ecClass != null)
                        {
                            // This writes to the target schema's class, so the label carried into
                            // later edits is the instance-query label.
                            ecClass.DisplayLabel = classToTranform.DisplayLabel;
                            classes.Add(ecClass);
                            break;
                        }
                    }
                }
            }
            // Appended classes are listed by GetECClassesForSchema under their own schema, so a
            // class that only defines inherited properties still gets a node even without
            // instances of its own.
            DetermineBaseClassesForFilteredClasses(classes);
            return classes;
        }

        /// <summary>
        /// For each listed class and each of its properties, adds the property's origin class, or
        /// the class of its root base property when the property overrides one, if not already
        /// listed.
        /// </summary>
        private void DetermineBaseClassesForFilteredClasses(List<IECClass> filteredClasses)
        {
            // Iterating a snapshot allows the list to grow inside the loop without an enumeration
            // error; classes added here are not scanned themselves.
            foreach (IECClass filteredClass in filteredClasses.ToArray())
            {
                foreach (IECProperty property in filteredClass)
                {
                    IECClass originClass = ECClassHelper.GetOriginClass(filteredClass, property);
                    if (originClass != filteredClass)
                    {
                        if (!filteredClasses.Contains(originClass))
                        filteredClasses.Add(originClass);
                    }
                    else if (null != property.BaseProperty)
                    {
                        IECProperty ecPropertyBase = property;
                        while (null != ecPropertyBase.BaseProperty)
                        {
                            ecPropertyBase = ecPropertyBase.BaseProperty;
                        }
                        IECClass ecClassBase = ecPropertyBase.ClassDefinition;                     
                        if (!filteredClasses.Contains(ecClassBase))
                            filteredClasses.Add(ecClassBase);                   
                    }
                }
            }
        }

        /// <summary>
        /// Picks the filtered classes whose schema full name equals this schema's full name. A null
        /// filter list gives no classes, which later removes the schema node.
        /// </summary>
        private List<IECClass> GetECClassesForSchema(IECSchema ecSchema, List<IECClass> filteredClasses)
        {
            List<IECClass> classes = new List<IECClass>();
            if (filteredClasses == null)
                return classes;
            foreach (IECClass filteredClass in filteredClasses)
            {
                if (filteredClass.Schema.FullName == ecSchema.FullName)
                {
                    classes.Add(filteredClass);
                }
            }
            return classes;
        }
    }
}
