/*
 * Shows the classes of one EC schema as a flat, sorted list of tree nodes, each tagged with its
 * IECClass, and tracks which of them are checked. Assigning Schema raises a private event whose
 * handler rebuilds the nodes and checks the first one. Changing the filter string or the
 * class-type restriction rebuilds the list through RefreshClassList, which rechecks the earlier
 * checks by class name. TreeDisplayMode decides whether check boxes show and whether several
 * classes may be checked, and the BeforeCheck, click and select handlers keep that rule as the
 * user works. ShouldDisplayClass combines the relationship restriction with a case-insensitive
 * regular expression on the display label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects;
using System.Text.RegularExpressions;
using System.Collections;
using Bentley.EC.Presentation;
using Bentley.Geometry;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace Bentley.Rules.UI
    {
    // Summary:
    //      This class facilitates display of list of classes
    internal class ClassTreeView : TreeView
        {
        #region Data Members
        /// <summary>
        /// Current schema. It stays null until a non-null schema is assigned, and RefreshClassList
        /// does nothing while it is null.
        /// </summary>
        private IECSchema m_schema = null;
        /// <summary>
        /// Initial check state given to every node that AddClasses creates.
        /// </summary>
        private bool m_checkedByDefault = false;
        private bool m_allowMultipleSelection = false;
        /// <summary>
        /// Set while BeforeCheck clears every node, so the nested BeforeCheck calls raised by that
        /// clearing do not start another clearing pass.
        /// </summary>
        private bool m_removingChecks = false;
        /// <summary>
        /// Regular expression tested against each class's display label; null or empty shows every
        /// class.
        /// </summary>
        private string m_classFilterString = null;
        private ClassTypeFilter m_restrictDisplayedClasses;

        /// <summary>
        /// Takes effect only through the change handler. Until TreeDisplayMode is first assigned,
        /// the control keeps the check boxes from InitializeComponent and the single selection from
        /// the field defaults.
        /// </summary>
        private TreeDisplayMode m_treeDisplayMode;

        /// <summary>
        /// Backing delegates for the public events below. The constructor subscribes the control's
        /// own handlers to three of them, so those handlers run before any outside subscriber.
        /// </summary>
        private event EventHandler<SchemaChangedEventArgs> m_schemaChangedEvent = null;
        private event EventHandler m_ClassFilterStringChangedEvent = null;
        private event EventHandler m_RestrictDisplayedClassesChangedEvent = null;

        private event EventHandler m_treeDisplayModeChangedEvent = null;

        private event EventHandler m_ClassChosenEvent = null;
        #endregion

        #region Class Constructor
        /// <summary>
        /// Subscribes the internal handlers before anything can raise the events. The Schema setter
        /// invokes m_schemaChangedEvent with no null check and depends on this subscription.
        /// </summary>
        public ClassTreeView()
            {
            InitializeComponent();

            // Register event listeners
            this.m_schemaChangedEvent += new EventHandler<SchemaChangedEventArgs>(ClassTreeView_OnSchemaChanged);
            this.m_ClassFilterStringChangedEvent += ClassTreeView_ClassFilterStringChangedEvent;
            this.m_treeDisplayModeChangedEvent += ClassTreeView_TreeDisplayModeChangedEvent;

            // The tool tips show each class's Description, which CreateTreeNode puts on every
            // node.
            this.ShowNodeToolTips = true;
            }
        #endregion

        #region Exposed Properties
        // Summary:
        //      Change event of this property is published.
        public IECSchema Schema
            {
            get
                {
                return this.m_schema;
                }
            set
                {
                // A null assignment is ignored, so the list keeps showing the last schema.
                if (value != null)
                    {
                    // The arguments are built before the field is overwritten, so they carry the
                    // old schema as PreviousSchema; that is null on the first assignment.
                    var args = new SchemaChangedEventArgs(this.m_schema, value);

                    this.m_schema = value;

                    // The handler rebuilds only if the new schema differs from the old one, so
                    // reassigning an equal schema leaves the checks untouched.
                    this.m_schemaChangedEvent(this, args);
                    }
                }
            }

        public Boolean CheckClassesByDefault
            {
            get
                {
                return this.m_checkedByDefault;
                }
            set
                {
                this.m_checkedByDefault = value;

                // Turning the default on also checks every existing node, but only in multi-select
                // mode. Turning it off leaves the current checks alone and affects only nodes
                // created later.
                if (this.m_checkedByDefault && this.AllowMultipleSelection)
                    {
                    CheckOrUncheckAllClasses(true);
                    }
                }
            }

        /// <summary>
        /// Collects the tags of checked top-level nodes in display order. The result is a new list,
        /// so changing it does not change the tree.
        /// </summary>
        public IList<IECClass> CheckedClasses
            {
            get
                {
                IList<IECClass> selectedClasses = new List<IECClass>();

                foreach (TreeNode node in Nodes)
                    {
                    if (node.Checked)
                        {
                        selectedClasses.Add(node.Tag as IECClass);
                        }
                    }

                return selectedClasses;
                }
            }

        /// <summary>
        /// Finds the first node whose class has the same Name as ecClass, then checks and selects
        /// it. Returns false for null, or when the class is not displayed, for example because the
        /// filter hides it.
        /// </summary>
        public Boolean CheckClass(IECClass ecClass)
            {
            if (ecClass == null)
                {
                return false;
                }

            foreach (TreeNode node in this.Nodes)
                {
                if (((IECClass)node.Tag).Name == ecClass.Name)
                    {
                    // Mark the class as checked
                    node.Checked = true;

                    // Selecting raises AfterSelect, which in SingleSelectNoCheckBoxes mode checks
                    // the node again. Checking first lets BeforeCheck clear the other nodes in the
                    // single-select modes.
                    this.SelectedNode = node;

                    return true;
                    }
                }

            return false;
            }

        /// <summary>
        /// Gives every top-level node the same state; each change passes through BeforeCheck as
        /// usual.
        /// </summary>
        private void CheckOrUncheckAllClasses(Boolean checkAllClasses)
            {
            foreach (TreeNode node in this.Nodes)
                {
                node.Checked = checkAllClasses;
                }
            }

        private Boolean AllowMultipleSelection
            {
            get
                {
                return this.m_allowMultipleSelection;
                }
            set
                {
                this.m_allowMultipleSelection = value;

                // Leaving multi-select clears all checks, so no group of earlier checks survives
                // into a single-select mode.
                if (!this.m_allowMultipleSelection)
                    {
                    this.CheckOrUncheckAllClasses(false);
                    }
                }
            }

        public TreeDisplayMode TreeDisplayMode
            {
            get
                {
                return this.m_treeDisplayMode;
                }
            set
                {
                this.m_treeDisplayMode = value;

                // The constructor's handler maps the new mode onto AllowMultipleSelection and
                // CheckBoxes.
                if (this.m_treeDisplayModeChangedEvent != null)
                    {
                    this.m_treeDisplayModeChangedEvent(this, new EventArgs());
                    }
                }
            }

        public String ClassFilterString
            {
            get { return this.m_classFilterString; }
            set
                {
                // Every assignment, even of an unchanged value, rebuilds the list through the
                // subscribed handler.
                this.m_classFilterString = value;

                if (this.m_ClassFilterStringChangedEvent != null)
                    {
                    this.m_ClassFilterStringChangedEvent(this, new EventArgs());
                    }
                }
            }

        public ClassTypeFilter RestrictDisplayedClasses
            {
            get
                {
                return this.m_restrictDisplayedClasses;
                }
            set
                {
                this.m_restrictDisplayedClasses = value;

                // Unlike the filter and display-mode properties, this one rebuilds directly rather
                // than through its own event.
                OnRestrictDisplayedClassesChanged();
                }
            }


        private void OnRestrictDisplayedClassesChanged()
            {
            // The rebuild happens before listeners are told, so they see the list already
            // restricted.
            RefreshClassList();

            if (this.m_RestrictDisplayedClassesChangedEvent != null)
                {
                this.m_RestrictDisplayedClassesChangedEvent(this, new EventArgs());
                }
            }
        #endregion

        #region Published Events
        /// <summary>
        /// Each add and remove accessor below is Synchronized, so the runtime locks the control
        /// instance while a subscriber is added or removed.
        /// </summary>
        public event EventHandler<SchemaChangedEventArgs> SchemaChangedEvent
            {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
                {
                this.m_schemaChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
                {
                this.m_schemaChangedEvent -= value;
                }
            }

        public event EventHandler ClassFilterStringChangedEvent
            {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
                {
                this.m_ClassFilterStringChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
                {
                this.m_ClassFilterStringChangedEvent -= value;
                }
            }

        public event EventHandler RestrictDisplayedClassesChangedEvent
            {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
                {
                this.m_RestrictDisplayedClassesChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
                {
                this.m_RestrictDisplayedClassesChangedEvent -= value;
                }
            }

        public event EventHandler TreeDisplayModeChangedEvent
            {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
                {
                this.m_treeDisplayModeChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
                {
                this.m_treeDisplayModeChangedEvent -= value;
                }
            }

        public event EventHandler ClassChosenEvent
            {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
                {
                this.m_ClassChosenEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
                {
                this.m_ClassChosenEvent -= value;
                }
            }
        #endregion

        #region Event Handlers
        private void ClassTreeView_OnSchemaChanged(Object sender, SchemaChangedEventArgs e)
            {
            // Track the change and refresh the list of classes
            if (e.CurrentSchema != null && !ECSchemaHelper.AreEqual(e.CurrentSchema, e.PreviousSchema))
                {
                // Earlier checks are dropped rather than carried over, because the classes come
                // from another schema. AddClasses then checks the first class after sorting.
                this.Nodes.Clear();

                this.AddClasses(e.CurrentSchema, true);
                }
            }

        private void ClassTreeView_ClassFilterStringChangedEvent(object sender, EventArgs e)
            {
            // Rebuilds with the new filter and rechecks the earlier checked classes that still
            // match.
            this.RefreshClassList();
            }

        /// <summary>
        /// Runs before any node's check changes. In a single-select mode, a node about to go from
        /// unchecked to checked first has every node cleared, so at most one node stays checked;
        /// unchecking skips the clearing.
        /// </summary>
        private void ClassTreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
            {
            // If this list supports only single selection, then clear all checks before setting this one
            if (!this.AllowMultipleSelection && !e.Node.Checked && !this.m_removingChecks)
                {
                // Clearing raises BeforeCheck for each node in turn; the flag makes those nested
                // calls skip this block.
                this.m_removingChecks = true;

                foreach (TreeNode node in this.Nodes)
                    {
                    node.Checked = false;
                    }

                this.m_removingChecks = false;
                }
            }

        private void ClassTreeView_TreeDisplayModeChangedEvent(Object sender, EventArgs e)
            {
            // SingleSelectNoCheckBoxes hides the boxes but still tracks one checked class.
            // SingleSelectCheckBoxes shows them and allows one check. MultiSelectCheckBoxes shows
            // them and allows any number.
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
                default:
                    // An unrecognized mode only asserts in debug builds and leaves both settings
                    // unchanged.
                    Debug.Assert(false);
                    break;
                }
            }

        /// <summary>
        /// With check boxes hidden, a click checks the clicked class so that CheckedClasses reports
        /// it; in the other modes the check box does the checking.
        /// </summary>
        private void ClassTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
            {
            IECClass ecClass = null;
            if (TryGetClassNode(e, out ecClass))
                {
                switch (this.TreeDisplayMode)
                    {
                    case TreeDisplayMode.SingleSelectNoCheckBoxes:
                        CheckClass(ecClass);
                        break;
                    default:
                        break;
                    }
                }
            }

        /// <summary>
        /// Checks the class in every mode. ClassChosenEvent is raised only in
        /// SingleSelectNoCheckBoxes mode, after the check is in place.
        /// </summary>
        private void ClassTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
            {
            IECClass ecClass = null;
            if (TryGetClassNode(e, out ecClass))
                {
                CheckClass(ecClass);

                switch (this.TreeDisplayMode)
                    {
                    case TreeDisplayMode.SingleSelectNoCheckBoxes:
                        if (this.m_ClassChosenEvent != null)
                            {
                            this.m_ClassChosenEvent(this, new EventArgs());
                            }
                        break;
                    default:
                        break;
                    }
                }
            }

        /// <summary>
        /// Returns false, with ecClass null, when the click hit no node or a node whose Tag is not
        /// an IECClass.
        /// </summary>
        private static bool TryGetClassNode(TreeNodeMouseClickEventArgs e, out IECClass ecClass)
            {
            if (e.Node != null)
                {
                ecClass = e.Node.Tag as IECClass;
                if (ecClass != null)
                    {
                    return true;
                    }
                }

            ecClass = null;
            return false;
            }

        /// <summary>
        /// With check boxes hidden, selection and checking stay in step. Any selection, including
        /// by keyboard, checks the node, and BeforeCheck clears the previous one.
        /// </summary>
        private void ClassTreeView_AfterSelect(object sender, TreeViewEventArgs e)
            {
            switch (this.TreeDisplayMode)
                {
                case TreeDisplayMode.SingleSelectNoCheckBoxes:
                    e.Node.Checked = true;
                    break;
                default:
                    break;
                }
            }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Rebuilds for the current filter and type restriction and rechecks the earlier checks.
        /// Example: Pipe and Valve are checked and the filter changes to match only Pipe; only Pipe
        /// is rechecked, and Valve's check is lost even if a later filter shows it again.
        /// </summary>
        private void RefreshClassList()
            {
            if (this.Schema != null)
                {
                // Maintain the options that are currently selected
                IList<IECClass> oldChecked = this.CheckedClasses;

                // Clear the list
                this.Nodes.Clear();

                // Go through each class in the schema
                this.AddClasses(this.Schema, false);

                // Restore state
                foreach (IECClass ecClass in oldChecked)
                    {
                    // Matching is by class name. In a single-select mode each call clears the
                    // previous check, so the last restored class ends up checked and selected.
                    this.CheckClass(ecClass);
                    }
                }
            }

        /// <summary>
        /// Adds a node for each class that passes ShouldDisplayClass, in the schema's enumeration
        /// order, and then sorts the nodes.
        /// </summary>
        private void AddClasses(IECSchema ecSchema, Boolean checkFirstClass)
            {
            foreach (IECClass ecClass in ecSchema)
                {
                if (this.ShouldDisplayClass(ecClass))
                    {
                    var node = CreateTreeNode(ecClass, m_checkedByDefault);
                    this.Nodes.Add(node);
                    }
                }

            // With no custom sorter, Sort orders the nodes alphabetically by display label, so
            // Nodes[0] below is the first class in that order, not the schema's first class.
            this.Sort();

            // Only a new schema asks for the first class to be checked; refreshes restore the
            // earlier checks instead. An empty list checks nothing.
            if (checkFirstClass && this.Nodes.Count > 0)
                {
                CheckClass(this.Nodes[0].Tag as IECClass);
                }
            }

        /// <summary>
        /// Applies the relationship restriction first; any other ClassTypeFilter value keeps every
        /// class. Example: with OnlyShowRelationships, a plain class is dropped and the
        /// short-circuit &amp;&amp; skips the regular expression.
        /// </summary>
        private bool ShouldDisplayClass(IECClass ecClass)
            {
            
            bool displayClass = true;
            bool isRelationship = ecClass is IECRelationshipClass;
            if (RestrictDisplayedClasses == ClassTypeFilter.DoNotShowRelationships && isRelationship)
                displayClass = false;
            else if (RestrictDisplayedClasses == ClassTypeFilter.OnlyShowRelationships && !isRelationship)
                displayClass = false;

            return displayClass && MatchesClassFilter(ecClass);
            }

        /// <summary>
        /// Tests the display label against the filter as a case-insensitive regular expression that
        /// can match anywhere, so the filter pipe keeps both PipeRun and SteelPipe.
        /// </summary>
        private bool MatchesClassFilter(IECClass ecClass)
            {
            if (String.IsNullOrEmpty(ClassFilterString))
                return true;

            try
                {
                // An invalid pattern, such as an unclosed bracket, throws here and is handled
                // below.
                return Regex.IsMatch(ecClass.DisplayLabel, ClassFilterString, RegexOptions.IgnoreCase);
                }
            catch
                {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorFilteringMessage, ClassFilterString),
                    LocalizedStrings.FilteringError, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);

                // The filter is reset without a nested rebuild, as this rebuild carries on with the
                // empty filter; other listeners still hear of the change.
                this.m_classFilterString = "";
                // Delegate subtraction removes only the control's own handler; the result is null
                // when that handler was the only subscriber.
                EventHandler otherListeners = this.m_ClassFilterStringChangedEvent - new EventHandler(ClassTreeView_ClassFilterStringChangedEvent);
                if (otherListeners != null)
                    {
                    otherListeners(this, new EventArgs());
                    }

                // The class is kept, and every later class in this pass meets the cleared filter
                // and is kept as well.
                return true;
                }
            }

        /// <summary>
        /// Tags the node with its class, which every lookup in this control reads back, and uses
        /// the class Description as the tool tip.
        /// </summary>
        private static TreeNode CreateTreeNode(IECClass ecClass, bool checkClass)
            {
            return new TreeNode(ecClass.DisplayLabel) { Tag = ecClass, Checked = checkClass, ToolTipText = ecClass.Description };
            }
        #endregion

        #region Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container when one exists, then the base TreeView.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (this.components != null))
                {
                this.components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Gives the list a flat look with no lines or root lines, turns on check boxes and wires
        /// the mouse, selection and BeforeCheck handlers, with layout suspended while these are
        /// applied.
        /// </summary>
        private void InitializeComponent()
            {
            this.SuspendLayout();
            // 
            // classTreeView
            // 
            this.CheckBoxes = true;
            this.ShowLines = false;
            this.ShowRootLines = false;
            this.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(ClassTreeView_NodeMouseDoubleClick);
            this.AfterSelect += new TreeViewEventHandler(ClassTreeView_AfterSelect);
            this.NodeMouseClick += new TreeNodeMouseClickEventHandler(ClassTreeView_NodeMouseClick);
            this.BeforeCheck += new TreeViewCancelEventHandler(ClassTreeView_BeforeCheck);
            this.ResumeLayout(false);
            }
        #endregion
        }
    }
