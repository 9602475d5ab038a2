using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.UI;
using System.Text.RegularExpressions;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using Bentley.ECObjects.Instance;
using System.Text;

namespace Bentley.Rules.UI
    {
    internal class PropertyTreeView : TreeView
        {
        #region Member data

        private const int StringImageIndex = 0;
        private const int DefaultImageIndex = 1;
        private const int DateTimeImageIndex = 2;
        private const int ArrayImageIndex = 3;
        private const int StructImageIndex = 4;
        private const int BlankImageIndex = 10;

        private IECClass m_class;
        private TreeNode m_relatedPropertiesTree;
        private bool m_checkedByDefault;
        private bool m_allowMultipleSelection;
        private bool m_removingChecks;
        private bool m_showStructProperties;
        private bool m_showArrayProperties;
        private bool m_commonPropertiesMode;
        private string m_propertyFilterString;
        private PropertyTypeFilter m_restrictDisplayedProperties;
        private TreeDisplayMode m_treeDisplayMode;

        private event EventHandler<ClassChangedEventArgs> ClassChanged;
        private event EventHandler ShowStructPropertiesChanged;
        private event EventHandler ShowArrayPropertiesChanged;
        private event EventHandler PropertyFilterStringChanged;
        private event EventHandler RestrictDisplayedPropertiesChanged;
        private event EventHandler TreeDisplayModeChanged;
        private event EventHandler CommonPropertiesModeChanged;
        private event EventHandler PropertyChosen;
        #endregion

        #region Constructor

        public PropertyTreeView ()
            {
            this.InitializeComponent ();

            this.ClassChanged += new EventHandler<ClassChangedEventArgs> (PropertyTreeView_ClassChangedEvent);
            this.ShowArrayPropertiesChanged += new EventHandler (PropertyTreeView_ShowArrayPropertiesChangedEvent);
            this.ShowStructPropertiesChanged += new EventHandler (PropertyTreeView_ShowStructPropertiesChangedEvent);
            this.PropertyFilterStringChanged += new EventHandler (PropertyTreeView_PropertyFilterStringChangedEvent);
            this.TreeDisplayModeChanged += new EventHandler (PropertyTreeView_TreeDisplayModeChangedEvent);

            // These are set after InitializeComponent, so they override the line settings made
            // there.
            this.ShowNodeToolTips = true;
            this.ShowPlusMinus = true;
            this.ShowRootLines = true;
            this.ShowLines = true;
            }

        #endregion

        #region operations

        /// <summary>
        /// Setting Checked on each node raises BeforeCheck, so non-property nodes stay unchecked
        /// even when true is passed.
        /// </summary>
        private  void CheckOrUncheckAllProperties (bool checkAllProperties)
            {
            foreach (TreeNode node in AllNodesIterator())
                {
                node.Checked = checkAllProperties;
                }
            }


        /// <summary>
        /// Match the full string specifier and check the tree node bearing that property.
        /// </summary>
        /// <param name="specifierString">property string specifier</param>
        /// <param name="specifierIsFullyQualified">boolean specifying whether fully qualified flag was used to create specifier string</param>
        /// <returns>true if match was found and the node was checked, or false.</returns>
        public bool CheckPropertyWithSpecifierString (string specifierString, bool specifierIsFullyQualified)
            {
            PropertyContainer propertyContainer = null;
            // The first node whose specifier matches is checked and selected, and the search stops
            // there, so duplicate specifiers leave later nodes unchecked. Setting SelectedNode
            // also raises AfterSelect.
            foreach (TreeNode node in this.AllNodesIterator ())
                {
                if (PropertyTreeView.GetPropertyContainer(node, out propertyContainer) && (propertyContainer.PropertySpecifierString(specifierIsFullyQualified) == specifierString))
                    {
                    node.Checked = true;
                    this.SelectedNode = node;
                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// Return an iterator for all nodes in the tree.  Useful for recursive algorithms operating on each node in the tree.
        /// </summary>
        private IEnumerable<TreeNode> AllNodesIterator ()
            {
            foreach (TreeNode node in this.Nodes)
                {
                // Consider the current node.
                yield return node;

                // Consider all descendants of the node.
                foreach (TreeNode childNode in this.ReturnChildNodesRecursive(node))
                    {
                    yield return childNode;
                    }
                }
            }

        /// <summary>
        /// A recursive method for processing all children of a node.  Child nodes are yielded before eventually returning to the top level node (parent) call.
        /// </summary>
        /// <param name="node"></param>
        private IEnumerable<TreeNode> ReturnChildNodesRecursive (TreeNode node)
            {
            // Iterates "child" nodes
            foreach (TreeNode childNode in node.Nodes)
                {
                // Return the next node.
                yield return childNode;

                // Return the next child node's child nodes.
                foreach (TreeNode childsChildNode in this.ReturnChildNodesRecursive(childNode))
                    {
                    yield return childsChildNode;
                    }
                }
            }


        #endregion

        #region Properties

        /// <summary>
        /// Set/Get the ECClass for this property tree
        /// </summary>
        public IECClass Class
            {
            get { return m_class; }
            set
                {
                // The event args are built before m_class is overwritten so handlers receive both
                // the old and the new class.
                ClassChangedEventArgs eventArgs = new ClassChangedEventArgs(m_class, value);
                m_class = value;
                if (null != ClassChanged)
                    ClassChanged(this, eventArgs);
                }
            }

        /// <summary>
        /// Gets a list of IECProperty's that are currently checked in the tree view
        /// </summary>
        public IList<IECProperty> CheckedProperties
            {
            // Only checked nodes holding a PropertyContainer are reported, so group nodes never
            // appear in the result.
            get
                {
                IList<IECProperty> checkedProperties = new List<IECProperty>();
                PropertyContainer propContainer;
                foreach (TreeNode node in AllNodesIterator ())
                    {
                    if (node.Checked)
                        {
                        propContainer = null;
                        if (PropertyTreeView.GetPropertyContainer(node, out propContainer))
                            {
                            checkedProperties.Add(propContainer.Property);
                            }
                        }
                    }
                return checkedProperties;
                }
            }
        /// <summary>
        /// Gets a list of PropertyContainers that are currently checked in the tree view.  This may include composite properties, which must be expanded separately by the consumer.
        /// </summary>
        public IList<PropertyContainer> CheckedPropertyContainer
            {
            get
                {
                IList<PropertyContainer> checkedPropertyContainers = new List<PropertyContainer>();
                PropertyContainer propContainer;

                foreach (TreeNode node in AllNodesIterator ())
                    {
                    if (node.Checked)
                        {
                        propContainer = null;
                        if (PropertyTreeView.GetPropertyContainer(node, out propContainer))
                            {
                            checkedPropertyContainers.Add(propContainer);
                            }
                        }
                    }
                return checkedPropertyContainers;
                }
            }

        /// <summary>
        /// Gets/Sets whether the properties are checked by default
        /// </summary>
        public bool CheckPropertiesByDefault
            {
            get { return m_checkedByDefault; }
            set
                {
                m_checkedByDefault = value;

                // Checking everything happens only in multiple-selection mode; in single-selection
                // mode the flag still applies to nodes created later through
                // CreatePropertyTreeNode.
                if (m_checkedByDefault && this.AllowMultipleSelection)
                    {
                    CheckOrUncheckAllProperties(true);
                    }
                }
            }


        private bool AllowMultipleSelection
            {
            get
                {
                return m_allowMultipleSelection;
                }
            set
                {
                m_allowMultipleSelection = value;
                // Turning multiple selection off clears all checks so that at most one check can
                // survive into single-selection mode.
                if (!m_allowMultipleSelection)
                    {
                    this.CheckOrUncheckAllProperties(false);
                    }
                }
            }

        /// <summary>
        /// Gets/Sets whether to show struct properties grouped by struct name
        /// </summary>
        public bool ShowStructProperties
            {
            get { return m_showStructProperties; }
            set
                {
                m_showStructProperties = value;

                if (null != ShowStructPropertiesChanged)
                    ShowStructPropertiesChanged(this, new EventArgs());
                }
            }

        /// <summary>
        /// Gets/Sets whether to show array properties
        /// </summary>
        public bool ShowArrayProperties
            {
            get { return m_showArrayProperties; }
            set
                {
                m_showArrayProperties = value;

                if (null != ShowArrayPropertiesChanged)
                    ShowArrayPropertiesChanged(this, new EventArgs());
                }
            }

        /// <summary>
        /// Gets/Sets whether to show common properties across all classes in the schema
        /// </summary>
        public bool CommonPropertiesMode
            {
            get { return m_commonPropertiesMode; }
            set
                {
                m_commonPropertiesMode = value;
                // Unlike the other display settings, this one refreshes the list itself before
                // raising its event; no handler is attached to the private event for this purpose.
                this.OnCommonPropertiesModeChangedEvent();
                }
            }

        private void OnCommonPropertiesModeChangedEvent ()
            {
            this.RefreshPropertyList ();

            if (null != this.CommonPropertiesModeChanged)
                this.CommonPropertiesModeChanged (this, new EventArgs ());
            }


        /// <summary>
        /// Gets/Sets the treeview's display mode for property selection
        /// </summary>
        public TreeDisplayMode TreeDisplayMode
            {
            get { return m_treeDisplayMode; }
            set
                {
                m_treeDisplayMode = value;

                if (null != TreeDisplayModeChanged)
                    TreeDisplayModeChanged(this, new EventArgs());
                }
            }

        /// <summary>
        /// Gets/Sets a regular expression for filtering properties
        /// </summary>
        public string PropertyFilterString
            {
            get { return m_propertyFilterString; }
            set
                {
                m_propertyFilterString = value;

                if (null != PropertyFilterStringChanged)
                    PropertyFilterStringChanged(this, new EventArgs());
                }
            }

        /// <summary>
        /// Gets/Sets which kinds of properties (local, related or both) the PropertyTreeView displays.
        /// </summary>
        public PropertyTypeFilter RestrictDisplayedProperties
            {
            get
                {
                return m_restrictDisplayedProperties;
                }
            set
                {
                m_restrictDisplayedProperties = value;
                // The list is refreshed here, keeping earlier checks, before subscribers are told
                // of the change.
                this.OnRestrictDisplayedPropertiesChanged();
                }
            }

        private void OnRestrictDisplayedPropertiesChanged ()
            {
            this.RefreshPropertyList ();

            if (null != this.RestrictDisplayedPropertiesChanged)
                RestrictDisplayedPropertiesChanged (this, new EventArgs ());
            }


        #region Events

        [Category("PropertyChanged"), Description("Fires when the class changes.")]
        public event EventHandler<ClassChangedEventArgs> ClassChangedEvent
            {
            add { ClassChanged += value; }
            remove { ClassChanged -= value; }
            }

        [Category("PropertyChanged"), Description("Fires when the 'show struct properties' property changes.")]
        public event EventHandler ShowStructPropertiesChangedEvent
            {
            add { ShowStructPropertiesChanged += value; }
            remove { ShowStructPropertiesChanged -= value; }
            }

        [Category("PropertyChanged"), Description("Fires when the 'show array properties' property changes.")]
        public event EventHandler ShowArrayPropertiesChangedEvent
            {
            add { ShowArrayPropertiesChanged += value; }
            remove { ShowArrayPropertiesChanged -= value; }
            }

        [Category("PropertyChanged"), Description("Fires when the 'property filter string' property changes.")]
        public event EventHandler PropertyFilterStringChangedEvent
            {
            add { PropertyFilterStringChanged += value; }
            remove { PropertyFilterStringChanged -= value; }
            }

        [Category("PropertyChanged"), Description("Fires when the 'hide related properties' property changes.")]
        public event EventHandler RestrictDisplayedPropertiesChangedEvent
            {
            add { RestrictDisplayedPropertiesChanged += value; }
            remove { RestrictDisplayedPropertiesChanged -= value; }
            }

        [Category("PropertyChanged"), Description("Fires when the 'Tree display mode' property changes.")]
        public event EventHandler TreeDisplayModeChangedEvent
            {
            add { TreeDisplayModeChanged += value; }
            remove { TreeDisplayModeChanged -= value; }
            }

        [Category("PropertyChanged"), Description("Fires when the 'Common properties mode' property changes.")]
        public event EventHandler CommonPropertiesModeChangedEvent
            {
            add { CommonPropertiesModeChanged += value; }
            remove { CommonPropertiesModeChanged -= value; }
            }

        [Category("PropertyChanged"), Description("Fires when a property has been chosen.")]
        public event EventHandler PropertyChosenEvent
            {
            add { PropertyChosen += value; }
            remove { PropertyChosen -= value; }
            }

        #endregion


        #endregion

        #region Event Handlers

        private void PropertyTreeView_ClassChangedEvent (object sender, ClassChangedEventArgs e)
            {
            // The tree is rebuilt only when a non-null class differs from the previous one;
            // assigning null or the same class leaves the current tree and its checks untouched.
            if (null != e.CurrentClass && !ECClassHelper.AreEqual(e.CurrentClass, e.PreviousClass))
                 {
                 this.ClearTree ();
                 this.AddProperties(e.CurrentClass);
                 }
            }

        /// <summary>
        /// Rebuilding through AddProperties rather than RefreshPropertyList means struct and array
        /// toggles do not carry earlier checks over.
        /// </summary>
        private void PropertyTreeView_ShowStructPropertiesChangedEvent (object sender, EventArgs e)
            {
            if (null != m_class)
                {
                this.ClearTree ();
                this.AddProperties(m_class);
                }
            }


        private void PropertyTreeView_ShowArrayPropertiesChangedEvent (object sender, EventArgs e)
            {
            if (null != m_class)
                {
                this.ClearTree ();
                this.AddProperties(m_class);
                }
            }

        /// <summary>
        /// Handles the before check event for the tree view.  Cancels the event if the node being checked is not a property so that the checkbox won't be displayed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PropertyTreeView_BeforeCheck (object sender, TreeViewCancelEventArgs e)
            {
            // Cancelling BeforeCheck for category, relationship and related-class nodes means only
            // nodes whose Tag is a PropertyContainer can ever become checked.
            if (!IsPropertyNode(e.Node))
                {
                e.Cancel = true;
                return;
                }
            
            // In single-selection mode, checking a node first clears every other check.
            // m_removingChecks guards against re-entry, because each node.Checked = false below
            // raises BeforeCheck again for that node.
            if (!this.AllowMultipleSelection && !e.Node.Checked)
                {
                if (!m_removingChecks)
                    {
                    m_removingChecks = true;
                    foreach (TreeNode node in AllNodesIterator())
                        {
                        node.Checked = false;
                        }
                    m_removingChecks = false;
                    }
                }
             }

        private void PropertyTreeView_PropertyFilterStringChangedEvent (object sender, EventArgs e)
            {
            this.RefreshPropertyList ();
            }

        private void PropertyTreeView_TreeDisplayModeChangedEvent (object sender, EventArgs e)
            {
            // A mode not listed here leaves selection and check box settings unchanged.
            switch (this.TreeDisplayMode)
                {
                case TreeDisplayMode.SingleSelectNoCheckBoxes:
                    this.AllowMultipleSelection = false;
                    this.CheckBoxes = false;
                    break;

                case TreeDisplayMode.SingleSelectCheckBoxes:
                    this.AllowMultipleSelection = false;
                    this.CheckBoxes = true;
                    break;

                case TreeDisplayMode.MultiSelectCheckBoxes:
                    this.AllowMultipleSelection = true;
                    this.CheckBoxes = true;
                    break;
                }
            }


        /// <summary>
        /// Event handler for the MouseDown event that gets generated by the tree view.  If a node element is being clicked, sets the
        /// member field m_clickedNode to the node where the click originated.  This is later used by the NodeMouseClick event.
        /// We need to do this because the set of fields made available on the event args generated by the tree view do not tell
        /// us where the mouse went down.  Unfortunately, this is the only reliable way to tell where the click originated because
        /// the Node property on the event args will essentially tell the node that we are leaving (see doc on NodeClick event).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PropertyTreeView_MouseDown (object sender, MouseEventArgs e)
            {
            // Find the node where the click is at an an hold it so we can decipher what we need in the click event below.
            this.m_clickedNode = this.GetNodeAt(e.Location);
            }

        /// <summary>
        /// Checks the clicked property when a node is clicked that represents a PropertyContainer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PropertyTreeView_NodeMouseClick (object sender, TreeNodeMouseClickEventArgs e)
            {
            // Only check the property if the node that was clicked on contains a property container and it's in single select no
            // checkbox mode.
            PropertyContainer propContainer = null;
            // Only in single-select mode without check boxes does a single click check the
            // property; the check then clears any other check through BeforeCheck.
            if (this.TryGetPropertyContainer(e, out propContainer))
                {
                switch (this.TreeDisplayMode)
                    {
                    case TreeDisplayMode.SingleSelectNoCheckBoxes:
                        this.CheckPropertyWithSpecifierString(propContainer.PropertySpecifierString(false), false);
                        break;
                    }
                }
            }

        /// <summary>
        /// Checks the double-clicked property and, in single select no checkbox mode, raises the PropertyChosen event
        /// when the node clicked on represents a PropertyContainer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PropertyTreeView_NodeMouseDoubleClick (object sender, TreeNodeMouseClickEventArgs e)
            {
            PropertyContainer propContainer = null;
            if (this.TryGetPropertyContainer(e, out propContainer))
                {
                // A double click checks the property in every mode, but PropertyChosen is raised
                // only in single-select mode without check boxes.
                CheckPropertyWithSpecifierString(propContainer.PropertySpecifierString(false), false);
                switch (this.TreeDisplayMode)
                    {
                    case TreeDisplayMode.SingleSelectNoCheckBoxes:
                        if (null != this.PropertyChosen)
                            this.PropertyChosen(this, new EventArgs());
                        break;
                    }
                }
            }

        /// <summary>
        /// Event handler for the AfterSelect event generated by the tree.  Handles the case where we've gone into single Select No Checkboxes mode
        /// by marking the selected node as checked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PropertyTreeView_AfterSelect (object sender, TreeViewEventArgs e)
            {
            // In single-select mode without check boxes, selection and check are kept in step, so
            // CheckedProperties reports the selected node. Selecting a non-property node is
            // cancelled by BeforeCheck and leaves the checks unchanged.
            switch (this.TreeDisplayMode)
                {
                case TreeDisplayMode.SingleSelectNoCheckBoxes:
                    e.Node.Checked = true;
                    break;
                }
            }
        #endregion

        /// <summary>
        /// Attempts to retrieve the PropertyContainer of the node relative to the TreeNodeMouseClickEvent event args object.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="propertyContainer"></param>
        /// <returns></returns>
        private bool TryGetPropertyContainer (TreeNodeMouseClickEventArgs e, out PropertyContainer propertyContainer)
            {
            // The node recorded on MouseDown takes precedence; the node from the click args is
            // used only when MouseDown found no node.
            if (null == this.m_clickedNode)
                {
                // Default to whatever node the click event reports.
                this.m_clickedNode = e.Node;
                }
            // If the clicked node still hasn't been retrieved, assume a click that isn't valid and return.
            if (null != this.m_clickedNode)
                {
                // Try to cast the tag on the node as a PropertyContainer.  If it's not a PropertyContainer, we can assume the user
                // clicked on category node.  Otherwise, return the cast tag as the PropertyContainer.
                if (null != (propertyContainer = this.m_clickedNode.Tag as PropertyContainer))
                    return true;
                }
            // The out value is set on every path that reaches here, including when the node has a
            // Tag that is not a PropertyContainer.
            propertyContainer = null;
            return false;
            }

        private static bool IsPropertyNode(TreeNode node)
            {
            return (node.Tag is PropertyContainer);
            }

        #region Implementation

        private void RefreshPropertyList ()
            {
            // With no class assigned, refreshing does nothing and leaves the existing nodes as
            // they are.
            if ((null != this.m_class))
                {
                // We preserve the state of the checked items across schema changes
                IList<PropertyContainer> checkedPropertyContainers = this.CheckedPropertyContainer;
                // The tree is cleared after the checked items are collected; ClearTree also drops the
                // related-properties group reference, so AddProperties can create a fresh one.
                ClearTree ();
                
                List<IECProperty> commonProperties;
                IECSchema schema;

                // Show common properties
                if (this.CommonPropertiesMode)
                    {
                    schema = m_class.Schema;
                    if (null != schema)
                        {
                        // Get common properties
                        commonProperties = PropertyTreeView.GetCommonProperties(schema);
                        foreach (IECProperty prop in commonProperties)
                            {
                            AddPropertyToTree(prop.ClassDefinition, null, null, prop);
                            }
                        }
                    }

                // Show class properties
                else
                    {
                    AddProperties(m_class);
                    PropertyContainer newPropContainer;
                    // Check the ones that were checked before.
                    foreach (PropertyContainer container in checkedPropertyContainers)
                        {
                        foreach (TreeNode node in AllNodesIterator ())
                            {
                            newPropContainer = null;
                            if (GetPropertyContainer(node, out newPropContainer))
                                {
                                // compare the two property containers (in stable format) - set node to checked if equal.
                                if (newPropContainer.PropertySpecifierString(false) == container.PropertySpecifierString(false))
                                    {
                                    node.Checked=true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// A property counts as common when at least two properties in the schema share the same
        /// string from CreatePropertyString. The first occurrence is stored, and it is added to the
        /// result the first time a second match is seen; the Contains check keeps a third or later
        /// match from adding it again. Example: if three classes each have a property with the same
        /// name, label, type name and read-only flag, the result holds one entry, the one from the
        /// first class enumerated.
        /// </summary>
        private static List<IECProperty> GetCommonProperties(IECSchema schema)
            {
            IECProperty foundProperty;            
            List<IECProperty> commonProps = new List<IECProperty>();
            Dictionary<string, IECProperty> properties = new Dictionary<string, IECProperty>();

            // Iterate through every class in the schema
            string propString=null;
            foreach (IECClass ecClass in schema)
                {
                // Iterate through every property in each class
                foreach (IECProperty prop in ecClass)
                    {
                    // Create a string used for comparison
                    propString = CreatePropertyString(prop);
                    if (properties.TryGetValue(propString, out foundProperty)) 
                        {
                        // Found, if it's not in the list of common properties, add it
                        if (!commonProps.Contains(foundProperty))
                            {
                            commonProps.Add(foundProperty);                            
                            }
                        }
                    else
                        {
                        // Not found, add it for future comparison
                        properties.Add(propString, prop);
                        }
                    }
                }
            return commonProps;            
            }
        
        /// <summary>
        /// The key is plain concatenation with no separator, so different combinations of name and
        /// label can produce the same key, for instance name "AB" with label "C" and name "A" with
        /// label "BC" when type and read-only flag match.
        /// </summary>
        private static string CreatePropertyString(IECProperty ecProperty)
            {
            StringBuilder propString = new StringBuilder(ecProperty.Name);
            propString.Append(ecProperty.DisplayLabel);
            propString.Append(ecProperty.Type.Name);
            propString.Append(ecProperty.IsReadOnly);            
            return propString.ToString();
            }

        private void ClearTree ()
            {
            // The related-properties group reference must be reset together with the nodes, or
            // GetRelationshipClassNode would add children to a node that is no longer in the tree.
            this.Nodes.Clear();
            this.m_relatedPropertiesTree = null;
            }

        

        private static bool GetPropertyContainer (TreeNode node, out PropertyContainer propertyContainer)
            {
            return !(null == (propertyContainer = node.Tag as PropertyContainer));
            }

        private void AddProperties (IECClass ecClass)
            {
            AddProperties(ecClass, null, false);
            }

        private void AddProperties(IECClass ecClass, RelatedClassSpecifier relatedClassSpecifier, bool isRelatedClass)
            {
            // If we are either showing all properties (DoNotRestrict) or showing only non-related properties
            // then add local properties to the tree.
            if (isRelatedClass || (this.RestrictDisplayedProperties != PropertyTypeFilter.OnlyShowRelatedProperties))
                {
                TreeNode relatedClassNode = null;
                // Properties from one related class are grouped under a single node per related
                // class within its relationship node; an existing node is reused so that a class
                // reached twice through the same relationship does not get a duplicate group.
                if (null != relatedClassSpecifier)
                    {
                    if (!TryGetRelatedClassfromTree(relatedClassSpecifier, out relatedClassNode))
                        {
                        relatedClassNode = this.AddRelatedClassNode(relatedClassSpecifier);
                        }
                    }

                foreach (IECProperty property in ecClass)
                    {
                    AddPropertyToTree(ecClass, relatedClassSpecifier, relatedClassNode, property);
                    }
                }

            // If we are not currently processing a related class and we are showing all properties (DoNotRestrict) or 
            // showing only related properties then add any properties from our related classes.
            if (!isRelatedClass && (this.RestrictDisplayedProperties != PropertyTypeFilter.DoNotShowRelatedProperties))
                {
                this.AddRelatedProperties(ecClass);
                }

            // Sort if this is the top level call
            if (ECClassHelper.AreEqual(Class, ecClass))
                {
                // Sort the tree recursively so that any related properties get the same treatment sorting wise as local properties.
                if (this.m_relatedPropertiesTree != null)
                    {
                    // The group node is renamed to a run of 'Z's only for the sort, so that an
                    // ordinal-style text sort places it after every property node at the top
                    // level; its real label is restored right after sorting.
                    this.m_relatedPropertiesTree.Text = "ZZZZZZZZZZZZZZZ";
                    }
                this.Sort();
                if (this.m_relatedPropertiesTree != null)
                    {
                    this.m_relatedPropertiesTree.Text = LocalizedStrings.RelatedProperties;
                    }
                }
            }

        /// <summary>
        /// Handles the processing logic for adding a property node to the display tree.  Adds the node only if
        /// the property should be displayed.
        /// </summary>
        /// <param name="ecClass"></param>
        /// <param name="relatedClassSpecifier"></param>
        /// <param name="relatedClassNode"></param>
        /// <param name="property"></param>
        private void AddPropertyToTree(IECClass ecClass, RelatedClassSpecifier relatedClassSpecifier, TreeNode relatedClassNode, IECProperty property)
            {
            if (ShouldDisplayProperty(property))
                {
                {
                // Nodes start checked when CheckPropertiesByDefault is set, in any selection mode.
                AddPropertyNodeToTree(relatedClassNode, PropertyTreeView.CreatePropertyTreeNode (ecClass, property, relatedClassSpecifier, Class, m_checkedByDefault));
                }
                }
            }

        private bool TryGetRelatedClassfromTree(RelatedClassSpecifier relatedClassSpecifier, out TreeNode relatedClassNode)
            {
            // GetRelationshipClassNode creates the "related properties" group and the relationship
            // node on demand, so this search always has a node to look in.
            TreeNode relationshipClassNode = this.GetRelationshipClassNode(relatedClassSpecifier);

            RelatedClassSpecifier matchRelatedClassSpecifier = null;
            foreach (TreeNode searchNode in relationshipClassNode.Nodes)
                {
                if (null != (matchRelatedClassSpecifier = searchNode.Tag as RelatedClassSpecifier) && ECClassHelper.AreEqual(relatedClassSpecifier.RelatedClass, matchRelatedClassSpecifier.RelatedClass))
                    {
                    relatedClassNode = searchNode;
                    return true;
                    }
                }

            relatedClassNode = null;
            return false;
            }

        private TreeNode AddRelatedClassNode(RelatedClassSpecifier relatedClassSpecifier)
            {
            TreeNode relatedClassNode = PropertyTreeView.CreateTreeNode (relatedClassSpecifier.RelatedClass.DisplayLabel, relatedClassSpecifier.RelatedClass.Description, false, relatedClassSpecifier);
            relatedClassNode.ForeColor = Color.DarkBlue;
            // The blank image index is used so group nodes show no type icon while still lining up
            // with property nodes.
            relatedClassNode.ImageIndex = relatedClassNode.SelectedImageIndex = BlankImageIndex;
            TreeNode relationshipClassNode = this.GetRelationshipClassNode(relatedClassSpecifier);
            relationshipClassNode.Nodes.Add(relatedClassNode);
            return relatedClassNode;
            }

        private TreeNode GetRelationshipClassNode(RelatedClassSpecifier relatedClassSpecifier)
            {
            if (null == this.m_relatedPropertiesTree)
                {
                // The placeholder 'Z' text is what the node carries until the top-level
                // AddProperties sorts and relabels it; the tooltip is the only user-facing text at
                // creation time.
                this.m_relatedPropertiesTree = PropertyTreeView.CreateTreeNode("ZZZZZZZZZZZZZZZZZZ", LocalizedStrings.ExpandForRelatedProperties, false, null);
                this.m_relatedPropertiesTree.NodeFont = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
                this.m_relatedPropertiesTree.ForeColor = Color.DarkBlue;
                this.m_relatedPropertiesTree.ImageIndex = this.m_relatedPropertiesTree.SelectedImageIndex = BlankImageIndex;
                this.Nodes.Add(this.m_relatedPropertiesTree);
                }

            // Find a node that represents the current class.
            IECClass relationshipClass = null;
            foreach (TreeNode node in this.m_relatedPropertiesTree.Nodes)
                {
                // Relationship nodes are matched by the IECClass stored in their Tag;
                // related-class nodes under them carry a RelatedClassSpecifier instead, so the two
                // kinds cannot be confused in this search.
                if (null != (relationshipClass = node.Tag as IECClass) && ECClassHelper.AreEqual(relationshipClass, relatedClassSpecifier.RelationshipClass))
                    {
                    return node;
                    }
                }

            // Not found--create one for this class.
            RelatedInstanceDirection backwardDirection = RelatedInstanceDirection.Forward;
            if (RelatedInstanceDirection.Forward == relatedClassSpecifier.RelatedDirection)
                {
                backwardDirection = RelatedInstanceDirection.Backward;
                }

            string propName = ECRelationshipClass.GetRoleLabel(relatedClassSpecifier.RelationshipClass, backwardDirection);
            string toolTipText;
            // An empty or null relationship description falls back to the display label so the
            // tooltip is never blank when a label exists.
            if (string.IsNullOrEmpty (relatedClassSpecifier.RelationshipClass.Description))
                toolTipText = relatedClassSpecifier.RelationshipClass.DisplayLabel;
            else
                toolTipText = relatedClassSpecifier.RelationshipClass.Description;
            TreeNode backwardNode = PropertyTreeView.CreateTreeNode(propName, toolTipText, false, relatedClassSpecifier.RelationshipClass);
            backwardNode.ForeColor = Color.DarkBlue;
            backwardNode.ImageIndex = backwardNode.SelectedImageIndex = BlankImageIndex;
            this.m_relatedPropertiesTree.Nodes.Add(backwardNode);
            return backwardNode;
            }

        /// <summary>
        /// Array, struct and hidden checks come before the filter, so a property of a hidden kind
        /// is never shown even if its label matches the pattern.
        /// </summary>
        private bool ShouldDisplayProperty(IECProperty property)
            {
            // Do not show Array Properties if ShowArrayProperties is False.
            if (ECTypeHelper.IsArray(property.Type) && !this.ShowArrayProperties)
                {
                return false;
                }

            // Do not show Struct Properties if ShowStructProperties is False.
            if (ECTypeHelper.IsStruct(property.Type) && !this.ShowStructProperties)
                {
                return false;
                }

            // If property is hidden do not show.
            if (ECPropertyPane.IsHidden (property))
                {
                return false;
                }

            // Filter based on the property filter string (if provided).  Regular expressons are supported.
            if (!string.IsNullOrEmpty(this.PropertyFilterString))
                {
                try
                    {
                    if (Regex.IsMatch(property.DisplayLabel, this.PropertyFilterString, RegexOptions.IgnoreCase))
                        {
                        return true;
                        }
                    else
                        {
                        return false;
                        }
                    }
                catch
                    {
                    System.Windows.Forms.MessageBox.Show(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorFilteringMessage, this.PropertyFilterString), LocalizedStrings.FilteringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The filter is reset without a nested rebuild, as this rebuild carries on with
                    // the empty filter; other listeners still hear of the change.
                    this.m_propertyFilterString = "";
                    EventHandler otherListeners = this.PropertyFilterStringChanged - new EventHandler(PropertyTreeView_PropertyFilterStringChangedEvent);
                    if (null != otherListeners)
                        otherListeners(this, new EventArgs());
                    return true;
                    }
                }

            // No filter, show the property.
            return true;
            }

        /// <summary>
        /// A null relatedClassNode marks a local property; those go to the top level and are sorted
        /// alongside the related-properties group.
        /// </summary>
        private void AddPropertyNodeToTree(TreeNode relatedClassNode, TreeNode propertyNode)
            {
            // If this is a local property, add it to the top-level tree.
            if (null == relatedClassNode)
                {
                this.Nodes.Add(propertyNode);
                return;
                }

            // Else it came from a related class, add it under the respective relationship class tree node.
            relatedClassNode.Nodes.Add(propertyNode);
            }

        private void AddRelatedProperties(IECClass ecClass)
            {
            IECSchema schema = ecClass.Schema;
            // A class without a schema has no relationships to look up, so no related properties
            // are added.
            if (null == schema)
                {
                return;
                }

            IECRelationshipClass[] relationships = schema.GetRelationshipClasses(ecClass, RelationshipEndpoint.Both, null, null);
            foreach (IECRelationshipClass relationship in relationships)
                {
                // Add the source->target related properties.
                if (relationship.Source.SupportsClass(ecClass))
                    {
                    this.AddPropertiesFromRelatedClassConstraints(relationship, RelatedInstanceDirection.Forward, relationship.Target.GetClasses());
                    }

                // Add the target->source related properties.
                if (relationship.Target.SupportsClass(ecClass))
                    {
                    this.AddPropertiesFromRelatedClassConstraints(relationship, RelatedInstanceDirection.Backward, relationship.Source.GetClasses());
                    }
                }
            }

        private void AddPropertiesFromRelatedClassConstraints(IECRelationshipClass relationship, RelatedInstanceDirection relationshipDirection, IEnumerable<IECRelationshipConstraintClass> relationshipConstraintClasses)
            {
            RelatedClassSpecifier relatedClassSpecifier;
            foreach (IECRelationshipConstraintClass relatedConstraintClass in relationshipConstraintClasses)
                {
                // A related class with nothing displayable gets no node at all, which keeps empty
                // relationship and class groups out of the tree.
                if (this.ClassHasPropertiesToBeDisplayed(relatedConstraintClass.Class))
                    {
                    relatedClassSpecifier = new RelatedClassSpecifier(relationship, relationshipDirection, relatedConstraintClass.Class);
                    this.AddProperties(relatedConstraintClass.Class, relatedClassSpecifier, true);
                    }
                }
            }

        private  bool ClassHasPropertiesToBeDisplayed(IECClass ecClass)
            {
            foreach (IECProperty property in ecClass)
                {
                if (this.ShouldDisplayProperty(property))
                    {
                    return true;
                    }
                }
            return false;
            }

        private static TreeNode CreateTreeNode(string displayLabel, string toolTipText, bool checkNode, object tag)
            {
            TreeNode node = new TreeNode(displayLabel);
            node.ToolTipText = toolTipText;
            node.Checked = checkNode;
            node.Tag = tag;
            return node;
            }

        private static TreeNode CreatePropertyTreeNode(IECClass ecClass, IECProperty property, RelatedClassSpecifier relatedClassSpecifier, IECClass relatedClassSpecifierOrigin, bool checkProperty)
            {
            // The top-level class in Class is passed as the origin for related-property
            // specifiers, so a related property's specifier is tied to the class the tree was
            // built for.
            PropertyContainer propContainer = new PropertyContainer (ecClass, property, relatedClassSpecifier, relatedClassSpecifierOrigin);

            TreeNode node = PropertyTreeView.CreateTreeNode (propContainer.DisplayLabel, property.Description, checkProperty, propContainer);

            if (propContainer.IsRelatedProperty)
                {
                node.ForeColor = Color.DarkBlue;
                }

            // Image index follows the property type: DateTime and string primitives get their own
            // images, other primitives get the default, arrays and structs get theirs. These
            // indices must stay in step with the image order in m_imageList.
            int imageIndex = DefaultImageIndex;
            if (property.Type is IECPrimitiveType)
                {
                if (((IECPrimitiveType) property.Type).NativeCLRType == typeof (DateTime))
                    {
                    imageIndex = DateTimeImageIndex;
                    }
                else if (((IECPrimitiveType) property.Type).NativeCLRType == typeof (string))
                    {
                    imageIndex = StringImageIndex;
                    }
                }
            else if (property.Type is IECArrayType)
                {
                imageIndex = ArrayImageIndex;
                }
            else if (property.Type is IECClass)
                {
                imageIndex = StructImageIndex;
                }
            
            node.ImageIndex = node.SelectedImageIndex = imageIndex;
            return node;
            }
        #endregion

        #region Dispose and Initialize

        /// <summary>
        /// Disposing the component container also disposes the image list created with it.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose ();
                }
            base.Dispose (disposing);
            }

        private void InitializeComponent ()
            {
            // The image list is loaded from the control's resources; index 10 must remain the
            // blank image because BlankImageIndex refers to it.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyTreeView));
            this.components = new System.ComponentModel.Container();
            this.m_imageList = new ImageList(components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "");
            this.m_imageList.Images.SetKeyName(1, "");
            this.m_imageList.Images.SetKeyName(2, "");
            this.m_imageList.Images.SetKeyName(3, "");
            this.m_imageList.Images.SetKeyName(4, "");
            this.m_imageList.Images.SetKeyName(5, "");
            this.m_imageList.Images.SetKeyName(6, "");
            this.m_imageList.Images.SetKeyName(7, "");
            this.m_imageList.Images.SetKeyName(8, "");
            this.m_imageList.Images.SetKeyName(9, "");
            this.m_imageList.Images.SetKeyName(10, "blank");
            // 
            // propertyTreeView
            // 
            this.CheckBoxes = true;
            resources.ApplyResources(this, "$this");
            this.ImageList = this.m_imageList;
            this.ShowLines = false;
            this.ShowRootLines = false;
            // Handlers are wired here rather than in the constructor; MouseDown must fire before
            // NodeMouseClick so the clicked node is recorded first.
            this.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.PropertyTreeView_NodeMouseDoubleClick);
            this.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.PropertyTreeView_AfterSelect);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PropertyTreeView_MouseDown);
            this.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.PropertyTreeView_NodeMouseClick);
            this.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.PropertyTreeView_BeforeCheck);
            this.ResumeLayout(false);
            }

        private ImageList m_imageList;
        private System.ComponentModel.IContainer components;
        private TreeNode m_clickedNode;
        #endregion
    }
}
