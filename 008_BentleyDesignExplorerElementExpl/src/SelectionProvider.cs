/*
 * Mirrors the element selection in a navigator tree and keeps element highlighting in step with
 * tree selection. Enable subscribes to element, undo/redo, XAttribute and file events, and to
 * selection changes when m_synchToElementSelection is set. Element callbacks feed
 * ChangeTrackUpdate and refresh the nodes of the changed element. After each reload,
 * DefaultSelectionOnReload restores the selection. Once after m_getCurrLocatePath is set, it
 * instead follows the current locate path through SelectDisplayPath, which walks the path's
 * elements down the tree. The ISelectionHandler methods hilite or dehilite the domain objects
 * behind the nodes passed in.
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
using ECObjectsN = Bentley.Interop.ECObjectsN;
using DomainObjects = Bentley.Interop.DesignExplorer.DomainObjects;

using Bentley.Interop.MicroStationDGN;
using Microsoft.Win32;

namespace Bentley.DesignExplorer.ElementExplorer
	{
	//=======================================================================================
	// @bsiclass
	//=======================================================================================
	public partial class SelectionProvider : DgnProvider, ISelectionHandler
		{
		// *************************************************
		// private instance variables
		// *************************************************

		private static int									TIMER_INTERVAL = 10;

		private static char									DELIMITER_CHAR = ' ';

		/// <summary>
		/// One-shot request consumed by DefaultSelectionOnReload; the constructor sets it to false.
		/// </summary>
		private bool										m_getCurrLocatePath;
		/// <summary>
		/// Decides whether Enable and Disable touch SelectionChangedEvent. Change it only while
		/// disabled, otherwise Disable's -= would not match Enable's +=.
		/// </summary>
		protected bool										m_synchToElementSelection;
		/// <summary>
		/// Backing field of DrillDownOnSelect.
		/// </summary>
		private bool										m_drillDownOnSelect;


		// *************************************************
		// private instance constructors/destructors
		// *************************************************
		#region SelectionProvider Instance Constructor/Destructor

		public SelectionProvider (Bentley.MicroStation.AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn)
			: base (addIn, nameIn, stringLocalizerIn, /*Keyin*/"ElementSelection")
			{
			// If initialisation throws, the partly built provider is disposed and the exception
			// propagates; the base gets the key-in "ElementSelection".
			bool finished = false;
			try
				{
				// Initialize members.
				m_getCurrLocatePath = false;
				this.DrillDownOnSelect = false;
				m_synchToElementSelection = true;

				this.CreateElementRefRegistry ();	// DRD started returning NULL frozen property

				finished = true;
				}
			finally
				{
				if (!finished)
					this.Dispose (true);
				}
			}

		#endregion

		#region Instance Methods for SelectionProvider

		private void MakeSureEventTrackingIsOff ()
			{
			this.DisableEventTracking ();
			}

		private void DisableEventTracking ()
			{
			this.Disable ();
			}

		/// <summary>
		/// Virtual so subclasses can extend unloading; here it only unloads the tree.
		/// </summary>
		protected virtual void Unload ()
			{
			this.NavigatorTree.Unload ();
			}

		public override void Enable ()
			{
			// Handlers are added only when not yet enabled, so no handler is ever subscribed
			// twice.
			if (!this.IsEnabled)
				{
				this.AddIn.ElementChangedEvent					+= new AddIn.ElementChangedEventHandler (ElementChangeCallback);
				this.AddIn.ElementUndoRedoEvent					+= new AddIn.ElementUndoRedoEventHandler (ElementUndoRedoCallback);
				this.AddIn.XAttributeChangedEvent				+= new AddIn.XAttributeChangedEventHandler (XAttributeChangeCallback);
				this.AddIn.XAttributeUndoRedoEvent				+= new AddIn.XAttributeUndoRedoEventHandler (XAttributeUndoRedoCallback);

				// Don't track selections if the app has chosen
				// to override them, like the impact provider
				// for me.
				if (m_synchToElementSelection)
					this.AddIn.SelectionChangedEvent			+= new AddIn.SelectionChangedEventHandler (ElementSelectionCallback);

				this.AddIn.NewDesignFileEvent					+= new AddIn.NewDesignFileEventHandler (FileChangeCallback);

				// Do this last.
				base.Enable ();
				}
			}

		public override void Disable ()
			{
			if (this.IsEnabled)
				{
				// The reverse of Enable: the base is disabled first, then every handler is
				// removed.
				base.Disable ();

				this.AddIn.ElementChangedEvent					-= new AddIn.ElementChangedEventHandler (ElementChangeCallback);
				this.AddIn.ElementUndoRedoEvent					-= new AddIn.ElementUndoRedoEventHandler (ElementUndoRedoCallback);
				this.AddIn.XAttributeChangedEvent				-= new AddIn.XAttributeChangedEventHandler (XAttributeChangeCallback);
				this.AddIn.XAttributeUndoRedoEvent				-= new AddIn.XAttributeUndoRedoEventHandler (XAttributeUndoRedoCallback);

				// Don't track selections if the app has chosen
				// to override them, like the impact provider
				// for me.
				if (m_synchToElementSelection)
					this.AddIn.SelectionChangedEvent			-= new AddIn.SelectionChangedEventHandler (ElementSelectionCallback);

				this.AddIn.NewDesignFileEvent					-= new AddIn.NewDesignFileEventHandler (FileChangeCallback);
				}
			}

		/// <summary>
		/// The base repopulates the navigation data first, so the tree refresh that follows sees
		/// current nodes.
		/// </summary>
		public override void Refresh (bool refreshPropertiesIn)
			{
			// Call to our base class to repopulate the tree navigation data.
			base.Refresh (refreshPropertiesIn);

			// Call refresh to update the properties (if needed).
			this.NavigatorTree.Refresh (refreshPropertiesIn);
			}

		#endregion
        public override void Reload ()
		{
		base.Reload ();
		}

		protected override NavigatorTree CreateNavigatorTree ()
			{
			NavigatorTree					retVal = base.CreateNavigatorTree ();
			
			return retVal;
			}


		#region Event Callbacks for SelectionProvider

		/// <summary>
		/// Three cases. With a current selection, it re-adds the nodes BuildNodesToAddToSelection
		/// gives, unless that list is exactly the root alone. With a pending locate-path request,
		/// it follows the path. Otherwise the root is refilled and selected.
		/// </summary>
		protected override void DefaultSelectionOnReload ()
			{
			List<NavigatorNode>				nodesToSelect;
			
			NavigatorTree tree = this.NavigatorTree;
			
			// First deal with oddball cases, like the root node
			// of the model needing to be reselected..
			NavigatorNode root = tree.RootNavigatorNode;

			if (null != root)
				{
				List<NavigatorNode> currentSelection = tree.GetSelectedNavigatorNodes ();

				if (null != currentSelection && currentSelection.Count >= 1)
					{
					nodesToSelect = BuildNodesToAddToSelection (currentSelection);
					
					if (nodesToSelect.Count != 1 || nodesToSelect [0] != tree.RootNavigatorNode)
						foreach (NavigatorNode node in nodesToSelect)
							tree.AddNavigatorNodeToSelection (node);
					}
				else if (m_getCurrLocatePath)
					{
					unsafe
						{
						DisplayPath* rootDisplayPath = Module1.mdlLocate_getCurrPath ();
						// The flag is cleared before the path is used, so only the first reload
						// after a request follows it, even when the path is null.
						m_getCurrLocatePath = false; // that's all you get!
						
						if (IntPtr.Zero != (IntPtr) rootDisplayPath)
							{
							IntPtr displayPath = (IntPtr) rootDisplayPath;
							SelectDisplayPath (displayPath);
							}
						else
							{
							// With no locate path, the same fallback as below runs: clear, refill
							// the root, select it.
							tree.ClearSelection ();
							
							// In theory a Reload should occur with this selection, so..
							root.RefillChildren ();
							tree.AddNavigatorNodeToSelection (root);
							}
						}
					}
				else
					{
					tree.ClearSelection ();

					// In theory a Reload should occur with this selection, so..
					root.RefillChildren ();
					tree.AddNavigatorNodeToSelection (root);
					}
				}
			}
			
		/// <summary>
		/// Reloads nothing: it refreshes, with true, every node registered for the element's
		/// ElementRef. A null element or null ref does nothing.
		/// </summary>
		private void ReloadIfNeeded (Bentley.Internal.MicroStation.Elements.Element element)
			{
			unsafe
				{
				if (null != element)
					{
					List<NavigatorNode> navNodes;
					IElementRef * elementRefPtr;
					
					IntPtr newElementRef = element.ElementRef;
					elementRefPtr = (IElementRef *) newElementRef.ToPointer ();
					
					if (IntPtr.Zero != (IntPtr) elementRefPtr)
						{
						navNodes = GetNavigatorNodesForElementRef (elementRefPtr);
						
						if (null != navNodes && navNodes.Count > 0)
							{
							foreach (NavigatorNode navNode in navNodes)
								navNode.Refresh (true);
							}
						}
					}
				}
			}
		/// <summary>
		/// Passes the old model ref and element ref pointers, the new element and the change kind
		/// to ChangeTrackUpdate, then refreshes the nodes of the new element.
		/// </summary>
		private void ElementChangeCallback (
			Bentley.MicroStation.AddIn		addIn,
			AddIn.ElementChangedEventArgs	eventArgsIn
			)
			{
			unsafe
				{
				IElementRef * oldElementRefPtr = null;

				DgnModelRef * oldModelRefPtr = (DgnModelRef *) eventArgsIn.OldModelRef.ToPointer ();
				oldElementRefPtr = (IElementRef *) eventArgsIn.OldElementRef.ToPointer ();

				ChangeTrackUpdate (eventArgsIn.NewElement, oldModelRefPtr, oldElementRefPtr, eventArgsIn.Change);
				
				ReloadIfNeeded (eventArgsIn.NewElement);
				}
			}

		/// <summary>
		/// Same steps as ElementChangeCallback, for changes replayed by undo or redo.
		/// </summary>
		private void ElementUndoRedoCallback (
			Bentley.MicroStation.AddIn		addIn,
			AddIn.ElementUndoRedoEventArgs	eventArgsIn
			)
			{
			unsafe
				{
				IElementRef *				oldElementRefPtr = null;

				DgnModelRef * oldModelRefPtr = (DgnModelRef *) eventArgsIn.OldModelRef.ToPointer ();
				oldElementRefPtr = (IElementRef *) eventArgsIn.OldElementRef.ToPointer ();

				ChangeTrackUpdate (eventArgsIn.NewElement, oldModelRefPtr, oldElementRefPtr, eventArgsIn.Change);
				
				ReloadIfNeeded (eventArgsIn.NewElement);
				}
			}

		private void XAttributeChangeCallback (
			Bentley.MicroStation.AddIn		addIn,
			AddIn.XAttributeChangedEventArgs	eventArgsIn
			)
			{
			// false marks an ordinary change; the undo/redo callback passes true.
			ChangeTrackUpdateForXAttribute (eventArgsIn.Change, eventArgsIn.XAttribute, false);
			}
		private void XAttributeUndoRedoCallback (
			Bentley.MicroStation.AddIn		addIn,
			AddIn.XAttributeUndoRedoEventArgs	eventArgsIn
			)
		{
		ChangeTrackUpdateForXAttribute (eventArgsIn.Change, eventArgsIn.XAttribute, true);
		}

		/// <summary>
		/// Turns the XAttribute's owning element ref pointer into an IElementRef and refreshes that
		/// element.
		/// </summary>
		unsafe private void ChangeTrackUpdateForXAttribute (AddIn.ChangeTrackKind changeTypeIn, Bentley.Internal.MicroStation.Elements.XAttribute xAttributeIn, bool isUndoRedoIn)
			{
			IElementRef *				elementRefPtr;
			
			IntPtr xAttributeRef = xAttributeIn.ElemRefPtr;
			elementRefPtr = (IElementRef *) xAttributeRef.ToPointer ();
			
			RefreshElement (elementRefPtr);
			}

		#endregion

		/// <summary>
		/// Example for a path of three elements: element 0 picks the first node registered for it.
		/// Elements 1 and 2 are then looked up under the current node, and the walk stops at the
		/// first miss. The deepest node found, or the root's first child if it is the root, is
		/// selected and hilited, with its ancestors expanded and the node scrolled into view.
		/// </summary>
		protected virtual unsafe void SelectDisplayPath (IntPtr displayPathIn)
			{
			NavigatorNode					firstNavigatorNodeToSelect, parentNode;
			
			DisplayPath * displayPath = (DisplayPath *) displayPathIn.ToPointer ();
			
			if (IntPtr.Zero != (IntPtr) displayPath)
				{
				IElementRef *					elementRef;			
				
				NavigatorTree tree = this.NavigatorTree;

				// Element 0 is the top of the display path, so it is the one searched among all
				// registered nodes.
				elementRef = Module1.mdlDisplayPath_getElem (displayPath, /*index*/0);

				if (IntPtr.Zero != (IntPtr) elementRef)
					{
					List<NavigatorNode> possibleTopLevelNavigatorNodes = GetNavigatorNodesForElementRef (elementRef);
					if (null != possibleTopLevelNavigatorNodes && possibleTopLevelNavigatorNodes.Count > 0)
						{
						firstNavigatorNodeToSelect = possibleTopLevelNavigatorNodes [0];

						int pathLength = Module1.mdlDisplayPath_getCount (displayPath);
						Bentley.Ustn.DgnModelRef* pathRootEEH = Module1.mdlDisplayPath_getPathRoot (displayPath);
						
						for (int loop = 1; loop < pathLength; loop++)
							{
							if (this.DrillDownOnSelect)
								{
								// Frustrating that we have to do this .
								firstNavigatorNodeToSelect.FillChildren ();
								firstNavigatorNodeToSelect.Expand ();
								}

							elementRef = Module1.mdlDisplayPath_getElem (displayPath, loop);
							NavigatorNode nextNodeDown = GetNavigatorNodeForElementRef (firstNavigatorNodeToSelect, elementRef);

							// A partial match is kept: the deepest node found so far is selected.
							if (null == nextNodeDown)
								break;

							firstNavigatorNodeToSelect = nextNodeDown;
							}

						if (null != firstNavigatorNodeToSelect)
							{
							tree.ClearSelection ();

							// The root is never selected; it is replaced by its first child. If
							// that child is null, nothing is selected.
							while (firstNavigatorNodeToSelect == tree.RootNavigatorNode)
								firstNavigatorNodeToSelect = firstNavigatorNodeToSelect.FirstChild;

							// A root without children ends here with the selection already
							// cleared.
							if (null == firstNavigatorNodeToSelect)
								return;
							
							parentNode = firstNavigatorNodeToSelect;
							
							// See if we have to start scrolled down our tree a little. This allows for
							// users that are mapping selections that are children of multiple-element
							// targets.
							while (true)
								{
								// Get this node's owner - either a Navigator Node (effective parent)
								// or a UserData (real parent).
								NavigatorNode parentNavigatorNode = parentNode.EffectiveParent;
								// Walks upward, preferring EffectiveParent over Parent at each
								// step, and expands every ancestor until none is left.
								if (null != parentNavigatorNode)
									parentNode = parentNavigatorNode;
								else
									parentNode = parentNode.Parent;
									
								if (null == parentNode)
									break;

								parentNode.Expand ();
								}
							
							List<NavigatorNode> navigatorNodesToSelect = new List<NavigatorNode> ();
							navigatorNodesToSelect.Add (firstNavigatorNodeToSelect);
							
							// SetSelection changes the tree's selection; AddToSelection then
							// hilites the elements behind it.
							tree.SetSelection (navigatorNodesToSelect);
							AddToSelection (tree, navigatorNodesToSelect);

							firstNavigatorNodeToSelect.EnsureVisible ();
							}
						}
					}
				}
			}

		/// <summary>
		/// Returns null in this class; subclasses can override it.
		/// </summary>
		protected virtual NavigatorNode GetParentForSelectionExpand (NavigatorNode node)
			{
			return null;
			}
			
		/// <summary>
		/// Dehilites each node passed in; a null tree or a null list does nothing.
		/// </summary>
		public virtual void ClearSelection
		(
			NavigatorTree						treeIn,
			List<NavigatorNode>	navigatorNodesIn
		)
			{
			if (null != treeIn && null != navigatorNodesIn)
				foreach (NavigatorNode navigatorNodeIn in navigatorNodesIn)
					navigatorNodeIn.DehiliteDomainObject ();
			}
			
		/// <summary>
		/// Hilites the nodes BuildNodesToAddToSelection derives from the input, not necessarily the
		/// input nodes themselves.
		/// </summary>
		public virtual void AddToSelection
		(
			NavigatorTree						treeIn,
			List<NavigatorNode>	navigatorNodesIn
		)
			{
			if (null != treeIn && null != navigatorNodesIn)
				foreach (NavigatorNode navigatorNodeIn in BuildNodesToAddToSelection (navigatorNodesIn))
					navigatorNodeIn.HiliteDomainObject ();
			}
			
		/// <summary>
		/// Dehilites the nodes BuildNodesToRemoveFromSelection derives from the input; a null tree
		/// or list does nothing.
		/// </summary>
		public virtual void RemoveFromSelection
		(
			NavigatorTree						treeIn,
			List<NavigatorNode>	navigatorNodesIn
		)
			{
			if (null != treeIn && null != navigatorNodesIn)
				foreach (NavigatorNode navigatorNodeIn in BuildNodesToRemoveFromSelection (navigatorNodesIn))
					navigatorNodeIn.DehiliteDomainObject ();
			}

		#region Instance Property Getters/Setters for SelectionProvider

		public bool DrillDownOnSelect
			{
			get
				{
				return m_drillDownOnSelect;
				}

			set
				{
				m_drillDownOnSelect = value;
				}
			}

		#endregion

		#region Instance Methods for SelectionProvider

		/// <summary>
		/// Synchronising is a full reload; DefaultSelectionOnReload then restores the selection.
		/// </summary>
		public void SynchToSelectionSet ()
			{
			this.Reload ();
			}


		#endregion

		#region ISelectionHandler Interface Methods (defaults)

		public void ReloadOnChange ()
		{
		// Schedules a reload rather than reloading at once, so several changes can lead to one
		// rebuild.
		this.ScheduleReload ();
		}

		/// <summary>
		/// Ignores its argument in this class, as AddOverrideNamedGroups does.
		/// </summary>
		public void AddOverrideElementsByIDs (string idsStringIn)
			{
			}

		public void AddOverrideNamedGroups (string namedGroupsStringIn)
			{
			}

		#endregion


		// *************************************************
		// protected methods overridden from DgnProvider
		// *************************************************
		#region Method Overrides to INavigatorTreeProvider

		public override NavigatorNode CreateRoot ()
			{
			// The root has no model or element behind it; its children come from the provider.
			NavSelectionHeader				root = new NavSelectionHeader();

			NavigatorNode					rootNode = new NavigatorNode (this, root);

			return rootNode;
			}
			
		/// <summary>
		/// Both branches, the finaliser path included, turn event tracking off first; the
		/// try/finally makes base disposal run even if that throws.
		/// </summary>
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
				try
					{
					// Make sure we aren't tracking events.
					this.DisableEventTracking ();
					}
				finally
					{
					base.Dispose (false);
					}
			}

		#endregion
		}
	}
