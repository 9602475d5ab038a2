/*
 * Shows a flat list of EC schemas, each node tagged with its IECSchema, and reports which of them
 * are checked. The schemas come from an open repository connection or from a supplied collection,
 * and assigning Schemas rebuilds the nodes and raises SchemasChangedEvent. Changing
 * SchemaFilterString rebuilds the list with the schemas whose display labels match a
 * case-insensitive regular expression, then rechecks the earlier checks. TreeDisplayMode controls
 * the check boxes and single or multiple checking, and the BeforeCheck, click and select handlers
 * enforce it the same way as in ClassTreeView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.ECSystem.Repository;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem;
using Bentley.EC.Persistence.Lib;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Globalization;
using Bentley.Exceptions;

namespace Bentley.Rules.UI
    {
    internal class SchemaTreeView : TreeView
        {
        #region Data Members
        /// <summary>
        /// Source list for the nodes. It is set only through Schemas, which ignores null, so it
        /// stays null only after the parameterless constructor.
        /// </summary>
        private IList<IECSchema> m_schemas;

        /// <summary>
        /// Stops BeforeCheck from re-entering its clearing loop, since that loop raises BeforeCheck
        /// for each node.
        /// </summary>
        private Boolean m_removingChecks = false;
        private bool m_allowMultipleSelection = false;
        /// <summary>
        /// Regular expression matched against schema display labels; null or empty shows every
        /// schema.
        /// </summary>
        private String m_schemaFilterString;

        private TreeDisplayMode m_treeDisplayMode;

        /// <summary>
        /// Backing delegates for the public events. Only m_treeDisplayModeChangedEvent has an
        /// internal subscriber, added by the constructor.
        /// </summary>
        private event EventHandler<EventArgs> m_schemaFilterStringChangedEvent = null;
        private event EventHandler<EventArgs> m_schemaChangedEvent = null;

        private event EventHandler m_treeDisplayModeChangedEvent = null;

        private event EventHandler m_SchemaChosenEvent = null;
        #endregion

        #region Class Constructors
        /// <summary>
        /// Wires the designer handlers and the display-mode handler. Schemas stays null, so the
        /// list is empty until Schemas is set from inside the assembly.
        /// </summary>
        internal SchemaTreeView()
            {
            InitializeComponent();

            m_treeDisplayModeChangedEvent += SchemaTreeView_TreeDisplayModeChangedEvent;
            }

        // Summary:
        //      This constructor is used to show the list of schemas in a particular connection
        public SchemaTreeView(RepositoryConnection connection)
            : this()
            {
            if (connection == null)
                {
                throw ThrowingPolicy.Apply(new ArgumentNullException("connection"));
                }

            // Check that the connection is still open
            if (RepositoryConnectionServiceFactory.GetService().GetState(connection, null) != RepositoryConnectionState.Open)
                {
                throw ThrowingPolicy.Apply(new ArgumentException("The input connection is closed", "connection"));
                }

            // The connection's schemas are read only after the open-state check. The persistence
            // service result is copied into a new list and assigned through Schemas, which builds
            // the nodes.
            this.Schemas = new List<IECSchema>(PersistenceServiceFactory.GetService().GetConnectionSchemas(connection, true));
            }

        // Summary:
        //      This constructor is used to show a list of pre-built schemas
        public SchemaTreeView(IEnumerable<IECSchema> schemas)
            : this()
            {
            if (schemas == null)
                {
                throw ThrowingPolicy.Apply(new ArgumentNullException("schemas"));
                }

            // Copies the sequence, so later changes to the caller's collection do not affect the
            // list. Null entries are kept here and skipped when nodes are built.
            this.Schemas = new List<IECSchema>(schemas);
            }
        #endregion

        #region Exposed Properties
        // Summary:
        //      This property is used to retrieve schemas that are checked
        public IList<IECSchema> CheckedSchemas
            {
            // Returns the tags of checked nodes in display order as a new list.
            get
                {
                IList<IECSchema> checkedSchemas = new List<IECSchema>();

                foreach (TreeNode node in this.Nodes)
                    {
                    if (node.Checked)
                        {
                        checkedSchemas.Add(node.Tag as IECSchema);
                        }
                    }

                return checkedSchemas;
                }
            }

        public String SchemaFilterString
            {
            get { return this.m_schemaFilterString; }
            set
                {
                // Every assignment, even of the same value, rebuilds the list and raises
                // SchemaFilterStringChangedEvent.
                this.m_schemaFilterString = value;

                OnSchemaFilterStringChanged();
                }
            }

        public IList<IECSchema> Schemas
            {
            get
                {
                return this.m_schemas;
                }
            // A null value is ignored; a non-null one replaces the nodes at once.
            internal set
                {
                if (value != null)
                    {
                    this.m_schemas = value;

                    OnSchemasPropertySet();
                    }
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

                // Switching to single selection clears every check.
                if (!this.AllowMultipleSelection)
                    {
                    this.CheckOrUnCheckAllSchemas(false);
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

                // The constructor's handler applies the mode to CheckBoxes and
                // AllowMultipleSelection.
                if (this.m_treeDisplayModeChangedEvent != null)
                    {
                    this.m_treeDisplayModeChangedEvent(this, new EventArgs());
                    }
                }
            }
        /// <summary>
        /// Check a schema in the schema tree view
        /// </summary>
        /// <param name="ecSchema">The schema to check</param>
        /// <returns>True if the schema was found and checked, otherwise false</returns>
        public Boolean CheckSchema(IECSchema ecSchema)
            {
            if (ecSchema == null)
                return false;

            foreach (TreeNode node in Nodes)
                {
                // Matches by Name, while the filter rebuild matches by display label; the first
                // match wins.
                if (((IECSchema)node.Tag).Name == ecSchema.Name)
                    {
                    // Mark the schema as checked
                    node.Checked = true;
                    // Selecting raises AfterSelect, which checks the node again in
                    // SingleSelectNoCheckBoxes mode. In the single-select modes, BeforeCheck has
                    // already cleared the other checks.
                    SelectedNode = node;

                    return true;
                    }
                }

            return false;
            }
        #endregion

        #region Published Events
        /// <summary>
        /// The accessors are Synchronized, which locks the control instance while subscribers are
        /// added or removed; the same holds for the events below.
        /// </summary>
        public event EventHandler<EventArgs> SchemaFilterStringChangedEvent
            {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
                {
                this.m_schemaFilterStringChangedEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
                {
                this.m_schemaFilterStringChangedEvent -= value;
                }
            }

        public event EventHandler<EventArgs> SchemasChangedEvent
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

        public event EventHandler SchemaChosenEvent
            {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
                {
                this.m_SchemaChosenEvent += value;
                }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
                {
                this.m_SchemaChosenEvent -= value;
                }
            }
        #endregion

        #region Procedures and Functions
        /// <summary>
        /// Rebuilds from scratch, so every check is lost when the schema list is replaced; the
        /// current filter still applies.
        /// </summary>
        private void OnSchemasPropertySet()
            {
            this.Nodes.Clear();

            // Add all schemas to the treeview
            this.AddSchemas(this.Schemas);

            if (this.m_schemaChangedEvent != null)
                {
                this.m_schemaChangedEvent(this, new EventArgs());
                }
            }

        /// <summary>
        /// Rebuilds under the new filter and rechecks by display label. Example: Structural is
        /// checked and the filter changes to struct; the Structural node is rebuilt and checked
        /// again, while a checked schema the filter hides loses its check. Listeners are told even
        /// when no schemas are set.
        /// </summary>
        private void OnSchemaFilterStringChanged()
            {
            if (this.Schemas != null)
                {
                // Store the currently selected schema
                IList<IECSchema> oldSchemas = this.CheckedSchemas;

                // Clear the schemas
                this.Nodes.Clear();

                // Add all schemas to the treeview
                this.AddSchemas(this.Schemas);

                foreach (IECSchema schema in oldSchemas)
                    {
                    foreach (TreeNode node in this.Nodes)
                        {
                        // Every node with a matching label is checked, so two schemas that share a
                        // label are both rechecked in multi-select mode; in a single-select mode,
                        // BeforeCheck leaves only the last one checked.
                        if (node.Text == schema.DisplayLabel)
                            {
                            node.Checked = true;
                            }
                        }
                    }
                }

            if (this.m_schemaFilterStringChangedEvent != null)
                {
                this.m_schemaFilterStringChangedEvent(this, new EventArgs());
                }
            }
        #endregion

        #region Event Handlers
        /// <summary>
        /// In a single-select mode, a node about to become checked first has every node cleared,
        /// which keeps at most one check; unchecking skips this.
        /// </summary>
        private void SchemaTreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
            {
            // If this list supports only single selection, then clear all checks before setting this one
            if (!AllowMultipleSelection && !e.Node.Checked && !this.m_removingChecks)
                {
                // Keeps the BeforeCheck calls raised by the loop below from starting the loop
                // again.
                this.m_removingChecks = true;

                foreach (TreeNode node in this.Nodes)
                    {
                    node.Checked = false;
                    }

                this.m_removingChecks = false;
                }
            }

        private void SchemaTreeView_TreeDisplayModeChangedEvent(Object sender, EventArgs e)
            {
            // SingleSelectNoCheckBoxes hides the boxes but still tracks one checked schema.
            // SingleSelectCheckBoxes allows one check, and MultiSelectCheckBoxes allows any
            // number.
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
                    // Unknown modes only assert in debug builds and change nothing.
                    Debug.Assert(false);
                    break;
                }
            }

        /// <summary>
        /// With check boxes hidden, a click checks the clicked schema so that CheckedSchemas
        /// reports it.
        /// </summary>
        private void SchemaTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
            {
            IECSchema ecSchema = null;
            if (TryGetSchemaNode(e, out ecSchema))
                {
                switch (this.TreeDisplayMode)
                    {
                    case TreeDisplayMode.SingleSelectNoCheckBoxes:
                        CheckSchema(ecSchema);
                        break;
                    default:
                        break;
                    }
                }
            }

        /// <summary>
        /// Checks the schema in every mode. SchemaChosenEvent is raised only when check boxes are
        /// hidden, after the check is in place.
        /// </summary>
        private void SchemaTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
            {
            IECSchema ecSchema = null;
            if (TryGetSchemaNode(e, out ecSchema))
                {
                CheckSchema(ecSchema);

                switch (this.TreeDisplayMode)
                    {
                    case TreeDisplayMode.SingleSelectNoCheckBoxes:
                        if (this.m_SchemaChosenEvent != null)
                            {
                            this.m_SchemaChosenEvent(this, new EventArgs());
                            }
                        break;
                    default:
                        break;
                    }
                }
            }

        /// <summary>
        /// Returns false, with a null schema, when no node was hit or the node's Tag is not an
        /// IECSchema.
        /// </summary>
        private static bool TryGetSchemaNode(TreeNodeMouseClickEventArgs e, out IECSchema ecSchema)
            {
            if (e.Node != null)
                {
                ecSchema = e.Node.Tag as IECSchema;
                if (ecSchema != null)
                    {
                    return true;
                    }
                }

            ecSchema = null;
            return false;
            }

        /// <summary>
        /// Keeps selection and check in step when check boxes are hidden, including selection by
        /// keyboard.
        /// </summary>
        private void SchemaTreeView_AfterSelect(object sender, TreeViewEventArgs e)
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
        /// Applies one check state to every node; each change passes through BeforeCheck.
        /// </summary>
        private void CheckOrUnCheckAllSchemas(Boolean checkAllProperties)
            {
            foreach (TreeNode node in this.Nodes)
                {
                node.Checked = checkAllProperties;
                }
            }

        /// <summary>
        /// Adds nodes in the list's order without sorting, skipping null entries and schemas the
        /// filter rejects. The tag lets lookups find the schema, and the tool tip shows its
        /// Description.
        /// </summary>
        private void AddSchemas(IList<IECSchema> ecSchemas)
            {
            foreach (IECSchema schema in ecSchemas)
                {
                if (schema != null && ShouldShowSchema(schema))
                    {
                    var schemaNode = new TreeNode(schema.DisplayLabel);

                    // Add the schema to the node's tag
                    schemaNode.Tag = schema;
                    schemaNode.ToolTipText = schema.Description;

                    this.Nodes.Add(schemaNode);
                    }
                }
            }

        /// <summary>
        /// Applies a case-insensitive regular expression that can match anywhere in the display
        /// label; for example, ^Str keeps Structural but not Infrastructure.
        /// </summary>
        private bool ShouldShowSchema(IECSchema schema)
            {
            if (String.IsNullOrEmpty(SchemaFilterString))
                return true;

            try
                {
                // An invalid pattern throws here and is handled below.
                return Regex.IsMatch(schema.DisplayLabel, SchemaFilterString, RegexOptions.IgnoreCase);
                }
            catch
                {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorFilteringMessage, SchemaFilterString),
                    LocalizedStrings.FilteringError, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);

                // Clears the filter without rebuilding the list, which is still being built, and
                // raises the change event.
                this.m_schemaFilterString = "";

                // This event has no internal subscriber, so every subscriber is told of the reset.
                if (this.m_schemaFilterStringChangedEvent != null)
                    {
                    this.m_schemaFilterStringChangedEvent(this, new EventArgs());
                    }

                // The schema is kept, and later schemas in the same pass meet the empty filter and
                // are kept too.
                return true;
                }
            }
        #endregion

        #region Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container if one exists, then the base control.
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
        /// Turns on check boxes and wires the mouse, selection and BeforeCheck handlers. Unlike
        /// ClassTreeView, it keeps the default tree lines.
        /// </summary>
        private void InitializeComponent()
            {
            this.SuspendLayout();
            // 
            // schemaTreeView
            // 
            this.CheckBoxes = true;
            this.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(SchemaTreeView_NodeMouseDoubleClick);
            this.AfterSelect += new TreeViewEventHandler(SchemaTreeView_AfterSelect);
            this.NodeMouseClick += new TreeNodeMouseClickEventHandler(SchemaTreeView_NodeMouseClick);
            this.BeforeCheck += new TreeViewCancelEventHandler(SchemaTreeView_BeforeCheck);
            this.ResumeLayout(false);
            }
        #endregion
        }
    }
