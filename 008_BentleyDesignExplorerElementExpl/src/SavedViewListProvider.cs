using Bentley.UI.Controls.WinForms;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.General;
using Bentley.Internal;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

using AddIn = Bentley.MicroStation.AddIn;
using IProvider = Bentley.MicroStation.General.IProvider;
using ILocalizer = Bentley.MicroStation.General.ILocalizer;
using ModelHandle = Bentley.Internal.MicroStation.ModelHandle;

using DgnModelRef = Bentley.Ustn.DgnModelRef;

namespace Bentley.DesignExplorer.ElementExplorer
{
	/// <summary>
	/// Provider suitable for sharing by applications that want to display the saved views
	/// for a file or a model <br></br>
	///   The tree this provider feeds looks like this: <br></br>
	///     Root <br></br>
	///     --+Header node <br></br>
	///     ----+Multiple saved view children <br></br>
	/// </summary>
	public class SavedViewListProvider : DgnProvider
	{
		private ModelHandle m_modelHandle;
		private bool m_suppressReload;
		private bool m_reloadPending;

		private NavigatorNode m_savedViewHeaderNode;
		private bool m_respondsToActiveModelChange;
		#region Public Constructor

		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="addIn">AddIn in whose name the provider is being created</param>
		/// <param name="nameIn">Name of provider so multiple provider instances can be
		/// handled in a multithreaded hosting addin (like ElementExplorer)</param>
		/// <param name="stringLocalizerIn">Provides access to the addin-specific devloc
		/// class created by ILocalizable.GetSectionLocalizer</param>
		/// <param name="modelHandleIn">AddIn-level model handle to the model whose saved
		/// views should be displayed in this provider</param>
		public SavedViewListProvider(AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn, ModelHandle modelHandleIn)
			:
			base(addIn, nameIn, stringLocalizerIn, "SavedView")
		{
			// Set true only after every step succeeds; otherwise the base is disposed in finally
			// and the exception propagates.
			bool restoreObjectStateValuesOnError = false;
			try
			{
				m_modelHandle = modelHandleIn;
				// Off by default, since this provider shows a single given model rather than
				// following the active one.
				this.RespondsToActiveModelChange = false;
				m_suppressReload = false;
				m_reloadPending = false;

				CreateElementRefRegistry();
				NavigatorTree navigatorTree = NavigatorTree;
				// The tree is rebuilt from the saved view header without restoring previous
				// expansion or selection.
				navigatorTree.RebuildExpansionOnReload = false;
				navigatorTree.RebuildSelectionOnReload = false;

				restoreObjectStateValuesOnError = true;
			}
			finally
			{
				if (!restoreObjectStateValuesOnError)
					base.Dispose(true);
			}
		}
		#endregion

		#region IDisposable Members

		private void ReleaseOnDispose()
		{
			// Disabling first removes event handlers before the owned model handle is disposed, so
			// no callback runs against a disposed handle.
			Disable();
			ModelHandle modelHandle = m_modelHandle;
			if (null != modelHandle)
				modelHandle.Dispose();
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseOnDispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		#endregion

		#region IProvider Members

		public override void Disable()
		{
			if (this.IsEnabled)
			{
				// Handlers are removed only when enabled, so a second Disable call leaves the
				// subscriptions untouched.
				base.Disable();
				AddIn.ElementChangedEvent -= new MicroStation.AddIn.ElementChangedEventHandler(ElementChangeCallback);
				AddIn.ElementUndoRedoEvent -= new MicroStation.AddIn.ElementUndoRedoEventHandler(UndoRedoCallback);
				AddIn.ModelChangedEvent -= new AddIn.ModelChangedEventHandler(ModelChangedCallback); 
				AddIn.NewDesignFileEvent -= new AddIn.NewDesignFileEventHandler(FileChangeCallback);
			}
		}

		public override void Reload()
		{
			// A disabled provider ignores reload requests entirely and does not record them as
			// pending.
			if (this.IsEnabled)
			{
				if (m_suppressReload)
				{
					// While suppressed, the request is kept as pending; nothing reloads it until
					// the suppression is lifted and Reload is called again.
					m_reloadPending = true;
				}
				else			// don't suppress
				{
					base.Reload();
					m_reloadPending = false;
				}
			}
		}
		#endregion

		#region Event Management

		private unsafe void ElementChangeCallback(AddIn addIn, AddIn.ElementChangedEventArgs eventArgsIn)
		{
			// The change kind is passed along but not used; every change is handled the same way.
			ChangeTrackUpdate(eventArgsIn.NewElement, (DgnModelRef*)eventArgsIn.OldModelRef, (IElementRef*)eventArgsIn.OldElementRef, eventArgsIn.Change);
		}

		private unsafe void UndoRedoCallback(AddIn addIn, AddIn.ElementUndoRedoEventArgs eventArgsIn)
		{
			ChangeTrackUpdate(eventArgsIn.NewElement, (DgnModelRef*)eventArgsIn.OldModelRef, (IElementRef*)eventArgsIn.OldElementRef, eventArgsIn.Change);
		}

		private void TreeSelectChangedCallback(object senderIn, NavigatorTreeEventArgs eventArgsIn)
		{
			if (null != ToolBoxHandler)
				ToolBoxHandler.SetProviderToolItemsEnableStatus(this);
		}

		#endregion

		#region ElementRef Registry Methods

		private unsafe void ChangeTrackUpdate(Bentley.Internal.MicroStation.Elements.Element newElementIn, DgnModelRef* oldModelRefIn, IElementRef* oldElementRefIn, AddIn.ChangeTrackKind changeTypeIn)
		{
			ChangeTrackUpdateForElement(newElementIn, oldModelRefIn, oldElementRefIn);
		}

		private unsafe void RemoveElement(int* positionOut, DgnModelRef* modelRefIn, IElementRef* elementRefIn)
		{
			NavigatorTree navigatorTree = NavigatorTree;
			// Search is limited to nodes under the saved view header.
			NavigatorNode navigatorNode = GetNavigatorNodeForElementRef(m_savedViewHeaderNode, elementRefIn);
			if (null != navigatorNode)
			{
				// The position output is optional; a null pointer skips reporting the removed
				// node's index.
				if (IntPtr.Zero != (IntPtr)positionOut)
				{
					*positionOut = navigatorNode.IndexUnderParent;
				}
				navigatorTree.RemoveNavigatorNode(navigatorNode);
			}
		}
		#endregion

		#region Navigator Node Management
		/// <summary>
		/// createSavedViewNode <br></br>
		///   Add a single saved view node to the tree under the appropriate header
		/// </summary>
		private NavigatorNode CreateNavigatorNodeForElement(NavigatorNode parentRefIn, Bentley.Internal.MicroStation.Elements.Element elementIn)
		{
			DgnNavigatorNodeCreatorManager dgnNavigatorNodeCreatorManager = DgnNavigatorNodeCreatorManager.Get();
			if (null == dgnNavigatorNodeCreatorManager)
			{
				return null;
			}
			// In this provider, the provider for the parent node happens to be the same as the provider for the child node
			// but this is not true in the general case.
			return dgnNavigatorNodeCreatorManager.CreateNavigatorNodeForElement(parentRefIn.Provider, elementIn);
		}
		#endregion

		#region Root Node Management
		/// <summary>
		/// Create the root that matches the startup state for this provider and parameters in
		/// case someone alters them while the provider is disabled
		/// </summary>
		public override unsafe NavigatorNode CreateRoot()
		{
			// Requires a non-null model handle; the header node becomes both root and the parent
			// used for element lookups.
			NavigatorNode root = new NavigatorNode(this, new NavSavedViewHeader((DgnModelRef*)m_modelHandle.LightWeightModelReference.DgnModelRefPtr));
			m_savedViewHeaderNode = root;
			return root;
		}
		#endregion

		#region Get/Set Methods
		/// <summary>
		/// Get/Set active model Handle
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
				// Reassigning the same handle does nothing, so it is not disposed while still in
				// use.
				if (ReferenceEquals(value, modelHandle))
					return;

				if (null != modelHandle)
					modelHandle.Dispose();

				m_modelHandle = value;
				// Reloads at once rather than scheduling, and the reload is skipped or deferred
				// when disabled or suppressed.
				this.Reload();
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

		#endregion
	}
}
