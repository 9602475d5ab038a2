/*
 * Tracks dockable host windows that wrap user controls, keyed by string id, and opens, activates,
 * renames, retitles and closes them on request. ShowControl picks a control and an id from its
 * text argument and passes them to ShowDockingWindow or ShowDocViewDockingWindow. Each of these
 * builds an adapter, records it through MarkWindowAsValid and shows it. A record outlives its
 * window: HandleHostWindowDestroyed flags it destroyed and clears its references, and a later show
 * reuses the same record. Doc-view windows are keyed by their main object's Guid in upper case,
 * and their handlers report to the debug window and to the project control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Core;
using Bentley.Windowing;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH
{
    /// <summary>
    /// Public members that take an id string upper-case it before lookup, while the protected
    /// helpers use the id as given. Ids stored in upper case, such as the numeric constants and the
    /// doc-view Guid keys, match either way. The "uc" entry is stored in lower case, so only the
    /// protected helpers reach it.
    /// </summary>
    public class DockingWindowManager : IUStaWindowManager
    {
        /// <summary>
        /// The fixed ids are digit strings, so ToUpper leaves them unchanged and they match in both
        /// kinds of lookup.
        /// </summary>
        public const string DEBUG_WINDOW_ID = "1";
        public const string PROJECT_WINDOW_ID = "2";
        public const string PROPERTY_GRID_WINDOW_ID = "3";

        //fields
        private Dictionary<string, WinFormInfo> _winFormMap = new Dictionary<string, WinFormInfo>();
        /// <summary>
        /// Created once with the manager and reused as the debug window's content each time that
        /// window is reopened; DebugMessage writes to this instance whether or not its window is
        /// open.
        /// </summary>
        private UserControl _testingControl = new TestingUserControl();

        // constructors
        public DockingWindowManager()
        {

        }

        //methods

        public void ShowControl(string unparsed)
        {
            // Example: "Project" shows the project panel under id "2". "docview" and "uc" show the
            // control that the project control has queued in ControlToOpen, then clear the queue.
            // Any other text shows the debug window under id "1" and passes the text on as the
            // adapter's unparsed argument.
            switch(unparsed)
            {
                // A new project control replaces any earlier one whenever the panel has no live
                // window. The panel is then
                // locked against user closing, and only CloseProjectWindows lifts that lock.
                case "Project":
                    if (IsWindowDestroyed(PROJECT_WINDOW_ID))
                        TGApplication.GetInstanceAs<TGApplication>().ProjectControl = new CPProjectControl();
                    ShowDockingWindow(PROJECT_WINDOW_ID, unparsed, TGApplication.GetInstanceAs<TGApplication>().ProjectControl, DockLocation.Top);
                    WinFormInfo wf;
                    // The record found here is the one MarkWindowAsValid just created or
                    // refreshed, or the live one left in place, so the lock applies to the current
                    // host window.
                    if (_winFormMap.TryGetValue(PROJECT_WINDOW_ID, out wf))
                    {
                        wf.HostWindow.AllowUserClose = false;
                    }
                    break;
                case "docview": // we are trying to open a DocView
                    // A non-null queued control that is not a CPDocView makes this cast throw. A
                    // new host window is built on every call, replacing any record under the same
                    // Guid key.
                    CPDocView dv = (CPDocView)TGApplication.GetInstanceAs<TGApplication>().ProjectControl.ControlToOpen;
                    ShowDocViewDockingWindow(dv, unparsed, DockLocation.Right);
                    TGApplication.GetInstanceAs<TGApplication>().ProjectControl.ControlToOpen = null;
                    break;
                case "uc":
                    ShowDockingWindow("uc", unparsed,  TGApplication.GetInstanceAs<TGApplication>().ProjectControl.ControlToOpen, DockLocation.Right);
                    TGApplication.GetInstanceAs<TGApplication>().ProjectControl.ControlToOpen = null;
                    break;
                default:
                    ShowDockingWindow(DEBUG_WINDOW_ID, unparsed, _testingControl, DockLocation.Right);
                    break;
            }
                     
        }

        /// <summary>
        /// Collects only live records whose control is a doc view, in dictionary enumeration order;
        /// destroyed records stay in the map but are skipped.
        /// </summary>
        public List<UserControl> GetAllDocViews()
        {
            List<UserControl> retval = new List<UserControl>();
            foreach (KeyValuePair<string, WinFormInfo> kvp in _winFormMap)
            {
                if (!kvp.Value.IsDestroyed && (kvp.Value.Control is CPDocView))
                {
                    retval.Add(kvp.Value.Control as CPDocView);
                }
            }
            return retval;
        }

        public void ActivateDocViewWindow(UserControl docView)
        {
            // The map key for a doc view is its main object's Guid string, which ActivateWindow
            // upper-cases to match the key ShowDocViewDockingWindow stored; a control that is not
            // a CPDocView makes the as-cast yield null and the member access throw.
            ActivateWindow((docView as CPDocView).MainObject.Guid.ToString());
        }

        public void ActivateWindow(string id)
        {
            WinFormInfo wfi;
            // Unknown ids are ignored silently, as are ids whose window has been destroyed.
            if (!_winFormMap.TryGetValue(id.ToUpper(), out wfi))
                return;

            if (wfi != null && !wfi.IsDestroyed)
                wfi.HostWindow.BringToTopOfDockGroup();
        }

        /// <summary>
        /// Moves a live record to a new key and renames its host window to match; missing or
        /// destroyed records stay under the old key.
        /// </summary>
        public void ChangeWindowId(string oldId, string newId)
        {
            WinFormInfo wfi;
            if (!_winFormMap.TryGetValue(oldId.ToUpper(), out wfi))
                return;

            if (wfi != null && !wfi.IsDestroyed)
            {
                wfi.HostWindow.Name = newId.ToUpper();
                // Removing before adding lets a rename to the same upper-cased id succeed, since
                // the key is free again when Add runs.
                _winFormMap.Remove(oldId.ToUpper());
                _winFormMap.Add(newId.ToUpper(), wfi);
            }
        }

        public bool WindowExists(string id)
        {
            WinFormInfo wfi;
            if (!_winFormMap.TryGetValue(id.ToUpper(), out wfi))
                return false;

            return (wfi != null && !wfi.IsDestroyed) ? true : false;
        }

        public void ChangeWindowCaption(string id, string newCaption)
        {
            WinFormInfo wfi;
            if (!_winFormMap.TryGetValue(id.ToUpper(), out wfi))
                return;

            if (wfi != null && !wfi.IsDestroyed)
                wfi.HostWindow.UpdateTitle(newCaption);
        }

        /// <summary>
        /// Only doc-view windows are closed here; an id naming the project, property or debug
        /// window is ignored.
        /// </summary>
        public void CloseWindow(string id)
        {
            WinFormInfo wfi;
            if (!_winFormMap.TryGetValue(id.ToUpper(), out wfi))
                return;

            if (wfi != null && !wfi.IsDestroyed && wfi.Control is CPDocView)
                wfi.HostWindow.CloseWindow();
        }

        /// <summary>
        /// The project panel must be unlocked first because ShowControl sets AllowUserClose to
        /// false on it. If the map holds no project record at all, the method returns before
        /// reaching the property grid.
        /// </summary>
        public void CloseProjectWindows()
        {
            WinFormInfo wfi;
            if (!_winFormMap.TryGetValue(PROJECT_WINDOW_ID.ToUpper(), out wfi))
                return;

            if (wfi != null && !wfi.IsDestroyed)
            {
                //need to edit the "AllowUserClose" property value of the window being closed
                //so that it CAN be closed
                wfi.HostWindow.AllowUserClose = true;
                wfi.HostWindow.CloseWindow();
            }

            if (!_winFormMap.TryGetValue(PROPERTY_GRID_WINDOW_ID.ToUpper(), out wfi))
                return;

            if (wfi != null && !wfi.IsDestroyed)
                wfi.HostWindow.CloseWindow();
        }

        /// <summary>
        /// Closing a window may raise HandleHostWindowDestroyed, which changes only fields of the
        /// stored record and never the dictionary's keys, so this enumeration is not disturbed.
        /// </summary>
        public void CloseAllDocViewWindows()
        {
            foreach (KeyValuePair<string, WinFormInfo> kvp in _winFormMap)
            {
                if (!kvp.Value.IsDestroyed && (kvp.Value.Control is CPDocView))
                    kvp.Value.HostWindow.CloseWindow();
            }
        }

        /// <summary>
        /// Returns the first live doc view whose control tree holds keyboard focus, in dictionary
        /// order, or null if none does.
        /// </summary>
        public CPDocView GetFocusedDocView()
        {
            foreach(KeyValuePair<string, WinFormInfo> kvp in _winFormMap)
            {
                if(!kvp.Value.IsDestroyed && (kvp.Value.Control is CPDocView))
                {
                    var dv = (CPDocView)kvp.Value.Control;
                    if (dv.ContainsFocus)
                        return dv;
                }
            }
            return null;
        }

        public void DebugMessage(string msg)
        {
            // The field is always created as a TestingUserControl, so this cast does not yield
            // null.
            TestingUserControl tc = _testingControl as TestingUserControl;
            tc.AddMessage(msg);
        }

        /// <summary>
        /// A missing id counts as destroyed, so "never shown" and "closed" are treated alike and
        /// the window gets created afresh.
        /// </summary>
        protected bool IsWindowDestroyed(string id)
        {
            WinFormInfo wfi;
            if (!_winFormMap.TryGetValue(id, out wfi))
                return true;

            return wfi.IsDestroyed;
        }

        protected bool IsWindowVisible(string id)
        {
            if (IsWindowDestroyed(id))
                return false;

            // The check above guarantees the key exists, so this indexer cannot throw.
            var wfi = _winFormMap[id];
            return wfi.HostWindow.Visible;
        }

        /// <summary>
        /// Reuses an existing record in place or adds a new one; either way the record becomes live
        /// and the host window fills its dock area.
        /// </summary>
        protected void MarkWindowAsValid(string id, MicroStationAdapter hostWindow, UserControl control)
        {
            WinFormInfo wfi;
            if (_winFormMap.TryGetValue(id, out wfi))
            {
                wfi.IsDestroyed = false;
                wfi.HostWindow = hostWindow;
                wfi.Control = control;
            }
            else
            {
                WinFormInfo newWfi = new WinFormInfo();
                newWfi.IsDestroyed = false;
                newWfi.HostWindow = hostWindow;
                newWfi.Control = control;
                _winFormMap.Add(id, newWfi);
            }
            hostWindow.Dock = DockStyle.Fill;
            // Callers pass a freshly built adapter each time, so each adapter gets this handler
            // once and can flag its record when its handle goes away.
            hostWindow.HandleDestroyed += new EventHandler(HandleHostWindowDestroyed);
        }


        protected void BringToTopOfDockGroup(string id)
        {
            if (IsWindowDestroyed(id))
                return;

            var wfi = _winFormMap[id];
            wfi.HostWindow.BringToTopOfDockGroup();
        }

        /// <summary>
        /// Returns null both for unknown ids and for ids whose window has been destroyed.
        /// </summary>
        protected UserControl GetWindowControl(string id)
        {
            WinFormInfo wfi;
            if (_winFormMap.TryGetValue(id, out wfi))
            {
                if (!wfi.IsDestroyed)
                    return wfi.Control;
            }
            return null;
        }

        /// <summary>
        /// A host window is built only when the id has no live window, and only for the four ids
        /// listed below. For any other id nothing is created, and BringToTopOfDockGroup returns
        /// early because the id still counts as destroyed. Example: showing "Project" while the
        /// panel is open skips creation and just raises the existing panel.
        /// </summary>
        protected void ShowDockingWindow(string id, string unparsed, UserControl ctrl, DockLocation location)
        {
            if (IsWindowDestroyed(id))
            {
                switch (id)
                {
                    case DEBUG_WINDOW_ID:
                        {
                            var adapt = new MicroStationAdapter(ctrl, "testingInternalName", CPTG3DStrings.Testing, location, unparsed, string.Empty);
                            MarkWindowAsValid(id, adapt, ctrl);
                            adapt.ShowDockingDialog();
                        }
                        break;

                    case PROJECT_WINDOW_ID:
                        {
                            var adapt = new MicroStationAdapter(ctrl, "projectOpen", CPTG3DStrings.Project, location, unparsed, string.Empty);
                            MarkWindowAsValid(id, adapt, ctrl);
                            adapt.ShowDockingDialog();
                        }
                        break;

                    case PROPERTY_GRID_WINDOW_ID:
                        {
                            var adapt = new MicroStationAdapter(ctrl, "Properties", CPTG3DStrings.Properties, location, unparsed, string.Empty);
                            MarkWindowAsValid(id, adapt, ctrl);
                            adapt.ShowDockingDialog();
                        }
                        break;

                    case "uc":
                        {
                            // Creation happens only when no live "uc" window exists. While one is
                            // open, its existing control stays and the newly passed control is not
                            // shown.
                            var adapt = new MicroStationAdapter(ctrl, "uc", "UserControl", location, unparsed, string.Empty);
                            MarkWindowAsValid(id, adapt, ctrl);
                            adapt.ShowDockingDialog();
                        }
                        break;
                }
            }
            
            // make sure it is the selected window in the dock bar
            BringToTopOfDockGroup(id);
          
        }

        /// <summary>
        /// Unlike ShowDockingWindow, this builds a new host window without checking for a live one.
        /// The upper-cased Guid key lets public lookups, which upper-case their id, find it.
        /// </summary>
        private void ShowDocViewDockingWindow(CPDocView docViewCtrl, string unparsed, DockLocation location)
        {
            string internalName = docViewCtrl.MainObject.Guid.ToString().ToUpper();
            var adapt = new MicroStationAdapter(docViewCtrl, internalName, docViewCtrl.Caption, location, 600, 400, unparsed, string.Empty);
            MarkWindowAsValid(internalName, adapt, docViewCtrl);
            adapt.Activated += new EventHandler(docViewWindow_Activated);
            adapt.Deactivate += new EventHandler(docViewWindow_Deactivate);
            adapt.FormClosing += new FormClosingEventHandler(docViewWindow_FormClosing);
            adapt.CanCloseWindow += new CanCloseWindowEventHandler(docViewWindow_CanCloseWindow);
            adapt.FormClosed += new FormClosedEventHandler(docViewWindow_FormClosed);
            adapt.Size = new System.Drawing.Size(1500, 1000);
            adapt.SetLocation(new System.Drawing.Point(0, 0));
            adapt.ShowDockingDialog();
        }

        void docViewWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The sender is the adapter that raised the event, and its Control is the doc view it
            // was built with.
            var dv = (CPDocView)((MicroStationAdapter)sender).Control;
            DebugMessage("DocView Window Closed: " + dv.Caption);
        }

        /// <summary>
        /// Closing is vetoed only when the user started it, the application is not closing, and the
        /// project control refuses. In every other case the doc view's graph views are destroyed
        /// before the window goes. Example: during application shutdown IsClosing is true, so there
        /// is no veto and the graph views are torn down.
        /// </summary>
        void docViewWindow_CanCloseWindow(object sender, CanCloseWindowEventArgs e)
        {
            var dv = (CPDocView)((MicroStationAdapter)sender).Control;
            if (e.UserAction && (!TGApplication.GetInstanceAs<TGApplication>().IsClosing) && (TGApplication.GetInstanceAs<TGApplication>().ProjectControl.CanCloseDocView(dv) == false))
                e.Cancel = true;
            else
                dv.DestroyGraphViews();
        }
        void docViewWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            var dv = (CPDocView)((MicroStationAdapter)sender).Control;
            DebugMessage("DocView Window Closing: " + dv.Caption);
        }

        void docViewWindow_Deactivate(object sender, EventArgs e)
        {
            var dv = (CPDocView)((MicroStationAdapter)sender).Control;
            DebugMessage("DocView Window Deactivated: " + dv.Caption);

        }

        /// <summary>
        /// Activating a doc-view window makes its view the project control's current doc view,
        /// keeping the two in step.
        /// </summary>
        void docViewWindow_Activated(object sender, EventArgs e)
        {
            MicroStationAdapter adapter = sender as MicroStationAdapter;
            var dv = (CPDocView)adapter.Control;
            TGApplication.GetInstanceAs<TGApplication>().ProjectControl.SetCurrentDocView(dv);

            DebugMessage("DocView Window Activated: " + dv.Caption);
        }

        /// <summary>
        /// Matches by reference against each record's host window. A sender that no record holds is
        /// ignored, such as an adapter that a later MarkWindowAsValid call replaced under the same
        /// key.
        /// </summary>
        void HandleHostWindowDestroyed(object sender, EventArgs e)
        {
            // find out which WinFormInfo this window is holding. Mark it as destroyed. 
            WinFormInfo wfi = _winFormMap.Values.FirstOrDefault(i => sender == i.HostWindow);
            if (wfi == null)
                return;
            wfi.IsDestroyed = true;
            // Clearing these leaves the record holding no reference to the dead window or control
            // while it waits in the map for reuse.
            wfi.HostWindow = null;
            wfi.Control = null;
        }


        //nested classes
        private class WinFormInfo
        {
            private bool _isDestroyed;
            private MicroStationAdapter _hostWindow;
            private UserControl _control;

            /// <summary>
            /// A new record starts destroyed with no window or control; MarkWindowAsValid sets all
            /// three fields right after creating one.
            /// </summary>
            public WinFormInfo()
            {
                _isDestroyed = true;
                _hostWindow = null;
                _control = null;
            }

            public bool IsDestroyed
            {
                get 
                { 
                    return _isDestroyed; 
                }
                set
                {
                    _isDestroyed = value;
                }
            }

            public MicroStationAdapter HostWindow
            {
                get 
                {
                    return _hostWindow;
                }
                set
                {
                    _hostWindow = value;
                }
            }

            public UserControl Control
            {
                get
                {
                    return _control;
                }
                set
                {
                    _control = value;
                }
            }
        }

    }
}
