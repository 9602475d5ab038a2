using Bentley.UI.Controls.WinForms;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.General;
using Bentley.Internal.MicroStation.Elements;

using AddIn = Bentley.MicroStation.AddIn;
using IProvider = Bentley.MicroStation.General.IProvider;
using ILocalizer = Bentley.MicroStation.General.ILocalizer;
using ModelHandle = Bentley.Internal.MicroStation.ModelHandle;
using DesignExplorer = Bentley.DesignExplorer;
using DgnModelRef = Bentley.Ustn.DgnModelRef;

namespace Bentley.DesignExplorer.ElementExplorer
{
	/// <summary>
	/// Provider suitable for sharing by applications that want to display a list of named
	/// group for the current model
	///   The tree this provider feeds looks like this: <br></br>
	///     Root <br></br>
	///     --+Header node <br></br>
	///     ----+Multiple named group children
	/// </summary>
	public class NamedGroupListProvider : DgnProvider
	{
		#region Fields
		private ModelHandle m_modelHandle;
		private bool m_suppressReload;
		private bool m_reloadPending;
		private NavigatorNode m_namedGroupHeaderNode;
		private bool m_respondsToActiveModelChange;
		#endregion

		#region Constructor

		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="addIn">AddIn in whose name the provider is being created</param>
		/// <param name="nameIn">Name of provider so multiple provider instances can be
		/// handled in a multithreaded hosting addin (like ElementExplorer)</param>
		/// <param name="stringLocalizerIn">Provides access to the addin-specific devloc
		/// class created by ILocalizable.GetSectionLocalizer</param>
		/// <param name="modelHandleIn">AddIn-level model handle to the model whose named
		/// groups should be displayed in this provider</param>
		public NamedGroupListProvider(AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn, ModelHandle modelHandleIn)
			:
			base(addIn, nameIn, stringLocalizerIn, "NamedGroup")
		{
			// Set true only after all steps succeed; a throw leaves it false and the finally block
			// disposes the base.
			bool restoreObjectStateValuesOnError = false;
			try
			{
				m_modelHandle = modelHandleIn;
				// Off by default, because the provider is tied to the model handle it was given.
				this.RespondsToActiveModelChange = false;
				m_suppressReload = false;
				m_reloadPending = false;

				CreateElementRefRegistry();

				NavigatorTree navigatorTree = NavigatorTree;
				// Expansion and selection are not restored on reload, so the list is rebuilt fresh
				// from the named group header.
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

		private void DisableOnDispose()
		{
			// Removes the element, model and file subscriptions before the base releases the tree.
			Disable();
		}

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
				// On the finalizer path no handlers are removed; only the base cleanup runs.
				base.Dispose(false);
			}
		}

		#endregion

		#region IProvider Members

		/// <summary>
		/// This override is extended to remove the element, model and file event
		/// subscriptions of the provider.
		/// </summary>
		public override void Disable()
		{
			// Unsubscribes only when enabled, so repeated Disable calls are harmless.
			if (this.IsEnabled)
			{
				base.Disable();
				AddIn.ElementChangedEvent -= new MicroStation.AddIn.ElementChangedEventHandler(ElementChangeCallback);
				AddIn.ElementUndoRedoEvent -= new MicroStation.AddIn.ElementUndoRedoEventHandler(UndoRedoCallback);
				AddIn.ModelChangedEvent -= new AddIn.ModelChangedEventHandler(ModelChangedCallback); 
				AddIn.NewDesignFileEvent -= new AddIn.NewDesignFileEventHandler(FileChangeCallback);
			}
		}

		/// <summary>
		/// Reloads his tree because it has scheduled changes or the contents of the tree
		/// have been invalidated.  This method is overriden to stop reload if the provider
		/// and its tree are flagged as suppressed.  Setting this flag is a mechanism for
		/// limiting the proliferation of reload events that stem from doing multiple operations
		/// in a row.
		/// </summary>
		public override void Reload()
		{
			if (this.IsEnabled)
			{
				if (m_suppressReload)
				{
					// The request is remembered while suppressed; it is not replayed automatically
					// when suppression ends.
					m_reloadPending = true;
				}
				else
				{
					NavigatorTree navigatorTree = NavigatorTree;
					// Reloads the tree directly instead of going through the base Reload.
					navigatorTree.Reload();
					m_reloadPending = false;
				}
			}
		}
		#endregion

		#region Event Management

		private unsafe void ElementChangeCallback(AddIn addIn, AddIn.ElementChangedEventArgs eventArgsIn)
		{
			// The change kind is ignored downstream, so element changes and undo or redo are
			// handled alike.
			ChangeTrackUpdate(eventArgsIn.NewElement, (DgnModelRef*)eventArgsIn.OldModelRef, (IElementRef*)eventArgsIn.OldElementRef, eventArgsIn.Change);
		}

		private unsafe void UndoRedoCallback(AddIn addIn, AddIn.ElementUndoRedoEventArgs eventArgsIn)
		{
			ChangeTrackUpdate(eventArgsIn.NewElement, (DgnModelRef*)eventArgsIn.OldModelRef, (IElementRef*)eventArgsIn.OldElementRef, eventArgsIn.Change);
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
			// Lookup is restricted to nodes under the named group header.
			NavigatorNode navigatorNode = GetNavigatorNodeForElementRef(m_namedGroupHeaderNode, elementRefIn);
			if (null != navigatorNode)
			{
				// The index output is optional; a null pointer means the caller does not need the
				// removed node's position.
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
		/// createNamedGroupNode <br/>
		///   Add a single named group node to the tree under the appropriate header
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
		/// Create the root node that holds the named group header of the model, which knows
		/// how to create and manage the nodes under it
		/// </summary>
		public override unsafe NavigatorNode CreateRoot()
		{
			// Needs a non-null model handle; the header node serves as the root and the parent for
			// element lookups.
			NavigatorNode root = new NavigatorNode(this, new NavNamedGroupHeader((DgnModelRef*)m_modelHandle.LightWeightModelReference.DgnModelRefPtr));
			m_namedGroupHeaderNode = root;
			return root;
		}
		#endregion

		#region Get/Set Methods
		/// <summary>
		/// Get/Set presumptive active modelref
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
				if (ReferenceEquals(value, modelHandle))
					return;

				// This provider owns its handle and disposes the previous one when it is replaced;
				// reassigning the same handle is ignored above.
				if (null != modelHandle)
					modelHandle.Dispose();

				m_modelHandle = value;
				// Reloads right away, subject to the enabled and suppression checks in Reload.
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
