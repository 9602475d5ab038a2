namespace PrinterConfigurationEditor
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Resources;
    using System.Text;

    using Bentley.MicroStation;
    using Bentley.MicroStation.WinForms;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.MicroStation.Print;

    using Bentley.Internal.MicroStation.Interop;

    /// <summary>
    /// Registers the add-in with the host. The task ID here matches the name used by the silent
    /// unload key-in that Exit queues.
    /// </summary>
    [Bentley.MicroStation.AddIn(MdlTaskID="PRINTERCONFIGUR", 
        Password="<ADDIN_PASSWORD>",
        KeyinTree="PrinterConfigurationEditor.PrinterCfgEditor.commands.xml")]
    sealed class MyApp : AddIn
    {
        // store the resource manager that will contain the localizable strings.
        static ResourceManager s_stringResourceManager;
        /// <summary>
        /// Set in the constructor. The static App, Doc, Form and IsMainFormOpen accessors
        /// dereference it, so they only work after the host has constructed the add-in.
        /// </summary>
        static MyApp s_app;
        MyDocument m_doc;
        MainForm m_mainForm;
        /// <summary>
        /// True only while ShowDialog is blocking in OpenForm. CloseForm and Exit check it so they
        /// do not tear down a modal form from inside its own loop.
        /// </summary>
        bool m_isMainFormModal;
        bool m_isMainFormOpen;
        /// <summary>
        /// Re-entry guard. CloseForm can lead back into Exit while Exit is already running.
        /// </summary>
        bool m_isExiting;
        ///<summary>Allows static access to application object</summary>
        internal static MyApp App 
        {
            get {return s_app;}
        }
        ///<summary>Allows static access to the document</summary>
        internal static MyDocument Doc 
        {
            get {return s_app.m_doc;}
        }

        ///<summary>Provide static access to the main form object</summary>
        internal static MainForm Form 
        {
            get {return s_app.m_mainForm;}
        }

        ///<summary>Provide static access to the main form state</summary>
        static internal bool IsMainFormOpen
        {
            get {return s_app.m_isMainFormOpen;}
        }

        /// <summary>
        /// The document is created before the form, because the form reads from it in
        /// SetFromDocument.
        /// </summary>
        internal MyApp (IntPtr mdlDesc) : base (mdlDesc)
        {
            m_doc = new MyDocument();
            m_mainForm = null;
            m_isMainFormOpen = false;
            s_app = this;
        }


        /// <summary>
        /// Since MicroStation must be able to unload the PCF app when File->New is chosen,
        /// this must be covered here
        /// </summary>
        /// <param name="eventArgs"></param>
        protected override void OnUnloading(UnloadingEventArgs eventArgs)
        {
            // let MicroStation know it can kill this application without worry.
            eventArgs.ResponseCode = UnloadingEventArgs.Response.Allow;
            // The response code is set before the base call so the base handler sees that
            // unloading is allowed.
            base.OnUnloading(eventArgs);
        }

        protected override int Run(String[] commandLine)
        {
            return 0;
        }

        static internal string GetLocalizedString(string key)
        {
            return GetLocalizedString(key, true);
        }

        static internal string GetLocalizedString(string key, bool useDefaultIfNotFound)
        {
            // The resource manager is created lazily on first lookup and reused afterwards.
            if (s_stringResourceManager == null)
            {
                // this is thought to guarantee that the resource manager loads the MDL's
                // String resources instead of MicroStation's, and this is recommended
                // when using the MDL API
                System.Reflection.Assembly stringAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                s_stringResourceManager = new ResourceManager("PrinterConfigurationEditor.LocalizableStrings", stringAssembly);
            }
            
            string resourceString = s_stringResourceManager.GetString(key);

            if (resourceString != null)
            {
                return resourceString;
            }
            else if (useDefaultIfNotFound)
            {
                // A missing key still gives visible text. For example, a missing "FromDesign"
                // shows as "XX-FromDesign-XX" instead of a blank label.
                return string.Format("XX-{0}-XX", key);
            }
            else
            {
                return null;
            }
        }

        internal void OpenForm(bool isModal)
        {
            // Only one main form exists at a time. A second call raises the existing window
            // instead of creating another.
            if(null == m_mainForm)
            {
                m_mainForm = new MainForm();
                if (null == m_mainForm)
                    return;

                m_mainForm.AttachAsTopLevelForm(this, false, "PrinterConfigurationEditor");
                m_mainForm.SetFromDocument();

                // set flag that indicates that the main form is open.  The main window
                // may call CloseForm when it is not open
                m_isMainFormOpen = true;

                if (isModal)
                {
                    m_isMainFormModal = true;
                    // This blocks until the dialog closes. The modal flag is cleared afterwards so
                    // that Exit below really closes the form and queues the unload.
                    m_mainForm.ShowDialog();
                    m_isMainFormModal = false;
                    Exit();
                }
                else
                {
                    m_mainForm.Show();
                }
            }
            else
                m_mainForm.BringToFront();
        }

        internal void CloseForm()
        {
            // if this is a modal dialog
            if (m_isMainFormModal)
            {
                m_mainForm.Close();
                return;
            }

            // if the main form isn't open (may have been closed with escape, for example)
            if (!m_isMainFormOpen)
                return;

            // The flag is cleared before detaching and closing. Any CloseForm call triggered by
            // that closing then returns early at the check above.
            m_isMainFormOpen = false;

            if (null != m_mainForm)
            {
                m_mainForm.DetachFromMicroStation();
                m_mainForm.Close();
                // The reference is dropped so the next OpenForm builds a new form.
                m_mainForm = null;
            }
        }

        internal void Exit()
        {
            // not much to do when modal, because we can't close the form in that case
            if (m_isMainFormModal)
            {
                return;
            }
            // sometimes we need to exit in response to this event being sent, so just ignore it here.
            if (m_isExiting)
                return;

            // The flag brackets CloseForm only. The unload key-in below is still queued once per
            // outer call.
            m_isExiting = true;
            CloseForm();
            m_isExiting = false;

            // It isn't possible to unload the MDL app except from a keyin, so queue one.
            Bentley.Internal.MicroStation.Session.Instance.EnqueueKeyin("mdl silentunload printerconfigur");
        }
    }   // end of class MyApp
}   // namespace PrinterConfigurationEditor
