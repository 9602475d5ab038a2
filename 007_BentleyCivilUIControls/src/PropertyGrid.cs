using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;


namespace Bentley.Civil.UI.Controls
{
    [ToolboxItem(false)]
    public class PropertyGrid : ECInstanceDisplayControlBase
    {
        #region Private Class
        /// <summary>
        /// Property pane that raises NaturalSizeChange whenever its natural height differs after a
        /// reload of the instance lists.
        /// </summary>
        private class ResizingPropertyPane : ECPropertyPane
        {
            internal ResizingPropertyPane(ECFilterList filters, ECMenuProviderList menuProviders)
                :
                base(null, filters, menuProviders, null, false, true, true, "myStateFileName")
            {
            }

            public event EventHandler NaturalSizeChange;
            private int m_naturalHeight;

            /// <summary>
            /// The base reload runs first so NaturalHeight already reflects the new lists when it
            /// is compared. The event fires with the pane's parent as sender, not the pane itself.
            /// </summary>
            protected override void ReloadInstanceLists()
            {
                base.ReloadInstanceLists();
                if (m_naturalHeight != this.NaturalHeight)
                {
                    if (NaturalSizeChange != null)
                        NaturalSizeChange(this.Parent, new EventArgs());
                    // The stored height is updated only after handlers ran, so a handler reading
                    // the old value sees the previous height; an equal height raises nothing.
                    m_naturalHeight = this.NaturalHeight;
                }
            }
        }
        #endregion
        #region Fields

        /// <summary>
        /// Member holding the propertyPane
        /// </summary>
        private PropertyGrid.ResizingPropertyPane m_propertyPane = null;

        /// <summary>
        /// Holds the actual instances
        /// </summary>
        private IECInstance m_ecInstance = null;

        /// <summary>
        /// Panel control holding the grid
        /// </summary>                
        private Panel m_gridPanel;

        /// <summary>
        /// required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion        
        #region EventHandlers
        /// <summary>
        /// Subscribers are kept here rather than on the pane so the grid can update its tracked
        /// instance before forwarding the pane's selection change.
        /// </summary>
        public override event PropertySelectedChangedHandler PropertySelectedChanged
        {
            add { m_propertySelectedChanged += value; }
            remove { m_propertySelectedChanged -= value; }
        }
        private PropertySelectedChangedHandler m_propertySelectedChanged;

        /// <summary>
        /// Handlers attach straight to the pane. In design mode the pane is never created, so
        /// adding or removing a handler then throws a null reference.
        /// </summary>
        public override event System.EventHandler NaturalSizeChange
        {
            add { m_propertyPane.NaturalSizeChange += value; }
            remove { m_propertyPane.NaturalSizeChange -= value; }
        }
        #endregion
        #region Member Fields
        // list of filters for property pane
        private ECFilterList m_filters = new ECFilterList();

        // list of menu providers for property pane
        private ECMenuProviderList m_menuProviders = new ECMenuProviderList();
        #endregion
        #region Constructors
        /// <summary>
        /// PropertyGridControl constructor.
        /// </summary>
        public PropertyGrid()
        {
            InitializeComponent();
            InitializePropertyPane();
        }

        /// <summary>
        /// PropertyGridControl constructor.
        /// </summary>
        public PropertyGrid(IECPresentationFilter filter)
        {
            m_filters.Add(filter);
            InitializeComponent();
            InitializePropertyPane();
        }

        /// <summary>
        /// PropertyGridControl constructor.
        /// </summary>
        public PropertyGrid(IECPresentationFilter filter, IECContextMenuProvider menuProvider)
        {
            if(menuProvider != null)
                m_menuProviders.Add(menuProvider);
            m_filters.Add(filter);
            InitializeComponent();
            InitializePropertyPane();
        }

        /// <summary>
        /// PropertyGridControl constructor.
        /// </summary>
        public PropertyGrid(ECFilterList filters, IECContextMenuProvider menuProvider)
        {
            // The supplied list replaces the default one, so later AddPresentationFilter calls
            // change the caller's list object.
            if(menuProvider != null)
                m_menuProviders.Add(menuProvider);
            m_filters = filters;
            InitializeComponent();
            InitializePropertyPane();
        }
        #endregion
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != components)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion       
        #region Public Methods

        /// <summary>
        /// Methos used to add presentation filter 
        /// </summary>
        public void AddPresentationFilter(IECPresentationFilter filter)
        {
            // The pane holds this same list, so filters added after construction reach it.
            m_filters.Add(filter);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_gridPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_gridPanel
            // 
            this.m_gridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridPanel.Location = new System.Drawing.Point(0, 0);
            this.m_gridPanel.Name = "m_gridPanel";
            this.m_gridPanel.Size = new System.Drawing.Size(250, 150);
            this.m_gridPanel.TabIndex = 2;
            // 
            // Control
            // 
            this.Controls.Add(this.m_gridPanel);
            this.Name = "PropertyGridControl";
            this.Size = new System.Drawing.Size(250, 150);

            this.ResumeLayout(false);

        }

        #endregion

        #region Overrides
        /// <summary>
        /// Method used to set the instances set to be displayed.
        /// </summary>
        protected override void SetInstanceListSet(ECInstanceListSet listSet)
        {
            // Detach from the previous instance before the pane loads a new set, so a replaced
            // instance no longer updates m_ecInstance.
            if (null != m_ecInstance)
            {
                m_ecInstance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(m_ecInstance_ECPropertyValueChanged);

            }

            m_propertyPane.SetInstanceListSet(listSet);
            m_propertyPane.ReloadProperties();

            // Only the first instance of the first list is tracked; an empty or null set clears
            // the tracked instance.
            if ((listSet != null) && (listSet.Count != 0))
            {
                ECInstanceList instanceList = listSet[0];
                if (instanceList.Count != 0)
                {
                    m_ecInstance = instanceList[0];
                    m_ecInstance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(m_ecInstance_ECPropertyValueChanged);
                }
                else
                {
                    m_ecInstance = null;
                }
            }
            else
            {
                m_ecInstance = null;
            }
        }

        public override void RefreshProperties()
        {
            // Refresh the property grid. The changes done outside the property grid
            // to the instance are automatically picked up by the EC.
            if (null != m_propertyPane)
            {
                m_propertyPane.RefreshProperties();
            }
        }

        public override void ReleaseInstances()
        {
            // The handler is detached but m_ecInstance keeps its reference, so a later
            // SetInstanceListSet detaches it again.
            if (null != m_ecInstance)
            {
                m_ecInstance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(m_ecInstance_ECPropertyValueChanged);
            }
        }

        public override Size NaturalSize
        {
            // Width follows the control, height comes from the pane, so the pane must exist; in
            // design mode this throws.
            get { return new Size(Width, m_propertyPane.NaturalHeight); }
        }


        #endregion

        #region Internal Methods
        /// <summary>
        /// Initializes the PropertyPane Control.
        /// </summary>
        private void InitializePropertyPane()
        {
            if (this.DesignMode == false)
            {
                // Pass the filter list even when empty, so filters added later are seen.

                ECFilterList propertyFilters = m_filters;

                m_propertyPane = new ResizingPropertyPane(propertyFilters, m_menuProviders);
                // The pane is parented to the panel that InitializeComponent creates, so that call
                // must come first in every constructor.
                m_propertyPane.Parent = m_gridPanel;
                m_propertyPane.Location = new System.Drawing.Point(0, 0);
                m_propertyPane.Anchor = System.Windows.Forms.AnchorStyles.Top;
                m_propertyPane.Dock = System.Windows.Forms.DockStyle.Left;

                m_propertyPane.PropertySelectedChanged += new PropertySelectedChangedHandler(this.m_propertyPane_PropertySelectedChanged);


                m_propertyPane.MergeState = true;
                // Size is copied from the panel here and again on every resize, because Dock Left
                // alone only fills height.
                m_propertyPane.Width = m_gridPanel.Width;
                m_propertyPane.Height = m_gridPanel.Height;

                m_propertyPane.Show();
            }
        }

        /// <summary>
        /// Fired when ever user changes a instance in grid
        /// </summary>
        private void m_propertyPane_PropertySelectedChanged(object sender, PropertySelectedChangedEventArgs args)
        {
            // A selection change retargets the tracked instance to the selected property's
            // instance before outside handlers run.
            if (null != m_ecInstance)
                m_ecInstance.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(m_ecInstance_ECPropertyValueChanged);
            m_ecInstance = args.PropertyValue.Instance;
            if (null != m_ecInstance)
                m_ecInstance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(m_ecInstance_ECPropertyValueChanged);

            if (m_propertySelectedChanged != null)
            {
                m_propertySelectedChanged(sender, args);
            }
        }


        private void m_ecInstance_ECPropertyValueChanged(object sender, ECPropertyValueChangedEventArgs args)
        {
            m_ecInstance = args.PropertyValue.Instance;
        }

        /// <summary>
        /// This over ride will be called anytime the control has to repaint
        /// itself either due to user's resize or any other reason.
        /// Also we use this to cheat the parent container to show the "natural" width.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The parent container might decide to resize us to a different width. 
            // We will restore that size to our natural size. 
            Width = ClientSize.Width;
            // The base call lets the docked panel take the new size before the pane is sized from
            // it.
            base.OnResize(e);
            if (m_propertyPane != null)
            {
                m_propertyPane.Width = m_gridPanel.Width;
                m_propertyPane.Height = m_gridPanel.Height;
                // The pane is given the panel's size on each resize; while the pane is missing, as
                // in design mode, resizing does nothing more.
                m_propertyPane.ResumeLayout();
            }
        }
        #endregion

        #region Public Methods

        public override void ReloadProperties()
        {
            m_propertyPane.ReloadProperties();
        }

        #endregion
    }
}
