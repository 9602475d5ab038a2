/*
 * Connects the editor window to the host as an add-in. A key-in calls Open, which reaches the
 * single GestureAssignmentApp instance through Application and asks it to show the editor.
 * ShowDialog loads the gesture XML through GetProvider, creates the editor with the user
 * preference path, makes the host main window its owner and shows it modally. m_appWindow tracks
 * the open window so another request reuses it; closing the window, leaving the design file or
 * unloading the add-in clears it.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Bentley.MicroStation;
using System.Windows.Interop;
using System.Xml;
using System.Windows.Controls;
using System.Reflection;
using System.IO;
using System.Resources;
using GestureAssignments;

namespace GestureAssignments
    {
    public class GestureAssignmentsKeyins
        {
        /// <summary>
        /// Does nothing if the add-in instance has not been constructed yet.
        /// </summary>
        public static void Open (string unparsed)
            {
            GestureAssignmentApp app = GestureAssignmentApp.Application;
            if (null != app)
                app.ShowDialog (unparsed);
            }
        }
    }

/// <summary>
/// AddIn that is loaded when MicroStation starts.
/// </summary>
[Bentley.MicroStation.AddInAttribute (MdlTaskID = "GestureEditor", KeyinTree = "GestureAssignmentEditorkeyins.xml", Password ="YOUR_ADDIN_PASSWORD")]
public sealed partial class GestureAssignmentApp : Bentley.MicroStation.AddIn
    {
    /// <summary>
    /// Set by the constructor and returned by Application.
    /// </summary>
    private static GestureAssignmentApp m_app = null;
    private Window m_appWindow = null;

    private void Cleanup ()
        {
        Window appWindow = m_appWindow;
        if (null != appWindow)
            {
            appWindow.Close();
            // it might say it doesn't handle IDisposable, but it actually does. 
            var disposable = m_appWindow as IDisposable;
            if (null != disposable)
                disposable.Dispose();
            m_appWindow = null;
            }
        }

    private void OnExit (AddIn sender, EventArgs eventArgs)
        {
        Cleanup ();
        }

    /// <summary>
    /// Construct managed add in.
    /// </summary>
    private GestureAssignmentApp (System.IntPtr mdlDesc) : base (mdlDesc)
        {
        m_app = this;
        // Leaving the design file closes and releases the editor through Cleanup.
        m_app.ExitDesignFileStateEvent += new EventHandler (OnExit);
        }

    /// <summary>
    /// Clean up resource when the AddIn is being unloaded.
    /// </summary>
    protected sealed override void OnUnloading (UnloadingEventArgs eventArgs)
        {
        Cleanup ();
        }
    
    /// <summary>
    /// Called when the window is closed.
    /// </summary>
    protected void OnClosed (Object sender, EventArgs args)
        {
        var disposable = m_appWindow.Content as IDisposable;
        if (null != disposable)
            disposable.Dispose ();

        m_appWindow = null;
        }

    /// <summary>
    /// Gets the instance of the MicroStation AddIn.
    /// </summary>
    public static GestureAssignmentApp Application
        {
        get
            {
            return m_app;
            }
        }

    /// <summary>
    /// Run this MicroStation AddIn.
    /// </summary>
    protected sealed override int Run(String[] commandLine)
        {
        return 0;
        }

    public void OnButtonCliked (object sender, RoutedEventArgs ev)
        {
        m_appWindow.Close ();
        }

    public XmlDataProvider GetProvider()
        {
        // Edits must be saved somewhere, so there is no provider without a preference file.
        string userPrefFile = GetUserPrefFileName ();
        // We need a place to put our updates, so don't go on if we don't have one.
        if (null == userPrefFile)
            return null;

        string systemSetting = GetFileName();
        XmlDataProvider provider = new XmlDataProvider ();
        // A system settings file takes priority over the embedded default.
        if (null != systemSetting)
            {
            provider.Source = new System.Uri (systemSetting);
            return provider;
            }

        Assembly assem = this.GetType().Assembly;
        Stream resStream = assem.GetManifestResourceStream("gestureassignments.xml");
        if (null == resStream)
            return null;
        var doc = new XmlDocument();
        try
          {
          doc.Load (resStream);
          }
        catch (Exception)
          {
          // A missing or unparseable embedded resource gives a null provider, and ShowDialog then
          // shows nothing.
          return null;
          }
        provider.Document = doc;
        return provider;
        }

    public void ShowDialog (string keyIn)
        {
        // An existing window is restored and focused instead of being built a second time.
        if (null != m_appWindow)
            {
            m_appWindow.WindowState = WindowState.Normal;
            m_appWindow.Show ();
            m_appWindow.Focus ();
            return;
            }

        XmlDataProvider configFile = GetProvider ();
        if (null == configFile)
            return;

        // Makes TouchGestures the root node for the provider's relative XPath queries.
        configFile.XPath = "/InputAssignments/TouchGestures";
        GestureAssignmentEditorWindow editor = new GestureAssignmentEditorWindow (configFile, GetUserPrefFileName());
        m_appWindow = editor;
        var helper = new WindowInteropHelper (editor);
        // Setting the host main window as owner lets CenterOwner centre the editor over it.
        IntPtr handle = new IntPtr((long)mdlNativeWindow_getMainHandle (0));
        helper.Owner = handle;
        m_appWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        // OnClosed clears m_appWindow, so the next request builds a fresh window.
        m_appWindow.Closed += this.OnClosed;
        m_appWindow.ShowDialog ();
        }
    }
