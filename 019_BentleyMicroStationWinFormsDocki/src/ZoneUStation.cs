using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Drawing;
using System.Windows.Forms;

using Bentley.Windowing;
using Bentley.Windowing.Win32;
using Bentley.Windowing.Docking;

namespace Bentley.MicroStation.WinForms.Docking
{
    public class ZoneUStation : ZoneCadBase
    {
        MicrostationNativeWindow.SecondaryHook sh;
        MicrostationNativeWindow.DOCK _dockLocation;
        IntPtr                      m_pParent;
        int m_screenNum;
        CadZoneLocation _cadZoneLocation;
        int DOCK_ADJUSTMENT = 2;

        internal ZoneUStation (WindowManager manager, string cadZoneExtraName, CadZoneLocation dockLocation)
            : base (manager, cadZoneExtraName, dockLocation)
        {
            _cadZoneLocation = dockLocation;
            // The integer cast relies on CadZoneLocation and DOCK sharing numeric values for the
            // same location.
            _dockLocation = (MicrostationNativeWindow.DOCK) (int) dockLocation;
            m_screenNum = 0;

            MicrostationNativeWindow.DialogHookInterests    interests = new MicrostationNativeWindow.DialogHookInterests();
            interests.field1 = 0x00FF;
            interests.field2 = 0x00FF;
            interests.field3 = 0x00FF; 
            interests.field4 = 0x00FF; 

            sh = new MicrostationNativeWindow.SecondaryHook (ZoneUStation_SecondaryDialogHook);

            string newKeyin = "CC-";
            if (null != cadZoneExtraName && 0 < cadZoneExtraName.Length)
            {
                newKeyin += cadZoneExtraName;
                // A non-empty extra name always targets screen 1; every other zone stays on screen
                // 0.
                m_screenNum = 1;
            }
            else
            {
                // Without an extra name, the key-in is "CC-" followed by the DOCK enum name.
                newKeyin += _dockLocation;       // for getting the initial tools to dock in the toolbox
            }

            if (CadZoneLocation.Content == dockLocation)
            {
                // The Content zone reuses the existing view area background of the screen instead
                // of creating a new dockable window.
                m_pParent = MicrostationNativeWindow.mdlDialog_getViewAreaBackground (m_screenNum);
                MicrostationNativeWindow.mdlNativeWindow_setSecondaryDialogHook (m_pParent, sh, ref interests);
                Dock = DockStyle.Fill;
                BackColor = System.Drawing.Color.FromKnownColor (System.Drawing.KnownColor.AppWorkspace);
            }
            else
            {
                // The dialog id is offset by dock value and screen, for example dock value 2 on
                // screen 1 gives 4010 + 2 + 10 = 4022, so each location and screen gets its own
                // id.
                MicrostationNativeWindow.mdlNativeWindow_getDockableWindow2 (
                                        out m_pParent, 4010 + ((int) _dockLocation) + m_screenNum * 10, newKeyin, sh, ref interests, null, false);
            }

            if (null != cadZoneExtraName  &&  0 < cadZoneExtraName.Length)
            {
                MicrostationNativeWindow.mdlWindow_screenNumSet (m_pParent, 1);
            }


            if (CadZoneLocation.Content != dockLocation)
            {
                // Only non-Content zones are docked; the view area background is already in place.
                MicrostationNativeWindow.mdlWindow_dockWindow (m_pParent, _dockLocation, 1);
            }

            // Set the Microstation window to be unfocusable before inserting
            MicrostationNativeWindow.mdlWindow_setFocusable (m_pParent, false);

            IntPtr hwndParent = MicrostationNativeWindow.mdlNativeWindow_getWindowHandle (m_pParent);

            // Make Win32 window of MicroStation window into a child of Windows.Forms Form
            // need to suppress this warning because we want this entire assembly to be CLS-compliant
#pragma warning disable 618, 612
            User32.SetParent (Handle, hwndParent);
#pragma warning restore 618, 612

            // This runs after SetParent so the reparented Forms handle becomes the content of the
            // native window before it is attached.
            MicrostationNativeWindow.mdlNativeWindow_setAsContent (Handle, 0, m_pParent);
            MicrostationNativeWindow.mdlNativeWindow_attachContent (m_pParent, false);
        }


        protected override void InternalUpdateSize ()
        {
            if (CadZoneLocation.Content == _cadZoneLocation)
                MicrostationNativeWindow.mdlWindow_organizeApplicationArea ();
            else
            {
                int prevWidth = Width;
                int prevHeight = Height;

                // Top and bottom zones are constrained only in height, and left and right zones
                // only in width; the other axis is left to the dock.
                if (MicrostationNativeWindow.DOCK.DOCK_TOP == _dockLocation  || MicrostationNativeWindow.DOCK.DOCK_BOTTOM == _dockLocation)
                {
                    Height = MicrostationNativeWindow.mdlWindow_getConstrainedSize (m_pParent, prevHeight, 90, false);
                }
                else if (MicrostationNativeWindow.DOCK.DOCK_LEFT == _dockLocation || MicrostationNativeWindow.DOCK.DOCK_RIGHT == _dockLocation)
                {
                    Width = MicrostationNativeWindow.mdlWindow_getConstrainedSize (m_pParent, prevWidth, 90, true);
                }
                else  // Floating
                {
                    Width = MicrostationNativeWindow.mdlWindow_getConstrainedSize (m_pParent, prevWidth, 90, true);
                    Height = MicrostationNativeWindow.mdlWindow_getConstrainedSize (m_pParent, prevHeight, 90, false);
                }

                // The constrained size is pushed back to the native window before the application
                // area is reorganized, so both sides agree on the extent.
                MicrostationNativeWindow.mdlWindow_extentSet (m_pParent, Width, Height);
                MicrostationNativeWindow.mdlWindow_organizeApplicationArea ();
            }
        }

        /// <summary>
        /// Gets the minimum dimension to use for any resizing function
        /// </summary>
        protected override int MinimumDimension
        {
            // Zero places no lower limit of its own; the native constrained size is what limits
            // these zones.
            get { return 0; }
        }

        protected override void OnResize (EventArgs e)
        {
            // Ignore resizing while the top window is minimized
            if (MicrostationNativeWindow.mdlWindow_isTopWindowMinimized(0))
                return;

            // The resize reaches the base only while the top window is not minimized.
            base.OnResize (e);
        }

        private void ZoneUStation_SecondaryDialogHook (ref MicrostationNativeWindow.DialogMessage dmP)
        {
            // The visible zones are fetched once, for every message type, before the switch.
            ZoneCollection zones = GetVisibleContentZones();

            MicrostationNativeWindow.DIALOG_MESSAGE msg = dmP.messageType;

            switch (msg)
            {
                case MicrostationNativeWindow.DIALOG_MESSAGE.DIALOG_MESSAGE_RESIZE:

                    // ClientArea and Viewspace zones leave resize messages unhandled.
                    if (CadZoneLocation.ClientArea != _cadZoneLocation  &&  CadZoneLocation.Viewspace != _cadZoneLocation)
                    {
                        // The content coordinates are inclusive, so OX 0 and CX 199 give a width
                        // of 200.
                        this.Width = dmP.newContentCX - dmP.newContentOX + 1;
                        this.Height = dmP.newContentCY - dmP.newContentOY + 1;
                        dmP.msgUnderstood = 1;      // we handle the event for the purpose of communicating the size
                    }

                    break;

                case MicrostationNativeWindow.DIALOG_MESSAGE.DIALOG_MESSAGE_FOCUSIN:
                    {
                        dmP.msgUnderstood = 1;      // we received the message

                        // make sure that a valid zone gets the focus if MicroStation gets it
                        if (0 < zones.Count)
                        {
                            // A leading toolbar is skipped; if it is the only zone, no zone
                            // becomes active.
                            if (!(zones[0] is Bentley.Windowing.Docking.ZoneHostToolbar))
                            {
                                zones[0].SetActiveStatus (true);
                            }
                            else   // Some MicroStation dialogs send the focus to the first plugin zone separator
                            {
                                if (1 < zones.Count)
                                {
                                    zones[1].SetActiveStatus (true);   // so use the child zone
                                }
                            }
                        }

                    }
                    break;

                case MicrostationNativeWindow.DIALOG_MESSAGE.DIALOG_MESSAGE_FOCUSOUT:    // loss of focus
                    {
                        dmP.msgUnderstood = 1;      // we received the message

                        if (0 < zones.Count)
                        {
                            // Every visible zone is deactivated, not just the one that was active.
                            foreach (Bentley.Windowing.Docking.Zone z in zones)
                                z.SetActiveStatus (false);
                        }
                    }
                    break;

                // RULE: Change docking position so it occupies the minimal amount of room
                case MicrostationNativeWindow.DIALOG_MESSAGE.DIALOG_MESSAGE_DOCKEDEXTENT:
                    {
                        dmP.msgUnderstood = 1;      // we received the message

                        // Prevent MicroStation from overriding the width and height of the window
                        dmP.extentFlag = MicrostationNativeWindow.EXTENTFLAG.DOCKEXTENT_SPECIFIED;

                        // Make the minimal size that was requested
                        if (MicrostationNativeWindow.DOCK.DOCK_TOP == _dockLocation || MicrostationNativeWindow.DOCK.DOCK_BOTTOM == _dockLocation)
                        {
                            // When we are fixed, MicroStation wants to take up The entire width of the screen. So take it's request and subtract 2 pixels for some undetermined reason.
                            Width = dmP.dockExtentX - DOCK_ADJUSTMENT;
                            // For top and bottom, zero is sent for the full-span axis and our own
                            // height for the other, for example dockExtentX 1282 gives Width 1280.
                            dmP.dockExtentX = 0;
                            dmP.dockExtentY = Height;
                        }
                        else
                        {
                            // A ustation window left docked should not take up the full height of the screen, manually setting it to what we request fixes this.
                            Height = dmP.dockExtentY - DOCK_ADJUSTMENT;
                            // For other locations the axes swap: zero height is sent and our own
                            // width is kept.
                            dmP.dockExtentY = 0;
                            dmP.dockExtentX = Width;
                        }
                    }
                    break;

                // RULE: tell MicroStation that our windows should always be docked
                case MicrostationNativeWindow.DIALOG_MESSAGE.DIALOG_MESSAGE_BEFOREUNDOCK:
                    dmP.msgUnderstood = 1;      // Tells MStn that we understood the msg
                    // This answer refuses the undock, so these zones stay docked.
                    dmP.dockPosition = 1;       // Tells MStn to not allow an undock
                    break;
            }
        }

        /// <summary>
        /// Uses the WndProc to prevent unwanted resizing of this main MicroStation window
        /// </summary>
        /// <param name="m"></param>
        [PermissionSet (SecurityAction.Demand, Name = "FullTrust") ] 
        protected override void WndProc (ref Message m)
        {
            switch (m.Msg)
            {
                case Win32.MouseMessage.MOUSEACTIVATE:	// in case we get focus
                    // The focus messages are forwarded to the native window and still reach the
                    // base WndProc below.
                    MicrostationNativeWindow.mdlNativeWindow_onMouseActivate (m_pParent, m.LParam, m.Msg);	// route it through correctly
                    break;

                case Win32.WM.SETFOCUS:              // we are gaining the focus
                    MicrostationNativeWindow.mdlNativeWindow_onSetFocus (m_pParent, m.WParam);
                    break;

                case Win32.WM.KILLFOCUS:            // we are losing the focus
                    MicrostationNativeWindow.mdlNativeWindow_onKillFocus (m_pParent, m.WParam);
                    break;

                case Win32.WM.WINDOWPOSCHANGED:    // for controlling when WM changes the main CAD window
                    {
                        // Mono's window system sends this message without a WINDOWPOS block
                        if (IntPtr.Zero == m.LParam)
                            break;
                        WINDOWPOS windowPos = (WINDOWPOS) Marshal.PtrToStructure (m.LParam, typeof (WINDOWPOS));

                        bool showAction = ((windowPos.flags & (uint) SetWindowPosFlags.SHOWWINDOW) != 0);
                        bool noMove = ((windowPos.flags & (uint) SetWindowPosFlags.NOMOVE) != 0);
                        bool noSize = ((windowPos.flags & (uint) SetWindowPosFlags.NOSIZE) != 0);

                        // A position change that neither shows, moves nor sizes the window is
                        // swallowed here and never reaches the base.
                        if (!showAction && noMove && noSize)
                        {
                            // Do not process
                            return;
                        }
                    }
                    break;
            }

            base.WndProc (ref m);
        }

        protected override void DockContent (ZonePanel contentZone, Rectangle approxDestination, DockLocation dockLocation)
        {
            // Early out if we have only one child and honor the requested dock location
            if (1 >= ChildZones.Count)
            {
                base.DockContent (contentZone, approxDestination, dockLocation);
                return;
            }

            // We have 2 zones, the content zone and the toolbox zone
            // Do not allow to dock inside toolbox or left/right/top
            ZoneContent content = (ChildZones[1].Zone as ZoneContent);
            ZoneHost host = (ChildZones[1].Zone as ZoneHost);
            if (null != content)
            {
                content.DockContent (contentZone, approxDestination, Bentley.Windowing.Docking.ZoneLocationType.Floating);
            }
            else if (null != host)
            {
                switch (host.HostType)
                {
                    // Content dropped on a toolbox is not docked anywhere.
                    case Bentley.Windowing.Docking.ZoneHostType.Toolbox:
                        // Do nothing, we can never dock inside a toolbox
                        break;

                    case Bentley.Windowing.Docking.ZoneHostType.SingleRight:
                        host.DockContent (contentZone, approxDestination, Bentley.Windowing.Docking.ZoneLocationType.DockBottom);
                        break;

                    case Bentley.Windowing.Docking.ZoneHostType.SingleBottom:
                        host.DockContent (contentZone, approxDestination, Bentley.Windowing.Docking.ZoneLocationType.DockLeft);
                        break;

                    case Bentley.Windowing.Docking.ZoneHostType.MultiTab:
                        host.DockContent (contentZone, approxDestination, Bentley.Windowing.Docking.ZoneLocationType.Floating);
                        break;
                }
            }
            else
            {
                // A Content request is turned into DockLeft, so the second zone is never replaced.
                base.DockContent (contentZone, approxDestination, (DockLocation.Content == dockLocation) ? DockLocation.DockLeft : dockLocation);
            }
        }

        #region SystemColors

        private void UserPreferencesChanged (object sender, UserPreferenceChangedEventArgs args)
        {
            if (UserPreferenceCategory.Color == args.Category)
            {
                // Only color preference changes are turned into a system colors change.
                OnSystemColorsChanged (EventArgs.Empty);
            }
        }

        protected override void OnHandleCreated (EventArgs args)
        {
            base.OnHandleCreated (args);

            // SystemEvents holds this zone through a static event, so the handler has to come off
            // when the handle is destroyed.
            SystemEvents.UserPreferenceChanged += UserPreferencesChanged;
        }

        protected override void OnHandleDestroyed (EventArgs args)
        {
            SystemEvents.UserPreferenceChanged -= UserPreferencesChanged;
            base.OnHandleDestroyed (args);
        }

        #endregion SystemColors
    }
}
