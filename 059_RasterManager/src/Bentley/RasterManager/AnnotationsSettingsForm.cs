/*
 * Keeps one lazily created settings window that hosts an AnnotationsSettingsPane filling its
 * client area, and docks it as a tabbed panel in MicroStation. Get builds the instance through the
 * private constructor, which localizes the title and creates the controls. ShowDialog then
 * attaches, docks and shows it, but only while the attached flag is still false. Disposing runs
 * ReleaseResources, which clears the shared instance so the next Get builds a new form, and calls
 * the native raster user-preferences save before the base adapter is disposed.
 */
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Bentley.MicroStation.WinForms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.Windowing;
using Bentley.MicroStation.Templates.Support;
using System.Runtime.InteropServices;
using Bentley.MicroStation;

namespace Bentley.RasterManager
    {
    /*---------------------------------------------------------------------------------**//**
    * @bsiclass
    +===============+===============+===============+===============+===============+======*/
    public class AnnotationsSettingsForm : Adapter
        {
        private System.ComponentModel.Container
                                m_components = null;

        /// <summary>
        /// Shared instance handed out by Get; ReleaseResources sets it back to null so a disposed
        /// form is never returned again.
        /// </summary>
        private static AnnotationsSettingsForm
                                s_AnnotationsSettingsForm = null;

        /// <summary>
        /// Holds the dock content returned by DockPanel in ShowDialog; it is only dropped in
        /// ReleaseResources.
        /// </summary>
        private WindowContent   m_windowContent = null;
        string                  m_formName;
        /// <summary>
        /// Starts false and is set to true only in ShowDialog, so each form instance is attached
        /// and docked at most once.
        /// </summary>
        bool                    m_isAttached = false;

        /*---------------------------------------------------------------------------------**//**
        * Create or return the existing AnnotationsSettingsForm (constructor is private).
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static AnnotationsSettingsForm Get()
            {
            // The form is created on first request, and every later call returns the same object
            // until it is disposed.
            if (null == s_AnnotationsSettingsForm)
                s_AnnotationsSettingsForm = new AnnotationsSettingsForm();

            return s_AnnotationsSettingsForm;
            }

        /*---------------------------------------------------------------------------------**//**
        * Attach and show the AnnotationsSettingsForm as a task panel in MicroStation, if it is not already attached
        * and visible.
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void ShowDialog()
            {
            // Once attached, later calls do nothing for this instance.
            if (!Attached)
                {
                // Attaches the form to the RasterManager add-in under the localized name set in
                // the constructor, before it is handed to the window manager.
                AttachAsTopLevelForm (RasterManager.Get(), true, m_formName);

                // Text was set to m_formName in InitializeComponent, so the localized name serves
                // as both title strings of the tabbed panel.
                WindowContent windowContent = WindowManager.GetForMicroStation().DockPanel (this, this.Text, this.Text, DockLocation.Tabbed);
                m_windowContent = windowContent;
                m_windowContent.CanDockHorizontally = false;

                Show();
                Attached = true;
                // Focus moves to the docked content only after the form is shown and flagged as
                // attached.
                windowContent?.Focus();
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        private AnnotationsSettingsForm()
            {
            // If GetLocalizedString or InitializeComponent throws, succeeded stays false and the
            // finally block disposes the partly built base adapter before the exception leaves the
            // constructor.
            bool succeeded = false;
            try
                {
                // Marks the adapter dockable ahead of the DockPanel call in ShowDialog.
                NETDockable = true;

                // this tells us whether we already attached this form to MicroStation. Once it's attached, we don't attach again (just make visible)
                Attached = false;

                // Must be set before InitializeComponent, which copies m_formName into Text and
                // Name.
                m_formName = RasterManager.GetLocalizedString("Annotations Settings");
                InitializeComponent();
                succeeded = true;
                }
            finally
                {
                if (!succeeded)
                    base.Dispose(true);
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void ReleaseResources()
            {
            if (m_components != null)
                m_components.Dispose();

            if (null != m_windowContent)
                m_windowContent = null;
            // Clears the static only when it refers to this form, so disposing some other instance
            // leaves the shared one in place.
            if (this == s_AnnotationsSettingsForm)
                s_AnnotationsSettingsForm = null;

            // The pane writes transparency straight into the native preferences structure, so this
            // save call (with argument 0) runs whenever the form releases its resources.
            unsafe { Module1.mdlRasterUserprefs_save (0); }
            }

        /*---------------------------------------------------------------------------------**//**
        * Attached property (whether the form is currently attached to MicroStation)
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        bool Attached
            {
            // The U1 attributes describe the bool as a single byte for interop; within managed
            // code the property just reads and writes m_isAttached.
            [return:MarshalAs(UnmanagedType.U1)]
            get { return m_isAttached; }
            [param:MarshalAs(UnmanagedType.U1)]
            set { m_isAttached = value; }
            }

        /*---------------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void InitializeComponent()
            {
            m_components = new System.ComponentModel.Container();

            Size = new System.Drawing.Size(275, 150);
            Text = m_formName;
            Name = m_formName;

            AnnotationsSettingsPane settingsPane = new AnnotationsSettingsPane ();
            settingsPane.Dock = DockStyle.Fill;
            SuspendLayout();
            Controls.Add (settingsPane);
            ResumeLayout(false);
            }

        /*---------------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            // On the explicit path (true), ReleaseResources runs first. On the finalizer path
            // (false), only the base is disposed, and neither the static instance nor the
            // preferences are touched.
            if (disposing)
                {
                try
                    {
                    ReleaseResources();
                    }
                finally
                    {
                    // Placed in finally so the base adapter is disposed even if ReleaseResources,
                    // including the native save, throws.
                    base.Dispose (true);
                    }
                }
            else
                {
                base.Dispose (false);
                }
            }
        }
    }
