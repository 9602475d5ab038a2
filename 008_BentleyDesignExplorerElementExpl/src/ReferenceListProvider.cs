/*
 * Shows a model's reference attachments as nodes under a reference header root, and keeps the list
 * current as references come and go. A reference-attached event appends a node built from a new
 * ModelHandle over the attachment's model ref. A detached event looks the node up through
 * RegistryModelRef and removes it. Reload rebuilds through base.Reload while enabled, or marks a
 * pending reload while reloads are suppressed. Selection changes in this provider's own tree
 * update the toolbox item states. Disable unhooks every callback, and Dispose relies on it.
 */
using Bentley.UI.Controls.WinForms;
using System;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.DataEditor;
using Bentley.MicroStation.InteractiveTools;
using Bentley.MicroStation.Controls;
using Bentley.MicroStation.CommandPanel;
using Bentley.MicroStation.Elements;
using Bentley.Ustn;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.ElementHandlers;
using Bentley.Internal.MicroStation.Interfaces.MDL;
using Bentley.Interop.MicroStationDGN;
using DomainObjects = Bentley.Interop.DesignExplorer.DomainObjects;
using ECObjectsN = Bentley.Interop.ECObjectsN;

namespace Bentley.DesignExplorer.ElementExplorer
	{
	//=======================================================================================
	// @bsiclass
	//=======================================================================================
	public partial class ReferenceListProvider : DgnProvider
		{
		// *************************************************
		// private instance variables
		// *************************************************
		#region m_modelHandle Instance Members

		private Bentley.Internal.MicroStation.ModelHandle	m_modelHandle;

		#endregion

		/// <summary>
		/// While true, Reload sets m_reloadPending instead of rebuilding.
		/// </summary>
		private bool										m_suppressReload;
		/// <summary>
		/// Records a reload skipped under suppression; cleared after each real reload.
		/// </summary>
		private bool										m_reloadPending;
		/// <summary>
		/// Root node from the latest CreateRoot call.
		/// </summary>
		private NavigatorNode								m_referenceHeaderNode;
		/// <summary>
		/// Only stored here; the constructor sets it to false.
		/// </summary>
		private bool										m_respondsToActiveModelChange;

		// *************************************************
		// private instance constructors/destructors
		// *************************************************
		#region ReferenceListProvider Instance Constructor/Destructor

		public ReferenceListProvider (Bentley.MicroStation.AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn,
			Bentley.Internal.MicroStation.ModelHandle modelHandleIn)
			: base (addIn, nameIn, stringLocalizerIn)
			{
			// If any step throws, the finally block disposes the partly built provider and the
			// exception propagates.
			bool finished = false;
			try
				{
				m_modelHandle = modelHandleIn;
				this.RespondsToActiveModelChange = false;
				m_suppressReload = false;
				m_reloadPending = false;

				// Create the registry.
				this.CreateElementRefRegistry ();
				// RemoveReferenceAttachment finds attachment nodes by model ref through
				// RegistryModelRef, alongside the element ref registry.
				this.CreateModelRefRegistry ();

				// We override these tree properties to ensure the tree is 
				// not expanded/reset/etc along with the update.
				this.NavigatorTree.RebuildExpansionOnReload = false;
				this.NavigatorTree.RebuildSelectionOnReload = false;

				finished = true;
				}
			finally
				{
				if (!finished)
					this.Dispose (true);
				}
			}

		#endregion

		/// <summary>
		/// Only unhooks events; the owned model handle is disposed only when ModelHandle is
		/// replaced.
		/// </summary>
		private void MakeSureEventTrackingIsOff ()
			{
			Disable ();
			}

		#region Instance Methods for ReferenceListProvider

		public override void Disable ()
			{
			// Nothing is removed when already disabled, so the -= calls run at most once per
			// enabled period.
			if (this.IsEnabled)
				{
				this.AddIn.ModelChangedEvent						-= new AddIn.ModelChangedEventHandler (ModelChangedCallback);
				this.AddIn.ReferenceAttachedEvent					-= new AddIn.ReferenceAttachedEventHandler (ReferenceAttachedCallback);
				this.AddIn.ReferenceDetachedEvent					-= new AddIn.ReferenceDetachedEventHandler (ReferenceDetachedCallback);
				this.AddIn.NewDesignFileEvent						-= new AddIn.NewDesignFileEventHandler (FileChangeCallback);	

				// This handler sits on this provider's own tree, not on a controller's.
				this.NavigatorTree.SelectChanged -= new NavigatorTreeEventHandler (TreeSelectChangedCallback);

				base.Disable ();
				}
			}

		/// <summary>
		/// Disabled: no effect and no pending flag. Suppressed: only m_reloadPending is set.
		/// Otherwise base.Reload rebuilds the model and the flag is cleared.
		/// </summary>
		public override void Reload ()
			{
			if (this.IsEnabled)
				{
				if (m_suppressReload)
					m_reloadPending = true;
				else
					{
					// Rebuild this model.
					base.Reload ();

					// We no longer need to reload.
					m_reloadPending = false;
					}
				}
			}
			
		#endregion

		#region Event Callbacks for ReferenceListProvider

		private void ReferenceAttachedCallback (
			Bentley.MicroStation.AddIn		addIn,
			AddIn.ReferenceAttachedEventArgs	eventArgsIn
		)
			{
			// Position -1 is passed for the new node.
			AddReferenceAttachment (eventArgsIn.ReferenceAttachment, -1);
			}

		unsafe private void ReferenceDetachedCallback (
			Bentley.MicroStation.AddIn		addIn,
			AddIn.ReferenceDetachedEventArgs	eventArgsIn
		)
			{
			// A null position pointer means the removed node's index is not reported.
			this.RemoveReferenceAttachment (null, eventArgsIn.ReferenceAttachment);
			}

		private void TreeSelectChangedCallback (
			Object							senderIn,
			NavigatorTreeEventArgs			eventArgsIn
		)
			{
			unsafe
				{
				DgnModelRef* modelRef = Module1.mdlModelRef_getActive ();
				}

			// Lets the toolbox re-evaluate which of this provider's tools apply to the new
			// selection; with no handler, nothing happens.
			if (null != this.ToolBoxHandler)
				this.ToolBoxHandler.SetProviderToolItemsEnableStatus (this);
			}
			
		#endregion

		#region Navigator Node O/S Methods for ReferenceListProvider

		/// <summary>
		/// Returns null without changes when the tree has no root. The attachment's model ref is
		/// wrapped in a new ModelHandle with false as its second argument, and the resulting node
		/// is inserted at positionIn.
		/// </summary>
		unsafe private NavigatorNode AddReferenceAttachment (
			Bentley.Internal.MicroStation.ReferenceAttachment	referenceAttachmentIn,
			int								positionIn
		)
			{
			NavigatorNode					referenceAttachmentNode, parent;

			NavigatorTree tree = this.NavigatorTree;
			parent = tree.RootNavigatorNode;
			if (null == parent)
				return null;

			Bentley.Internal.MicroStation.ModelHandle modelHandle = new Bentley.Internal.MicroStation.ModelHandle (referenceAttachmentIn.DgnModelRefPtr, false);
			referenceAttachmentNode = CreateNavigatorNodeForModelHandle (this, modelHandle);
				
			if (null != referenceAttachmentNode)
				tree.AddNavigatorNode
				(
					this,
					parent,
					referenceAttachmentNode,
					positionIn
				);
			
			return referenceAttachmentNode;
			}

		unsafe private void RemoveReferenceAttachment
		(
			int*							positionOut,
			Bentley.Internal.MicroStation.ReferenceAttachment	referenceAttachmentIn
		)
			{
			NavigatorNode					referenceAttachmentNode;

			NavigatorTree tree = this.NavigatorTree;
			// If no node is registered for this model ref, nothing is removed and *positionOut is
			// left untouched.
			referenceAttachmentNode = RegistryModelRef.GetNode ((DgnModelRef*) referenceAttachmentIn.DgnModelRefPtr);

			if (null != referenceAttachmentNode)
				{
				// The index is read before RemoveNavigatorNode, while the node is still under its
				// parent.
				if (IntPtr.Zero != (IntPtr) positionOut)
					*positionOut = referenceAttachmentNode.IndexUnderParent;

				tree.RemoveNavigatorNode
				(
					referenceAttachmentNode
				);
				}
			}

		#endregion

		/// <summary>
		/// Returns null when no node creator manager exists; the node is made for the parent node's
		/// provider.
		/// </summary>
		private NavigatorNode CreateNavigatorNodeForElement (NavigatorNode parentRefIn, Bentley.Internal.MicroStation.Elements.Element elementIn)
			{
			DgnNavigatorNodeCreatorManager	nodeCreator = DgnNavigatorNodeCreatorManager.Get ();
			
			if (null == nodeCreator)
				return null;
				
			return nodeCreator.CreateNavigatorNodeForElement (parentRefIn.Provider, elementIn);
			}

		#region Instance Property Getters/Setters for ReferenceListProvider

		public override NavigatorNode CreateRoot ()
			{
			// A null m_modelHandle is passed on to NavReferenceHeader unchecked.
			NavigatorNode rootNode = new NavigatorNode (this, new NavReferenceHeader (m_modelHandle));
			m_referenceHeaderNode = rootNode;

			return rootNode;
			}

		public Bentley.Internal.MicroStation.ModelHandle ModelHandle
			{
			get
				{
				return m_modelHandle;
				}

			set
				{
				// A different handle replaces the old one, which is disposed first, so the
				// provider owns whatever is assigned; then Reload runs under its usual enabled and
				// suppression rules.
				Bentley.Internal.MicroStation.ModelHandle oldHandle = m_modelHandle;
				if (value != oldHandle)
					{
					if (null != oldHandle)
						oldHandle.Dispose ();

					m_modelHandle = value;

					// Reload now, only if we are not hidden.
					Reload ();
					}
				}
			}

		public bool RespondsToActiveModelChange
			{
			get
				{
				return m_respondsToActiveModelChange;
				}

			set
				{
				m_respondsToActiveModelChange = value;
				}
			}

		#endregion

		// *************************************************
		// protected methods overridden from DgnProvider
		// *************************************************
		#region Method overrides to DgnProvider

		protected override void Dispose (bool disposing)
			{
			// Call our base class to make sure we clean up properly
			if (disposing)
				try
					{
					// Make sure we aren't tracking events.
					this.MakeSureEventTrackingIsOff ();
					}
				finally
					{
					// The try/finally makes base disposal run even if Disable throws.
					base.Dispose (true);
					}
			else
				base.Dispose (false);
			}
			
		#endregion
		}

	}
