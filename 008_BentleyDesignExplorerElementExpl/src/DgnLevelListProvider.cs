/*
 * Shows the levels of a single model as a navigator tree, and can switch that model to follow
 * selection in another provider's tree, the controller. EnableEventTracking hooks file and level
 * events, and also the controller tree's selection events when a controller is set. Those
 * selection callbacks pass nodes to ReloadForNavigatorNodes. It takes a model handle from the
 * first node's domain adapter and assigns it to ModelHandle, whose setter reloads only when the
 * handle differs. CreateRoot then builds a level header root from the current handle. The
 * m_inTreeSelectChange flag pairs SelectChanging with SelectChanged, so the separate
 * Clear/Add/Remove events are ignored during a full change.
 */
using Bentley.UI.Controls.WinForms;
using System;
using System.Collections.Generic;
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

namespace Bentley.DesignExplorer.ElementExplorer
	{
	//=======================================================================================
	// @bsiclass
	//=======================================================================================
	public partial class DgnLevelListProvider : DgnProvider
		{
		// *************************************************
		// private instance variables
		// *************************************************
		#region m_modelHandle Instance Members

		private Bentley.Internal.MicroStation.ModelHandle	m_modelHandle;

		#endregion

		/// <summary>
		/// Keeps subscribing idempotent: EnableEventTracking and DisableEventTracking flip it, so
		/// every += is matched by exactly one -=.
		/// </summary>
		private bool											m_eventTrackingEnabled;
		/// <summary>
		/// Set by CreateRoot to the most recently built root node.
		/// </summary>
		private NavigatorNode									m_levelHeaderNode;
		/// <summary>
		/// Provider whose tree selection decides which model this tree shows; while null, no
		/// controller selection events are hooked.
		/// </summary>
		private INavigatorTreeProvider							m_controllerProvider;
		/// <summary>
		/// True from the controller's SelectChanging until its SelectChanged; while set, the Clear,
		/// Add and Remove callbacks do nothing.
		/// </summary>
		private bool											m_inTreeSelectChange = false;

		// *************************************************
		// private instance constructors/destructors
		// *************************************************
		#region DgnLevelListProvider Instance Constructor/Destructor

		public DgnLevelListProvider (Bentley.MicroStation.AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn,
			Bentley.Internal.MicroStation.ModelHandle modelHandleIn)
			: base (addIn, nameIn, stringLocalizerIn)
			{
			// If any step below throws, finished stays false, the finally block disposes the
			// half-built provider, and the exception still propagates to the caller.
			bool finished = false;
			try
				{
				m_modelHandle = modelHandleIn;
				m_eventTrackingEnabled = false;

				// Create the registry.
				CreateModelIDRegistry ();

				// We override these tree properties to ensure the tree is 
				// not expanded/reset/etc along with the update.
				this.NavigatorTree.RebuildExpansionOnReload = false;
				// Keeps the user's expansion and selection from being rebuilt each time a new
				// model handle triggers a reload.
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

		#region Instance Methods for DgnLevelListProvider

		/// <summary>
		/// Dispose calls this; it only drops subscriptions and leaves the tree in place.
		/// </summary>
		private void MakeSureEventTrackingIsOff ()
			{
			DisableEventTracking ();
			}

		public override void Enable ()
			{
			// Tracking is turned on before base.Enable; a second call while already enabled
			// changes nothing.
			if (!IsEnabled)
				{
				EnableEventTracking ();
				base.Enable ();
				}
			}

		public override void Disable ()
			{
			// Only the base state changes here; subscriptions made by EnableEventTracking stay
			// until Unload or Dispose removes them.
			base.Disable ();
			}

		/// <summary>
		/// Drops all subscriptions first, so no callback can reach the tree after it is deleted.
		/// </summary>
		private void Unload ()
			{
			DisableEventTracking ();
			DeleteNavigatorTree ();
			}
		
		/// <summary>
		/// When the provider is not enabled, the provider unloads. Before a design file closes,
		/// ModelHandle is set to null; that triggers Reload, and CreateRoot then returns null, so
		/// the tree empties. Other WhenCode values are ignored.
		/// </summary>
		private void FileChangeCallback (
			Bentley.MicroStation.AddIn		addIn,
			AddIn.NewDesignFileEventArgs	eventArgsIn
		)
			{
			// Just in case something went wrong..
			if (!IsEnabled)
				Unload ();
			else if (AddIn.NewDesignFileEventArgs.When.BeforeDesignFileClose == eventArgsIn.WhenCode)
				// Hang on to it anyway, but with no data.
				ModelHandle = null;
			}

		#endregion

		#region Event Callbacks for DgnLevelListProvider

		private void EnableEventTracking ()
			{
			if (!m_eventTrackingEnabled)
				{
				// The -= calls in DisableEventTracking use new delegates; C# delegate equality on
				// target and method still lets them remove these.
				this.AddIn.NewDesignFileEvent				+= new AddIn.NewDesignFileEventHandler (FileChangeCallback);
				this.AddIn.LevelChangeEvent					+= new AddIn.LevelChangeEventHandler (LevelChangeCallback);

				// Hooks the controller only if one is already set; otherwise the
				// ControllerTreeProvider setter hooks it later.
				this.EnableControllerProviderTracking ();

				m_eventTrackingEnabled = true;
				}
			}

		private void DisableEventTracking ()
			{
			if (m_eventTrackingEnabled)
				{
				this.AddIn.NewDesignFileEvent				-= new AddIn.NewDesignFileEventHandler (FileChangeCallback);
				this.AddIn.LevelChangeEvent					-= new AddIn.LevelChangeEventHandler (LevelChangeCallback);

				this.DisableControllerProviderTracking ();

				m_eventTrackingEnabled = false;
				}
			}

		/// <summary>
		/// Subscribes to the five selection events of the controller's tree; a null controller
		/// leaves nothing hooked.
		/// </summary>
		private void EnableControllerProviderTracking ()
			{
			if (null != m_controllerProvider)
				{
				NavigatorTree tree = m_controllerProvider.NavigatorTree;
				tree.SelectChanging							+= new NavigatorTreeEventHandler (TreeSelectChangingCallback);
				tree.SelectChanged							+= new NavigatorTreeEventHandler (TreeSelectChangedCallback);
				tree.SelectClear							+= new NavigatorTreeEventHandler (TreeSelectClearCallback);
				tree.SelectAdd								+= new NavigatorTreeEventHandler (TreeSelectAddCallback);
				tree.SelectRemove							+= new NavigatorTreeEventHandler (TreeSelectRemoveCallback);
				}
			}

		private void DisableControllerProviderTracking ()
			{
			if (null != m_controllerProvider)
				{
				NavigatorTree tree = m_controllerProvider.NavigatorTree;
				tree.SelectChanging							-= new NavigatorTreeEventHandler (TreeSelectChangingCallback);
				tree.SelectChanged							-= new NavigatorTreeEventHandler (TreeSelectChangedCallback);
				tree.SelectClear							-= new NavigatorTreeEventHandler (TreeSelectClearCallback);
				tree.SelectAdd								-= new NavigatorTreeEventHandler (TreeSelectAddCallback);
				tree.SelectRemove							-= new NavigatorTreeEventHandler (TreeSelectRemoveCallback);
				}
			}
			
		private void TreeSelectChangingCallback (
			Object							senderIn,
			NavigatorTreeEventArgs			eventArgsIn
		)
			{
			// Marks the start of a full selection change, so the individual Clear/Add/Remove
			// events that follow are skipped.
			m_inTreeSelectChange = true;
			}
			
		private void TreeSelectChangedCallback (
			Object							senderIn,
			NavigatorTreeEventArgs			eventArgsIn
		)
			{
			// This event is sent to indicate that we have finished.
			if (m_inTreeSelectChange)
				{
				// Null event args give a null list, which ReloadForNavigatorNodes treats as
				// nothing to do.
				List<NavigatorNode> nodes = (null == eventArgsIn) ? null : eventArgsIn.Nodes;

				ReloadForNavigatorNodes (nodes);

				m_inTreeSelectChange = false;
				}
			}

		/// <summary>
		/// ReloadForNavigatorNodes returns at once on null, so clearing the controller's selection
		/// leaves the current model shown.
		/// </summary>
		private void TreeSelectClearCallback (
			Object							senderIn,
			NavigatorTreeEventArgs			eventArgsIn
		)
			{
			// The Changed events may be bypassed.
			if (!m_inTreeSelectChange)
				ReloadForNavigatorNodes (null);
			}

		private void TreeSelectAddCallback (
			Object							senderIn,
			NavigatorTreeEventArgs			eventArgsIn
		)
			{
			// The Changed events may be bypassed.
			if (!m_inTreeSelectChange)
				{
				// Only the first of the added nodes will decide the model.
				List<NavigatorNode> nodes = (null == eventArgsIn) ? null : eventArgsIn.Nodes;

				ReloadForNavigatorNodes (nodes);
				}
			}

		private void TreeSelectRemoveCallback (
			Object							senderIn,
			NavigatorTreeEventArgs			eventArgsIn
		)
			{
			// The Changed events may be bypassed.
			if (!m_inTreeSelectChange)
				{
				NavigatorTree source = senderIn as NavigatorTree;

				// Uses the sender's remaining selection rather than the removed nodes; once
				// nothing is left selected, the empty list leaves the model unchanged.
				ReloadForNavigatorNodes (source.GetSelectedNavigatorNodes ());
				}
			}
			
		/// <summary>
		/// Empty or null input changes nothing. Only the first node counts: if two attachments A
		/// and B arrive, A's model is shown. If its adapter is neither a NavReferenceHeader nor a
		/// NavAttachment, the model stays as it was.
		/// </summary>
		private void ReloadForNavigatorNodes (
			List<NavigatorNode>				nodesIn
		)
			{
			if (null != nodesIn && nodesIn.Count > 0)
				{
				NavigatorNode firstNode = nodesIn [0];
				Bentley.Internal.MicroStation.ModelHandle modelHandle = null;
				Object domainAdapter = firstNode.DomainAdapter;

				NavReferenceHeader navReferenceHeader = domainAdapter as NavReferenceHeader;
				if (null != navReferenceHeader)
					modelHandle = navReferenceHeader.ModelHandle;

				NavAttachment navAttachment = domainAdapter as NavAttachment;
				// If both casts succeeded, the attachment's handle would win because it is
				// assigned last.
				if (null != navAttachment)
					modelHandle = navAttachment.ModelHandle;

				if (null != modelHandle)
					{
					// Just set it and if it's different, reload.
					this.ModelHandle = modelHandle;
					}
				}
			}
			
		#endregion

		#region Navigator Node O/S Functions for DgnLevelListProvider

		/// <summary>
		/// Returns null without adding anything when there is no tree or no root; the new node is
		/// added under the root with position -1.
		/// </summary>
		unsafe private NavigatorNode AddModel (
			DgnModelRef*					modelRefIn
		)
			{
			NavigatorNode						modelNavigatorNode = null;

			NavigatorTree tree = this.NavigatorTree;
			if (null == tree)
				return null;

			NavigatorNode parent = tree.RootNavigatorNode;
			if (null == parent)
				return null;

			modelNavigatorNode = CreateNavigatorNodeForModelRef (this, modelRefIn);

			if (null != modelNavigatorNode)
				tree.AddNavigatorNode
				(
					this,
					parent,
					modelNavigatorNode,
					-1
				);

			return modelNavigatorNode;
			}

		#endregion
		#region Instance Property Getters/Setters for DgnLevelListProvider

		/// <summary>
		/// The setter compares with != and reloads only on a change, so reassigning the same handle
		/// costs nothing; null is allowed and empties the tree.
		/// </summary>
		private Bentley.Internal.MicroStation.ModelHandle ModelHandle
			{
			get
				{
				return m_modelHandle;
				}

			set
				{
				if (value != m_modelHandle)
					{
					m_modelHandle = value;

					// Reload now, only if we are not hidden.
					this.Reload ();
					}
				}
			}

		/// <summary>
		/// Unhooks the old controller first, then hooks the new one only while tracking is on;
		/// assigning null just unhooks.
		/// </summary>
		public INavigatorTreeProvider ControllerTreeProvider
			{
			set
				{
				// Turn off our so changes to the controller don't affect us (and
				// aren't inefficiently shown in our tree).
				this.DisableControllerProviderTracking ();

				m_controllerProvider = value;

				if (m_eventTrackingEnabled)
					EnableControllerProviderTracking ();
				}
			}

		#endregion

		// *************************************************
		// protected methods overridden from DgnProvider
		// *************************************************
		#region Method overrides to DgnProvider

		public override unsafe NavigatorNode CreateRoot ()
			{
			NavLevelHeader					root;
			// With no handle there is no root, so the tree stays empty.
			Bentley.Internal.MicroStation.ModelHandle modelHandle = m_modelHandle;

			if (null == modelHandle)
				return null;

			// The root adapter wraps the raw DgnModelRef pointer of the handle's lightweight model
			// reference.
			root = new NavLevelHeader ((DgnModelRef*) modelHandle.LightWeightModelReference.DgnModelRefPtr);

			NavigatorNode						rootNode = new NavigatorNode (this, root);

			m_levelHeaderNode = rootNode;

			return rootNode;
			}

		public override bool DoesAllowChildren (NavigatorNode nodeIn)
			{
			// The as cast binds before ==, so only nodes whose adapter is a NavModel are leaves;
			// any other adapter, or a null one, may have children.
			return null == nodeIn.DomainAdapter as NavModel;
			}
		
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
					// The try/finally makes base disposal run even if unhooking events throws.
					base.Dispose (true);
					}
			else
				base.Dispose (false);
			}
			
		#endregion
		}

	}
