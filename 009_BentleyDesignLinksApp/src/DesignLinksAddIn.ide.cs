/*
 * Hosts a MicroStation form as a docked panel for derived dialogs. Initialize runs the setup in a
 * fixed order: it gets the shared FormManager, gets or creates the form named by m_formName with
 * this object as its top-level form creator, and lets the deriver add its controls. It then docks
 * the form through the WindowManager, runs the pre-show hook, shows the form and runs the
 * post-show hook. CreateTopLevelForm builds the Adapter that hosts the form, with help and
 * auto-open settings taken from the virtual getters. Close undocks the panel, while the base
 * Dispose releases nothing.
 */
using System;
using static Bentley.MicroStation.AddIn;
using System.Windows.Forms;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Collections;
using Bentley.ECObjects.Instance;
using static Bentley.PowerPlatform.FeatureAspects.ProjectNavigation;
using System.Xml.Serialization;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects;
using System.Collections;

using Bentley.Windowing;
using Bentley.UI.Controls.WinForms;
using System.Drawing;
using Bentley.UI.Controls;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation;
using Bentley.DesignLinks;

namespace Bentley.DesignLinksApp
{
	internal abstract class DialogBase: ITopLevelFormCreator, IDisposable
		{
		/// <summary>
		/// Initialize returns this nonzero code when any setup step fails, and 0 when every step
		/// succeeds.
		/// </summary>
		private const int ERROR = 32768;

		private FormManager m_formManager;
		protected GuiForm m_form;
		/// <summary>
		/// Serves as the form key for GetOrCreateForm and as both name arguments to DockPanel, so
		/// it must be set before Initialize.
		/// </summary>
		protected string m_formName = null;			// must be set by derivers
		protected ToolTip m_toolTip = null;			// does nothing, but may use to initialize buttons
		/// <summary>
		/// Stays null until Initialize docks the form, and Close sets it back to null; BringToFront
		/// uses it without a check, so it is only valid between those two calls.
		/// </summary>
		protected WindowContent m_windowContent = null;

		#region methods required of derived classes

		/// <summary>
		/// Add the controls, including tool and menu, that define the dailog's appearance and behavior.
		/// </summary>
		/// <returns></returns>
		abstract protected int AddComponents ();
		#endregion
		
		/// <summary>
		/// DoCustomInitialization runs after docking but before the form is shown;
		/// DoPostOpenInitialization runs after Show.
		/// </summary>
		protected virtual void DoCustomInitialization () {}
		protected virtual void DoPostOpenInitialization () {}
		

		#region methods that can be overridden by derived classes as necessary
		/// <summary>
		/// A null return turns the feature off: CreateTopLevelForm sets no auto-open key-in and no
		/// help info.
		/// </summary>
		protected virtual string GetAutoOpenKeyin () {return null;}
		protected virtual string GetHelpTopicConfigVar () {return null;}
		protected virtual string GetDialogName () {return "";}
		#endregion

		public DialogBase ()
			{
			}

		private ToolStrip m_ToolBar;
		public ToolStrip ToolBar
        {
		    get
		    {
                return m_ToolBar;
		    }
		    set
		    {
                m_ToolBar = value;
		    }
        }

        

		public WindowContent WindowContent { get { return m_windowContent; } }

		public Bentley.MicroStation.WinForms.Icon IconFromID (IconId iconIdIn)
			{
			Bentley.MicroStation.WinForms.Icon icon ;

			IconStyle style = IconStyle.Normal;
			icon = new Bentley.MicroStation.WinForms.Icon(IconType.Icon, (int)iconIdIn, null, style, 0, ColorIndex.Indx7);
			return icon;
			}

		public Bentley.MicroStation.WinForms.Icon IconFromName (string iNameIn, Size sizeIn)
			{
			IconType type = IconType.NULL_IMAGE;
			IconStyle style = IconStyle.Normal;
			ColorIndex forecolor = ColorIndex.None;
			
			// sizeIn is a value parameter, so any change the constructor makes through ref stays
			// inside this method.
			Bentley.MicroStation.WinForms.Icon icon = new Bentley.MicroStation.WinForms.Icon (iNameIn, type, style, forecolor, ref sizeIn);
			
			return icon;
			}

        public virtual System.Collections.ArrayList CreateToolArray()
        {
            return null;
        }

        /// <summary>
        /// toolArray must be non-null and every element a ToolDef, because the `as` cast gives null
        /// for other types and the next call then fails. One handler built from the whole array is
        /// shared by all buttons.
        /// </summary>
        public System.Windows.Forms.ToolStrip CreateToolBar(System.Collections.ArrayList toolArray, System.Drawing.Size imageSize)
        {
            ImageList imageList = new ImageList();
            imageList.ImageSize = imageSize;
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

            ToolStrip newToolBar = new Bentley.UI.Controls.WinForms.ToolBoxToolStrip(); ;

            newToolBar.ImageScalingSize = new System.Drawing.Size(23, 23);
            newToolBar.ImageList = imageList;

            ToolStripButtonHandler tsbh = new ToolStripButtonHandler(toolArray);
            int toolCnt = toolArray.Count;
            for (int toolNdx = 0; toolNdx < toolCnt; ++toolNdx)
            {
                ToolDef toolItem = toolArray[toolNdx] as ToolDef;
                toolItem.AddButtonToToolStrip(newToolBar, toolArray, tsbh);
            }

            return newToolBar;
        }

		public int Initialize ()
			{
			m_toolTip = new ToolTip ();
			m_toolTip.ShowAlways = true;

			m_formManager = FormManager.Instance;
			if (null == m_formManager)
				return ERROR;

            // Passing this registers the object as the creator, so its CreateTopLevelForm and
            // toolbar/menu getters supply the hosting form.
            m_form = m_formManager.GetOrCreateForm(m_formName, this, "vtiled-fixed");
			if (null == m_form)
				return ERROR;

			// A nonzero result stops setup before docking, so the form is never shown.
			int status = AddComponents ();
			if (0 != status)
				return ERROR;

			WindowManager windowManager = WindowManager.GetForMicroStation();

            // Don't allow size to be smaller or bigger than default size
            Size minSize = new Size(100, 100);
            Size maxSize = new Size(100, 100);
            // The panel uses the same 100x100 size for its minimum and maximum.
            m_windowContent = windowManager.DockPanel(m_form.WinformsControl, m_formName, m_formName, Bentley.PowerPlatform.FeatureAspects.ProjectNavigation.DesignLinks.DialogDock, maxSize, minSize);
    
			m_windowContent.CanDockHorizontally = false;

			Adapter adapter = m_form.WinformsControl;
			if (null != adapter)
				adapter.NETDockable = true;

            DoCustomInitialization();

            m_form.Show();

            DoPostOpenInitialization();

			return 0;
			}

		#region ITopLevelFormCreator Members

		/// <summary>
		/// The Adapter is attached to the running app under GetDialogName. Help is set only when a
		/// topic config variable is given, and both variables are expanded first.
		/// </summary>
		public virtual System.Windows.Forms.Form CreateTopLevelForm(GuiForm formCreator)
			{
			Adapter adpm = new Adapter ();

			adpm.AttachAsTopLevelForm (DesignLinksApp.Get(), true, GetDialogName());

			string helpTopic = GetHelpTopicConfigVar();
			if (null != helpTopic)
				adpm.SetHelpInfo (Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar (helpTopic));

			string keyin = GetAutoOpenKeyin ();
			if (null != keyin)
				{
				adpm.AutoOpen = true;
				adpm.AutoOpenKeyin = keyin;
				}

			return adpm;
			}

		public virtual System.Windows.Forms.ToolBar GetToolBarForTopLevelForm(GuiForm formCreator)
			{ return null; }

		public virtual System.Windows.Forms.MainMenu GetMainMenuForTopLevelForm(GuiForm formCreator)
			{ return null; }
		#endregion

		public void BringToFront ()
			{
			m_windowContent.Focus ();
			}

		#region cleanup objects created here and when disposed
		public void Close ()
			{
			// Because the field is cleared after closing, a second Close finds null and does
			// nothing.
			WindowContent wc = m_windowContent;
			if (null != wc)
				{
				wc.Close ();
				m_windowContent = null;
				}
			}
		/// <summary>
		/// The base version frees nothing, and Dispose does not call Close, so derivers that own
		/// resources override this.
		/// </summary>
		protected virtual void Dispose (bool disposing)
			{
			}

		public void Dispose()
			{
			Dispose (true);
			GC.SuppressFinalize (this);
			}
		#endregion cleanup objects created here and when disposed
		}
}
