using LightWeightModelReference = Bentley.Internal.MicroStation.ModelReference;
using Bentley.UI.Controls.WinForms;
using System.Runtime.InteropServices;

using Bentley.MicroStation;
using Bentley.MicroStation.General;
using Bentley.Internal.MicroStation;

using AddIn = Bentley.MicroStation.AddIn;
using ILocalizer = Bentley.MicroStation.General.ILocalizer;
using IProvider = Bentley.MicroStation.General.IProvider;
using ModelHandle = Bentley.Internal.MicroStation.ModelHandle;

namespace Bentley.DesignExplorer.ElementExplorer
{
	/// <summary>
	/// File Navigator tree provider.
	/// </summary>
	public class DgnModelProvider : DgnFileProvider
	{
		#region Data Members

		/// <summary>
		/// Handle of model whose contents are displayed within the tree.
		/// </summary>
		private ModelHandle m_modelHandle;

		/// <summary>
		/// Private flag that gets set while tree is changing a selection set so that we
		/// can stop the selection set from being changed back by a notification driven
		/// reload.
		/// </summary>
		private bool m_suppressReload;

		/// <summary>
		/// Private flag used internally to flag a reload when the reload is required while
		/// the reload is suppressed.
		/// </summary>
		private bool m_reloadPending;

		/// <summary>
		/// Private member data that is used as a flag to keep track of when we are clearing
		/// the tree because of a model reference change.
		/// </summary>
		private bool m_modelReferenceChanging;

		/// <summary>
		/// Private flag that is set while the tree is changing its selection. We
		/// notify the navigator's tool box of selection changes with a coarser granularity
		/// than the actual notification of change in the tree's selection.
		/// </summary>
		private bool m_inTreeSelectChange;

		private bool m_respondsToActiveModelChange;
		private bool m_respondsToSelectedViewChange;

		#endregion


		/// <summary>
		/// The model handle is passed to the base as null and supplied here, so the file object is
		/// taken from the handle rather than from the base constructor.
		/// </summary>
		public DgnModelProvider(AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn, ModelHandle modelHandleIn)
			: base(addIn, nameIn, stringLocalizerIn, null)
		{
			m_modelHandle = modelHandleIn;

			// Set to true only after every assignment succeeds; if any step throws, the finally
			// block disposes the base so a half-built provider never holds subscriptions.
			bool restoreObjectToStartState = false;
			try
			{
				ModelHandle modelHandle = m_modelHandle;
				// A null handle is allowed, and then the file object is left as the base set it.
				if (null != modelHandle)
				{
					this.DgnFileObject = modelHandle.DgnFileObject;
				}

				// Initialize those parameters that don't get initialized in the base class
				// constructor.
				this.RespondsToActiveModelChange = true;
				this.RespondsToSelectedViewChange = false;

				m_suppressReload = false;
				m_reloadPending = false;
				// File-wide categories are hidden and only model-level content is shown, since
				// this tree lists one model's contents.
				this.ShowModels = false;
				this.ShowFileLevels = false;
				this.ShowTextStyles = false;
				this.ShowDimStyles = false;
				this.ShowSharedCellDefs = false;
				this.ShowTagSetDefs = false;
				this.ShowRasters = false;
				this.ShowPointClouds = false;
				this.ShowModelLevels = true;
				this.OrganizeModelLevelsByHeader = true;
				this.ShowAttachments = true;
				this.ShowNestedAttachments = true;
				this.OrganizeAttachmentsByHeader = true;
				this.ShowElements = true;
				this.OrganizeElementsByHeader = true;
				this.ShowSavedViews = true;
				this.OrganizeSavedViewsByHeader = true;
				this.ShowNamedGroups = true;
				this.ShowNamedGroupElements = true;
				this.OrganizeNamedGroupsByHeader = true;

				restoreObjectToStartState = true;
			}
			finally
			{
				// Runs only when the try block threw before its last line; the exception still
				// propagates after the base is disposed.
				if (!restoreObjectToStartState)
					base.Dispose(true);
			}
		}


		private void DisableOnDispose()
		{
			Disable();
		}
		private void DisableOnFinalize()
		{
			Disable();
		}
		#region Reload Methods
		/// <summary>
		/// While reloads are suppressed, the request is only recorded in m_reloadPending; the
		/// caller must clear the suppression and reload again, or the tree stays stale.
		/// </summary>
		public override void Reload()
		{
			if (m_suppressReload)
			{
				m_reloadPending = true;
			}
			else			// don't suppress
			{
				base.Reload();
				// Selection is synchronized only when enabled, and only then is the pending flag
				// cleared, so a reload on a disabled provider leaves a pending request in place.
				if (this.IsEnabled)
				{
					SynchToSelectionSet();
					m_reloadPending = false;
				}
			}
		}
		#endregion


		#region Event Response Methods

			/// <summary>
			/// Subscribed only when RespondsToSelectedViewChange is true at enable time.
			/// </summary>
			private void SelectedViewChangeCallback(AddIn addIn, AddIn.SelectedViewChangeEventArgs eventArgsIn)
			{
				ScheduleRefresh(false);
			}

		#endregion


		#region Event Management
		public override void EnableEventTracking()
		{
			base.EnableEventTracking();

			// Subscription uses the value of RespondsToSelectedViewChange at this moment; changing
			// it while enabled means the later unsubscribe may not match this subscribe.
			AddIn.NewDesignFileEvent += new AddIn.NewDesignFileEventHandler(FileChangeCallback);
			AddIn.ModelChangedEvent += new AddIn.ModelChangedEventHandler(ModelChangedCallback);

			//  See comment in property documentation for why only some providers use this event
			if (RespondsToSelectedViewChange)
			{
				AddIn.SelectedViewChangeEvent += new AddIn.SelectedViewChangeEventHandler(SelectedViewChangeCallback);
			}
		}

		public override void DisableEventTracking()
		{
			base.DisableEventTracking();

			// Handlers are removed by delegate equality, so each removal must name the same method
			// and target that was added.
			AddIn.NewDesignFileEvent -= new AddIn.NewDesignFileEventHandler(FileChangeCallback);
			AddIn.ModelChangedEvent -= new AddIn.ModelChangedEventHandler(ModelChangedCallback);

			if (RespondsToSelectedViewChange)
			{
				AddIn.SelectedViewChangeEvent -= new AddIn.SelectedViewChangeEventHandler(SelectedViewChangeCallback);
			}
		}
		#endregion


		#region ClearEverything Methods
		/// <summary>
		/// Create the root that matches the startup state for this provider and parameters in
		/// case someone alters them while the provider is disabled
		/// </summary>
		public override NavigatorNode CreateRoot()
		{
			// A provider that follows the active model shows the model active now.
			if (m_respondsToActiveModelChange)
				m_modelHandle = new ModelHandle(LightWeightModelReference.Active);

			DgnNavigatorNodeCreatorManager dgnNavigatorNodeCreatorManager = DgnNavigatorNodeCreatorManager.Get();
			// Returns null when no node creator manager is registered, leaving the tree without a
			// root.
			return (null != dgnNavigatorNodeCreatorManager)
				? dgnNavigatorNodeCreatorManager.CreateNavigatorNodeForModel(this, m_modelHandle)
				: null;
		}
		#endregion


		#region Get/Set Methods

		// This property is common to several modeless providers, but has no analog in either the
		// root class or the other derived classes.  We want to be able to access it generically
		// in several code base areas, so I added it as a read/write many place.
		public bool ShowCheckBoxes
		{ 
			get 
			{
				NavigatorTree navigatorTree = NavigatorTree;
				// Reads false when no tree exists yet, and a write is silently dropped in that
				// case.
				return (null == navigatorTree) ? false : navigatorTree.TreeView.CheckBoxes;
			}
			set 
			{
				NavigatorTree navigatorTree = NavigatorTree;
				if (null != navigatorTree)
				{
					navigatorTree.TreeView.CheckBoxes = value;
				}
			}
		}

		/// <summary>
		/// Access to ModelHandle whose contents are currently being displayed by the UI for this
		/// provider.
		/// </summary>
		public ModelHandle ModelHandle
		{
			get
			{
				return m_modelHandle;
			}
			set
			{
				ModelHandle modelHandle = m_modelHandle;
				// Assigning the handle already held is a no-op, so the current handle is not
				// disposed out from under the caller.
				if (ReferenceEquals(value, modelHandle))
					return;

				if (null != modelHandle)
				{
					// The tree is cleared before the old handle is disposed, so no node still
					// refers to a disposed model during clearing.
					this.Clear();
					// This provider owns the handle it holds: replacing it disposes the old one,
					// and callers must not use it afterwards.
					modelHandle.Dispose();
				}
				m_modelHandle = value;
				// The reload is scheduled rather than run immediately, so several property changes
				// in a row cause one reload.
				ScheduleReload();
			}
		}

		/// <summary>
		/// Control that indicates whether the provider will change based on the user changing
		/// the Active model.  If so, it will automatically reload.  This is not available
		/// from the common base class because the DgnFileProviderTool wants its
		/// own model status notifications to drive the reload for those providers
		/// that are associated with a single model (like views and meta providers)
		/// </summary>
		public bool RespondsToActiveModelChange
		{
			get
			{
				return this.m_respondsToActiveModelChange;
			}
			set
			{
				this.m_respondsToActiveModelChange = value;
			}
		}

		/// <summary>
		/// Virtual function that determines whether provider reload itself when the view
		/// selection status changes in a case where such changes matter.  This is done because
		/// the a few, not all, providers implement this behavior and placing it in the root
		/// class would result in timing issues with some providers that do not implement it,
		/// potentially causing them to be cleared whenever the selection is changed.
		/// </summary>
		public bool RespondsToSelectedViewChange
		{
			get
			{
				return this.m_respondsToSelectedViewChange;
			}
			set
			{
				this.m_respondsToSelectedViewChange = value;
			}
		}
		#endregion


		#region Selection Methods
		public override void SynchToSelectionSet()
		{
			ModelHandle modelHandle = m_modelHandle;
			if (null != modelHandle)
			{
				LightWeightModelReference modelReference = modelHandle.LightWeightModelReference;
				// The tree follows the selection set only for the active model; for any other
				// model the selection is left untouched.
				if (modelReference.IsActive)
				{
					_SynchToSelectionSet();
				}
			}
		}
		#endregion


		/// <summary>
		/// Disabling happens before the base disposal on both paths, and the finally blocks make
		/// sure the base is disposed even if disabling throws.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisableOnDispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					DisableOnFinalize();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
