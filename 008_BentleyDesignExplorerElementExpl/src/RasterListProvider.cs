/*
 * Shows the raster header of one model as a navigator tree and owns the model handle it is given.
 * Assigning a different handle to ModelHandle disposes the old one and then calls Reload. Reload
 * acts only while enabled, and while m_suppressReload is set it just records a pending reload.
 * Disable unhooks the model-changed and file-change callbacks. Dispose calls Disable, then
 * disposes the current handle before base disposal.
 */
using Bentley.UI.Controls.WinForms;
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
using ECObjectsN = Bentley.Interop.ECObjectsN;
using DomainObjects = Bentley.Interop.DesignExplorer.DomainObjects;

namespace Bentley.DesignExplorer.ElementExplorer
	{
	//=======================================================================================
	// @bsiclass
	//=======================================================================================
	public partial class RasterListProvider : DgnProvider
		{
		// *************************************************
		// private instance variables
		// *************************************************
		#region m_modelHandle Instance Members

		private Bentley.Internal.MicroStation.ModelHandle	m_modelHandle;

		#endregion

		/// <summary>
		/// While true, Reload sets m_reloadPending instead of rebuilding the tree.
		/// </summary>
		private bool										m_suppressReload;
		/// <summary>
		/// Set when a reload was skipped because reloads were suppressed; cleared after each real
		/// rebuild.
		/// </summary>
		private bool										m_reloadPending;
		/// <summary>
		/// Root node from the latest CreateRoot call.
		/// </summary>
		private NavigatorNode								m_rasterHeaderNode;
		/// <summary>
		/// Only stored here; the constructor sets it to false.
		/// </summary>
		private bool										m_respondsToActiveModelChange;

		// *************************************************
		// private instance constructors/destructors
		// *************************************************
		#region RasterListProvider Instance Constructor/Destructor

		public RasterListProvider (Bentley.MicroStation.AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn,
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
				CreateElementRefRegistry ();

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
		/// Disables first, then disposes the owned handle; the field keeps the disposed handle.
		/// </summary>
		private void MakeSureEventTrackingIsOff ()
			{
			Disable ();

			Bentley.Internal.MicroStation.ModelHandle modelHandle = m_modelHandle;
			if (null != modelHandle)
				modelHandle.Dispose ();
			}

		#region Instance Methods for RasterListProvider

		public override void Disable ()
			{
			// Calling this again while disabled is a no-op, so the -= calls never run twice.
			if (this.IsEnabled)
				{
				this.AddIn.ModelChangedEvent						-= new AddIn.ModelChangedEventHandler (ModelChangedCallback);
				this.AddIn.NewDesignFileEvent						-= new AddIn.NewDesignFileEventHandler (FileChangeCallback);	
				base.Disable ();
				}
			}

		/// <summary>
		/// When disabled, nothing happens, and no pending flag is set either. Example: enabled with
		/// suppression on, Reload only sets m_reloadPending; with suppression off, it rebuilds the
		/// tree and clears the flag.
		/// </summary>
		public override void Reload ()
			{
			if (this.IsEnabled)
				{
				if (m_suppressReload)
					m_reloadPending = true;
				else
					{
					// Rebuild this tree.
					this.NavigatorTree.Reload ();

					// We no longer need to reload.
					m_reloadPending = false;
					}
				}
			}
			
		#endregion

		/// <summary>
		/// Returns null when no node creator manager is available; the node is created for the
		/// parent node's provider, not necessarily this one.
		/// </summary>
		private NavigatorNode CreateNavigatorNodeForElement (NavigatorNode parentRefIn, Bentley.Internal.MicroStation.Elements.Element elementIn)
			{
			DgnNavigatorNodeCreatorManager	nodeCreator = DgnNavigatorNodeCreatorManager.Get ();
			
			if (null == nodeCreator)
				return null;
				
			return nodeCreator.CreateNavigatorNodeForElement (parentRefIn.Provider, elementIn);
			}

		#region Instance Property Getters/Setters for RasterListProvider

		public override NavigatorNode CreateRoot ()
			{
			// No null check: a null m_modelHandle is passed to NavRasterHeader as is.
			NavigatorNode rootNode = new NavigatorNode (this, new NavRasterHeader (m_modelHandle));
			m_rasterHeaderNode = rootNode;

			return rootNode;
			}

		public Bentley.Internal.MicroStation.ModelHandle ModelHandle
			{
			get
				{
				return m_modelHandle;
				}

			// Ownership moves to the provider: a replaced handle is disposed here, and the current
			// one is disposed in MakeSureEventTrackingIsOff, so callers must not dispose a handle
			// after assigning it.
			set
				{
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

		/// <summary>
		/// Only stored in this file; nothing shown reads it.
		/// </summary>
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
					base.Dispose (true);
					}
			else
				base.Dispose (false);
			}
			
		#endregion
		}

	}
