/*
 * Embeds a WinForms docking zone inside a MicroStation view-area window and keeps the two layouts
 * in step. The constructor picks a screen, reparents this control's window under that screen's
 * native view-area background, and registers a hook through which the native side reports focus
 * changes and content resizes. Docking notifications and resizes of the fill panel tell the native
 * side where the free area lies and make it re-lay out its views. A shared 250 ms timer and the
 * hook keep WinForms zone activation matched to native input focus, and ownership, color scheme
 * and auto-hide decisions are taken from the native application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Windowing;
using Bentley.Windowing.Docking;
using Bentley.Windowing.Win32;

using Microsoft.Win32;


namespace Bentley.MicroStation.WinForms.Docking
{
    public class MicroStationZoneCadWindow : ZoneCadWindow
    {
        /// <summary>
        /// Holds the delegate handed to the native dialog hook, so the delegate stays referenced
        /// for as long as this object lives while native code may still call it.
        /// </summary>
        private MicrostationNativeWindow.SecondaryHook sh;

        /// <summary>
        /// Native view-area background window for this screen, obtained in the constructor and used
        /// as the parent for the later native calls.
        /// </summary>
        private IntPtr m_pParent;

        /// <summary>
        /// Screen index passed to every per-screen native call: 0 when no extra zone name is given,
        /// otherwise 1.
        /// </summary>
        private int m_screenNum;

        /// <summary>
        /// Set when view proportions were saved during a docking change, so that the save is not
        /// repeated on resize and one later step can re-lay out the application area and clear it.
        /// </summary>
        private bool m_savedViewProportions;


        internal MicroStationZoneCadWindow(WindowManager manager, string cadZoneExtraName)
            : base(manager, cadZoneExtraName)
        {
            m_screenNum = 0;
            // All four interest fields are set to the same value; this structure is passed by
            // reference when the secondary hook is installed below.
            MicrostationNativeWindow.DialogHookInterests did = new MicrostationNativeWindow.DialogHookInterests
            {
                field1 = 0xff,
                field2 = 0xff,
                field3 = 0xff,
                field4 = 0xff
            };
            sh = new MicrostationNativeWindow.SecondaryHook(MicroStationZoneCadWindow_SecondaryDialogHook);

            string moniker = "CC-";

            // A null or empty extra name keeps screen 0; any other name selects screen 1.
            if (cadZoneExtraName != null && cadZoneExtraName.Length > 0)
            {
                moniker += cadZoneExtraName;
                m_screenNum = 1;
            }
            else
            {
                moniker += "AppWindow1";
            }

            Dock = DockStyle.Fill;
            // The order here matters: the native parent must exist and have its hook, screen and
            // focus settings before this control's handle is reparented into it and registered as
            // its content.
            m_pParent = MicrostationNativeWindow.mdlDialog_getViewAreaBackground(m_screenNum);
            MicrostationNativeWindow.mdlNativeWindow_setSecondaryDialogHook(m_pParent, sh, ref did);
            MicrostationNativeWindow.mdlWindow_screenNumSet(m_pParent, m_screenNum);
            MicrostationNativeWindow.mdlWindow_setFocusable(m_pParent, false);
            var parentHwnd = MicrostationNativeWindow.mdlNativeWindow_getWindowHandle(m_pParent);
            // Reading Handle creates this control's window if needed, so the reparenting works on
            // a real HWND.
            User32.SetParent(Handle, parentHwnd);
            MicrostationNativeWindow.mdlNativeWindow_setAsContent(Handle, 0, m_pParent);
            MicrostationNativeWindow.mdlNativeWindow_attachContent(m_pParent, false);
            // The fill panel marks the space not taken by docked zones; its resize handler reports
            // that space to the native side.
            var fillControl = new Panel();
            fillControl.Dock = DockStyle.Fill;
            fillControl.Location = new Point(0, 0);
            fillControl.Name = "FillControl:" + m_screenNum;
            fillControl.BackColor = SystemColors.AppWorkspace;
            fillControl.Resize += new EventHandler(fillControl_Resize);
            FillControl = fillControl;
            // Tells the native side which window handle is the fill area for this screen.
            MicrostationNativeWindow.mdlWin32_setDialogDockingFillHandle(m_screenNum, FillControl.Handle);
            int width = MicrostationNativeWindow.mdlWindow_contentRectGetWidth(m_pParent);
            int height = MicrostationNativeWindow.mdlWindow_contentRectGetHeight(m_pParent);
            Size = new System.Drawing.Size(width, height);
            // The timer is static, so every instance adds its own handler to one shared timer and
            // restarts it; Dispose removes this instance's handler.
            _focusCheck.Tick += new EventHandler(FocusCheckTimerEventProcessor);
            _focusCheck.Interval = 250;
            _focusCheck.Start();
        }


        public override bool DesktopCompositionEnabled
        {
            get
            {
                return MicrostationNativeWindow.mdlWindow_isDwmCompositionEnabled();
            }
        }



        /// <summary>
        /// Saves the native view proportions before a child docks or undocks and flags that the
        /// save happened; NotifyChildDocked then re-lays out the area once. Adapter content is also
        /// told its new docked state.
        /// </summary>
        public override void NotifyChildDocking(Zone childZone, bool docking)
        {
            MicrostationNativeWindow.mdlWindow_saveViewProportions(m_screenNum);
            m_savedViewProportions = true;
            if (childZone is ZoneContent && (childZone as ZoneContent).WindowContent != null && (childZone as ZoneContent).WindowContent.Content is Adapter)
            {
                Adapter adapter = (childZone as ZoneContent).WindowContent.Content as Adapter;
                adapter.NETDocked = docking;
            }
            base.NotifyChildDocking(childZone, docking);
        }

        public override void NotifyChildDocked(Zone childZone, bool docked)
        {
            // Re-lays out only if proportions were saved and not yet consumed; fillControl_Resize
            // may already have cleared the flag.
            if (m_savedViewProportions)
            {
                MicrostationNativeWindow.mdlWindow_organizeApplicationArea();
                m_savedViewProportions = false;
            }
            base.NotifyChildDocked(childZone, docked);
        }




        public override bool IsAutoHideAllowedToExpand()
        {
            bool result = MicrostationNativeWindow.mdlDialog_canExpandCollapsedDialogs();
            return result;
        }



        /// <summary>
        /// Setting GWLP_HWNDPARENT on a top-level form makes the given window its owner, here the
        /// native main window of this screen.
        /// </summary>
        public override bool SetTopFormAsOwner(Form hostForm)
        {
            IntPtr mainHandle = MicrostationNativeWindow.mdlNativeWindow_getMainHandle(m_screenNum);
            User32.SetWindowLongPtr(hostForm.Handle, WindowLongs.GWLP_HWNDPARENT, mainHandle);
            return true;
        }



        public override bool UnsetTopFormAsOwner(Form hostForm)
        {
            // A zero handle removes the owner set by SetTopFormAsOwner.
            User32.SetWindowLongPtr(hostForm.Handle, WindowLongs.GWLP_HWNDPARENT, IntPtr.Zero);
            return true;
        }

        /// <summary>
        /// If the zone's active panel hosts an Adapter, focus is taken from that adapter's native
        /// window; in every other case, including no panel, native focus moves to home.
        /// </summary>
        public override bool RemoveFocus(Zone zone)
        {
            ContainerControl container = zone;
            ZonePanel zonePanel = ZonePanel.FindContainersActiveContainerZonePanel(container);
            if (zonePanel != null && zonePanel.WindowContent.Content is Adapter)
            {
                Adapter adapter = zonePanel.WindowContent.Content as Adapter;
                MicrostationNativeWindow.mdlWindow_removeFocus(adapter.MSWindowPtr, false);
            }
            else
            {
                MicrostationNativeWindow.mdlDialog_setFocusToHome();
            }
            return true;
        }

        public override ColorScheme GetColorScheme()
        {
            ColorScheme result = (ColorScheme)MicrostationNativeWindow.mdlDialog_getProductColorScheme();
            return result;
        }



        /// <summary>
        /// Reports the fill panel bounds as this screen's docking area, saves view proportions
        /// unless a docking notification already did, then re-lays out the application area and
        /// clears the flag.
        /// </summary>
        private void fillControl_Resize(object sender, EventArgs e)
        {
            Rectangle bounds = FillControl.Bounds;
            MicrostationNativeWindow.mdlWindow_setDialogDockingArea(m_screenNum, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
            if (!m_savedViewProportions)
            {
                MicrostationNativeWindow.mdlWindow_saveViewProportions(m_screenNum);
            }
            MicrostationNativeWindow.mdlWindow_organizeApplicationArea();
            m_savedViewProportions = false;
        }



        protected override void InternalUpdateSize()
        {
            MicrostationNativeWindow.mdlWindow_organizeApplicationArea();
        }



        /// <summary>
        /// Zero lets this zone shrink without a lower size bound.
        /// </summary>
        protected override int MinimumDimension
        {
            get
            {
                return 0;
            }
        }



        protected override void OnResize(EventArgs e)
        {
            // While the top native window is minimized, the base resize handling is skipped, so
            // the zones are not re-laid out to the minimized size.
            if (MicrostationNativeWindow.mdlWindow_isTopWindowMinimized(m_screenNum))
            {
                return;
            }
            base.OnResize(e);
        }


        /// <summary>
        /// Handles messages from the native view-area window; each handled case sets msgUnderstood
        /// to 1 and other message types are left untouched.
        /// </summary>
        private void MicroStationZoneCadWindow_SecondaryDialogHook(ref MicrostationNativeWindow.DialogMessage dmP)
        {
            ZoneCollection visibleContentZones = base.GetVisibleContentZones();
            MicrostationNativeWindow.DIALOG_MESSAGE messageType = dmP.messageType;
            switch (messageType)
            {
                case MicrostationNativeWindow.DIALOG_MESSAGE.DIALOG_MESSAGE_FOCUSIN:
                    dmP.msgUnderstood = 1;
                    if (visibleContentZones.Count > 0)
                    {
                        // Activates the first visible zone unless it is a host toolbar, in which
                        // case the second; with a toolbar as the only zone nothing is activated.
                        // Example: zones [toolbar, panel] activate the panel.
                        if (!(visibleContentZones[0] is ZoneHostToolbar) || visibleContentZones.Count > 1)
                        {
                            if (!(visibleContentZones[0] is ZoneHostToolbar))
                            {
                                visibleContentZones[0].SetActiveStatus(true);
                            }
                            else
                            {
                                visibleContentZones[1].SetActiveStatus(true);
                            }
                        }
                    }
                    break;
                case MicrostationNativeWindow.DIALOG_MESSAGE.DIALOG_MESSAGE_FOCUSOUT:
                    {
                        dmP.msgUnderstood = 1;
                        if (visibleContentZones.Count > 0)
                        {
                            // On focus loss every visible content zone is made inactive.
                            foreach (Zone zone in visibleContentZones)
                            {
                                zone.SetActiveStatus(false);
                            }
                        }
                        break;
                    }
                case MicrostationNativeWindow.DIALOG_MESSAGE.DIALOG_MESSAGE_RESIZE:
                    ResumeLayout();
                    // Native content coordinates are inclusive, hence the +1: OX=0 and CX=799 give
                    // a width of 800.
                    Size = new Size(dmP.newContentCX - dmP.newContentOX + 1, dmP.newContentCY - dmP.newContentOY + 1);
                    dmP.msgUnderstood = 1;
                    break;
            }
        }

        /// <summary>
        /// With at most one child zone, the base docking applies. Otherwise the drop is routed into
        /// the second child zone: content zones and document hosts take it as CAD docking, toolbar
        /// and auto-hide hosts take it their own way, and floating or other host types return
        /// without docking.
        /// </summary>
        protected override void DockContent(ZonePanel contentZone, Rectangle approxDestination, DockLocation dockLocation)
        {
            if (ChildZones.Count <= 1)
            {
                base.DockContent(contentZone, approxDestination, dockLocation);
                return;
            }
            ZoneContent zoneContent = base.ChildZones[1].Zone as ZoneContent;
            ZoneHost zoneHost = base.ChildZones[1].Zone as ZoneHost;
            if (zoneContent != null)
            {
                zoneContent.DockContent(contentZone, approxDestination, ZoneLocationType.IntoZoneHostCad);
                return;
            }
            if (zoneHost != null)
            {
                switch (zoneHost.HostType)
                {
                    case ZoneHostType.ToolbarHost:
                        {
                            zoneHost.DockContent(contentZone, approxDestination, ZoneLocationType.IntoZoneHostToolbar);
                            return;
                        }
                    case ZoneHostType.AutoHideHost:
                        {
                            zoneHost.DockContent(contentZone, approxDestination, ZoneLocationType.IntoZoneHostAutoHide);
                            return;
                        }
                    case ZoneHostType.FloatingHost:
                        return;
                    case ZoneHostType.DocumentHost:
                        {
                            zoneHost.DockContent(contentZone, approxDestination, ZoneLocationType.IntoZoneHostCad);
                            return;
                        }
                    default:
                        return;
                }
            }
            // Reached only when the second child is neither a content zone nor a host.
            base.DockContent(contentZone, approxDestination, dockLocation);
            return;
        }

        private void UserPreferencesChanged(object sender, UserPreferenceChangedEventArgs args)
        {
            // Only color preference changes are forwarded, as a system-colors change, so the zones
            // can repaint.
            if (UserPreferenceCategory.Color == args.Category)
            {
                OnSystemColorsChanged(EventArgs.Empty);
            }
        }

        #region Public Events

        protected override void OnHandleCreated(System.EventArgs args)
        {
            // SystemEvents is static, so the handler is added when the handle exists and removed
            // in OnHandleDestroyed; otherwise the static event would keep this control referenced.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(UserPreferencesChanged);
            base.OnHandleCreated(args);
        }

        protected override void OnHandleDestroyed(System.EventArgs args)
        {
            SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(UserPreferencesChanged);
            base.OnHandleDestroyed(args);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Every tick finds the first visible zone holding keyboard focus. If its active panel is
        /// not yet active, the panel is activated and, for Adapter content, native input focus and
        /// the focus icon are synced. One matching zone ends the search either way.
        /// </summary>
        private void FocusCheckTimerEventProcessor(object sender, EventArgs args)
        {
            var zones = GetVisibleContentZones();
            if (zones.Count > 0)
            {
                Point p = Control.MousePosition;
                foreach (Zone zone in zones)
                {
                    if (zone.ContainsFocus)
                    {
                        ContainerControl container = zone;
                        var zonePanel = ZonePanel.FindContainersActiveContainerZonePanel(container);
                        if (zonePanel == null || zonePanel.IsActiveZone)
                        {
                            break;
                        }
                        zonePanel.SetActiveStatus(true);
                        if (zonePanel.WindowContent.Content is Adapter)
                        {
                            Adapter adapter = zonePanel.WindowContent.Content as Adapter;
                            MicrostationNativeWindow.mdlWindow_justSetInputFocus(adapter.MSWindowPtr);
                            MicrostationNativeWindow.mdlDialog_synchCurrentFocusIcon();
                        }
                        break;
                    }
                }
            }
        }

        private Zone DetermineLowerTarget(Zone zone, Point screenPoint)
        {
            Zone result = zone;
            if (zone is ZoneHost)
            {
                ZoneHost zoneHost = zone as ZoneHost;
                ZoneCollection visibleContentZones = zoneHost.GetVisibleContentZones();
                foreach (Zone childZone in visibleContentZones)
                {
                    Rectangle dockingRectangle = childZone.DockingRectangle;
                    if (dockingRectangle.Contains(screenPoint))
                    {
                        result = this.DetermineLowerTarget(childZone, screenPoint);
                        break;
                    }
                }
            }
            return result;
        }


        private void ActiveZoneChangedEventProcessor(object sender, ActiveZoneChangedEventArgs args)
        {
            Zone zone = args.Zone;
            string text = "ActiveZoneChanged - ";
            if (zone != null)
            {
                text = text + "'" + zone.Text + "', icon=" + zone.IconName;
                return;
            }
            text += "null";
        }

        #endregion

        private static Timer _focusCheck = new Timer();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only this instance's handler is removed; the static timer keeps running for any
                // other instances.
                _focusCheck.Tick -= new EventHandler(FocusCheckTimerEventProcessor);
            }
            base.Dispose(disposing);
        }
    }
}
