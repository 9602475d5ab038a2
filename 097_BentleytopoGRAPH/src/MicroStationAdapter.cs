/*
 * Hosts a proxy control inside a MicroStation dockable panel. Every constructor goes through
 * InitializeComponent, which attaches the adapter as a top-level form and fills it with the proxy.
 * It then docks the adapter through the window manager and keeps the returned window content. The
 * focus, caption and close methods act on that stored content. A close request from the panel goes
 * through HandleContentCloseEvent, which refuses it when AllowUserClose is false and otherwise
 * raises CanCloseWindow so subscribers can cancel it.
 */
namespace Bentley.topoGRAPH
{
    #region using directives
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms; 
    using Bentley.MicroStation.WinForms;
    using Bentley.Windowing;
    using Bentley.topoGRAPH.EngineViewer;
    using Bentley.MicroStation;
    using Bentley.Interop.MicroStationDGN;
    #endregion

    public class MicroStationAdapter : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Defaults to an undocked panel with a requested size of 0 by 0.
        /// </summary>
        public MicroStationAdapter(Control proxy, string internalName, string title, string keyin, string resourceName)
        {
            this. InitializeComponent(proxy, internalName, title, Bentley.Windowing.DockLocation.Undocked, 0, 0, keyin, resourceName);
        }

        public MicroStationAdapter(Control proxy, string internalName, string title, Bentley.Windowing.DockLocation location, string keyin, string resourceName)
        {
            this. InitializeComponent(proxy, internalName, title, location, 0, 0, keyin, resourceName);
        }
      
        public MicroStationAdapter(Control proxy, string internalName, string title, Bentley.Windowing.DockLocation location, int width, int height, string keyin, string resourceName)
        {
            this. InitializeComponent(proxy, internalName, title, location, width, height, keyin, resourceName);
        }

        public event CanCloseWindowEventHandler CanCloseWindow;

        /// <summary>
        /// Starts true, so the user can close the panel until a caller sets AllowUserClose to
        /// false.
        /// </summary>
        private bool m_allowUserClose = true;
        private Bentley.Windowing.WindowContent m_content;

        private Control m_control;

        public Control Control
        {
            get{ return m_control; }
        }

        public bool AllowUserClose
        {
            get { return m_allowUserClose; }
            set { m_allowUserClose = value; }
        }
    
        public void BringToTopOfDockGroup()
        {
            this.m_content.Focus();
        }

        public void ShowDockingDialog()
        {
            base.Show();
        }

        /// <summary>
        /// Sets both the form text and the docked content's caption so the two stay the same.
        /// </summary>
        public void UpdateTitle(string title)
        {
            this.Text = title;
            this.m_content.Caption = title;
        }

        public void CloseWindow()
        {
            this.m_content.Close();
        }

        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnHandleDestroyed(EventArgs args)
        {
            base.OnHandleDestroyed(args);
        }

        protected override void Dispose(bool disposing)
        {
            // Removing the proxy first keeps WinForms from disposing it along with this adapter's
            // child controls, so its owner still controls its lifetime.
            this.Controls.Remove(this.m_control);
            base.Dispose(disposing);
        }

        /// <summary>
        /// An empty resourceName skips both icon steps. The width and height become the requested
        /// dock size, and the minimum size is 0 by 0. The close-query handler is subscribed here,
        /// and the content is stored last for later calls to use.
        /// </summary>
        private void InitializeComponent(Control proxy, string internalName, string title, Bentley.Windowing.DockLocation location, int width, int height, string keyin, string resourceName)
        {
            this. AttachAsTopLevelForm(null, true, internalName);
            this.m_control = proxy;
            this.Controls.Add(proxy);
            proxy.Dock = DockStyle.Fill;
            this.NETDockable = true;
            this.Name = internalName;
            this.Text = title;

            if (resourceName != string.Empty)
            {
                this.IconName = resourceName;
                this.ShowIcon = true;
            }

            this.AutoOpen = true;
            this.AutoOpenKeyin = keyin;
            Size size = new Size(width, height);

            Bentley.Windowing.WindowManager manager = Bentley.Windowing.WindowManager.GetForMicroStation();
            Bentley.Windowing.WindowContent content = manager.DockPanel(this, internalName, this.Text, location, size, new Size(0, 0));
            
            content.ContentCloseQuery += new Bentley.Windowing.ContentCloseEventHandler(this.HandleContentCloseEvent);

            if (resourceName != string.Empty)
            {
                if (content != null)
                {
                    content.Icon = this.Icon;
                    content.IconName = this.IconName;
                }
            }

            this.m_content = content;
        }

        /// <summary>
        /// If no subscriber sets Cancel, args is left unchanged and the panel closes as the window
        /// manager decides.
        /// </summary>
        protected void HandleContentCloseEvent(object obj, ContentCloseEventArgs args)
        {
            if (!AllowUserClose)
            {
                args.CloseAction = ContentCloseAction.DoNotClose;
            }
            else
            {
                CanCloseWindowEventArgs e = new CanCloseWindowEventArgs();
                e.UserAction = args.UserAction;
                OnCanCloseWindow(this, e);

                if (e.Cancel)
                {
                    args.CloseAction = ContentCloseAction.DoNotClose;
                }
            }
        }        

        protected virtual void OnCanCloseWindow(object sender, CanCloseWindowEventArgs e)
        {
            if (CanCloseWindow != null)
            {
                CanCloseWindow(sender, e);
            }
        }
      

    }

}
