/*
 * Keeps a list box of status messages, with a splitter that is shown and hidden along with it. The
 * constructor makes itself the instance that GetInstance returns and empties the list. It also
 * subscribes to the form's closing event, which saves the list height to persistent settings.
 * Initialize then restores that height and takes visibility from a config variable. DisplayMessage
 * may be called from any thread; it hands off to AddMessage on the list box's thread. Each member
 * does nothing when no list box was given.
 */
using System;
using System.Windows.Forms;

namespace PrintOrganizer
{
	internal sealed class AppStatusWindow
	{
		/// <summary>
		/// Set by the most recent constructor call rather than lazily, so GetInstance returns null
		/// until one window has been built.
		/// </summary>
		private static AppStatusWindow s_this = null;

		private AppForm m_parentForm;
		private ListBox m_listBoxCtl;
		private Splitter m_splitter;
		private bool m_visible;

		#region Constructors

		public AppStatusWindow(AppForm parentForm, ListBox listBoxCtl, Splitter splitter)
		{
			s_this = this;

			m_parentForm = parentForm;
			m_listBoxCtl = listBoxCtl;
			m_splitter	 = splitter;

			DeleteContents();

			m_parentForm.FormIsClosing += new EventHandler(FormIsClosingHandler);
		}

		#endregion

		#region Public members

		public static AppStatusWindow GetInstance()
		{
			return s_this;
		}

		public bool	Visible
		{
			get { return m_visible; }
			set
			{
				if (m_listBoxCtl == null) return;
	
				m_splitter.Visible	 = value;
				m_listBoxCtl.Visible = value;
				m_visible =	value;
			}
		}
		
		public void FormIsClosingHandler(object sender, EventArgs e)
		{
			if (m_listBoxCtl == null) return;

			if (sender is AppForm)
			{
				App.Form.FormIsClosing -= new EventHandler(FormIsClosingHandler);
				// Saved under the same key that Initialize reads, so the next run reopens at this
				// height.
				App.GetInstance().PersistentSettings.SetIntValue("AppStatusWindowHeight", m_listBoxCtl.Height);
			}
		}

		public void	Initialize()
		{
			if (m_listBoxCtl == null) return;
			m_listBoxCtl.Height	=	
				App.GetInstance().PersistentSettings.GetIntValue("AppStatusWindowHeight", m_listBoxCtl.Height);
		
			Visible	=
				Utilities.GetConfigVarBoolValue("MS_PRINTORGANIZER_SHOW_STATUSWINDOW", false);
		}

		public void	AddMessage(string message)
		{
			if (m_listBoxCtl == null) return;

			m_listBoxCtl.Items.Add(message);
			// Scrolls so the newest message is the top visible line; DoEvents then lets the list
			// repaint while long work keeps the UI thread busy.
			m_listBoxCtl.TopIndex = m_listBoxCtl.Items.Count - 1;
			Application.DoEvents();
		}

		public void	DisplayMessage(string message)
		{
			if (m_listBoxCtl == null) return;

			if (m_listBoxCtl.InvokeRequired == true)
			{
				// BeginInvoke queues the add without waiting, so a worker thread is not blocked by
				// the UI.
				m_listBoxCtl.BeginInvoke(new AddMessageDelegate(AddMessage), new object[]{message});
			}
			else
			{
				AddMessage(message);
			}
		}

		public void	DeleteContents()
		{
			if (m_listBoxCtl == null) return;
			m_listBoxCtl.Items.Clear();
		}
		#endregion

		#region Delegate void AddMessageDelegate(string message)

		private delegate void AddMessageDelegate(string message);
		
		#endregion
	}
}
