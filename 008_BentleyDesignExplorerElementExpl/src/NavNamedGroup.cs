namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.UI.Controls.WinForms;
    using Bentley.ECObjects.Instance;
    using Bentley.Properties;
    using Bentley.ECObjects.Metadata;
    using Bentley.ECObjects.Schema;
    using Bentley.Ustn;
    using Bentley;

    /// <summary>
    /// Provides additional functionality to NavigatorNode that contains
    /// an NamedGroup
    /// </summary>
    public partial class NavNamedGroup : IChildHandler, IGetNameHandler, ISetNameHandler, IDisplayImageHandler, IPropertyGenerator, IDomainObjectHiliteHandler, IActionGenerator, IDisposable
	{
		/// <summary>
		/// Action identifiers are public static fields rather than constants, so any code holding
		/// the class can reassign them at runtime.
		/// </summary>
		public static string NAMED_GROUP_RENAME_ACTION = "RenameNamedGroup";
        public static string NAMED_GROUP_ADD_ELEMENTS_ACTION = "AddElementsToNamedGroup";
        public static string NAMED_GROUP_REMOVE_ELEMENTS_ACTION = "RemoveElementsFromNamedGroup";
        public static string NAMED_GROUP_SELECT_ELEMENTS_ACTION = "SelectNamedGroupElements";
        public static string NAMED_GROUP_DESELECT_ELEMENTS_ACTION = "DeselectNamedGroupElements";
        public static string NAMED_GROUP_DELETE_ACTION = "DeleteNamedGroup";
        public static string NAMED_GROUP_DISPLAY_SET_GROUP_ACTION = "NamedGroupDisplaySetGroup";
		public static string NAMED_GROUP_SET_DISPLAY_SET_ACTION = "NamedGroupSetDisplaySet";
		public static string NAMED_GROUP_ADD_TO_DISPLAY_SET_ACTION = "NamedGroupAddToDisplaySet";
		public static string NAMED_GROUP_REMOVE_FROM_DISPLAY_SET_ACTION = "NamedGroupRemoveFromDisplaySet";
		public static string NAMED_GROUP_CLEAR_DISPLAY_SET_ACTION = "NamedGroupClearDisplaySet";

		/// <summary>
		/// May be null; every member below checks it first and returns null or does nothing. This
		/// object disposes the group in DisposeOf, so the group must not be shared with another
		/// owner.
		/// </summary>
		private NamedGroup m_namedGroup;
		private bool m_showElements;

        /// <summary>Contructor.</summary>
		public NavNamedGroup(NamedGroup namedGroupIn)
		{
			m_namedGroup = namedGroupIn;
			// Elements are listed by default. CanHaveChildren returns this flag alone, so clearing
			// it makes the node a leaf.
			m_showElements = true;
		}

		/// <summary>Finalize</summary>
		~NavNamedGroup()
		{
			Dispose(false);
		}

		/// <summary>
		/// Performs additional custom processes when releasing unmanaged resources.
		/// </summary>
		/// <param name="disposing"></param> 
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// We must dispose managed resources if called from Dispose()
				this.DisposeOf();
			}
			else
			{
				this.DisposeOf();
			}
		}

		/// <summary>
		/// Disposes of this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization stops the finalizer from running DisposeOf a second time
			// after an explicit Dispose.
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Performs processes when releasing managed resources.
		/// </summary>
		private void DisposeOf()
		{
			// The cast to object forces a reference comparison, bypassing any == operator
			// NamedGroup may overload. The same pattern is used throughout these files.
			if (null != m_namedGroup)
			{
				this.m_namedGroup.Dispose();
			}
		}

		//***********************************************************

		#region VARIOUS ACTIONS

		private static int RenameNamedGroupAction(List<NavigatorNode> navigatorNodesIn)
		{
			// Only the first node is renamed. An empty list throws ArgumentOutOfRangeException.
			// The result is 0 whatever EditName does.
			navigatorNodesIn[0].EditName();
			return 0;
		}


		#endregion

		//***********************************************************

		#region Utilities

		/// <summary>Highlights or de-highlights all elements of this group</summary> 
		private unsafe void HiliteOrDehilite([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool hiliteIn)
        {
            // The field is read once into a local so the null check and the calls below see the
            // same reference.
            NamedGroup namedGroup = this.m_namedGroup;
            if (null != namedGroup)
            {
                // This uses the parameterless GetMembers, while GetChildren passes ELEMENTS_ONLY,
                // so the highlighted set need not match the listed children.
                List myList = namedGroup.GetMembers();
                if (null != myList)
                {
                    IIterator it = myList.GetIterator();

                    // The first move is tested before the do/while, so a group with no members
                    // draws nothing.
                    if (it.MoveNextElement())
                    {
                        do
                        {
                            Element element = it.CurrentElement;

                            // One display path is created per member and released below before the
                            // next member is fetched.
                            DisplayPath* displayPath = Module1.mdlDisplayPath_new((global::IElementRef*)element.ElementRef.ToPointer(), (Bentley.Ustn.DgnModelRef*)element.ModelRef.ToPointer());
                            // Draw mode and draw purpose come from the same flag: Highlight goes
                            // with Hilite, and Normal with Unhilite. Keep the pair in step when
                            // editing either.
                            MstnDrawMode drawMode = (hiliteIn) ? MstnDrawMode.DRAW_MODE_Highlight : MstnDrawMode.DRAW_MODE_Normal;

                            Module1.mdlDisplayPath_setDrawMode(displayPath, (int)drawMode);
                            DrawPurpose drawPurpose = (hiliteIn) ? DrawPurpose.Hilite : DrawPurpose.Unhilite;


                            Module1.mdlDisplayPath_drawInViews(displayPath, 0xffff, drawMode, drawPurpose);

                            Module1.mdlDisplayPath_release(displayPath);
                        }
                        while (it.MoveNextElement());
                    }
                }
            }
        }

		/// <summary>Determines if things in this file can be edited</summary>
		private unsafe bool IsEditable
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				Bentley.DgnFile* dgnFile = Module1.mdlModelRef_getDgnFile(this.DgnModelRef);

				// Is the file read-only?
				if (0 != Module1.dgnFileObj_isReadOnly(dgnFile))
				{
					return false;
				}

				// Is the model in the active file?
				Bentley.Ustn.DgnModelRef* activeModel = Module1.mdlModelRef_getActive();
				// Both sides are file pointers, compared by identity. Groups whose file is not the
				// active model's file cannot be renamed.
				return (dgnFile == Module1.mdlModelRef_getDgnFile(activeModel) ? true : false);
			}
		}

		#endregion

		//***********************************************************

		#region Public properties

		/// <summary>
		/// Element reference of the named group, or null if there is no named group.
		/// </summary>
		internal virtual unsafe global::IElementRef* DgnElementRef
		{
			get
			{
                NamedGroup namedGroup = this.m_namedGroup;
                // Returns a raw native pointer, or null when there is no group.
                return (null != namedGroup) ? (global::IElementRef*)namedGroup.ElementRef.ToPointer() : null;
			}
		}

		/// <summary>
		/// Model reference of the named group, or null if there is no named group.
		/// </summary>
		internal virtual unsafe Bentley.Ustn.DgnModelRef* DgnModelRef
		{
			get
			{
                NamedGroup namedGroup = this.m_namedGroup;
                return (null != namedGroup) ? (Bentley.Ustn.DgnModelRef*)namedGroup.DgnModelRef.ToPointer() : null;
			}
		}

        /// <summary>Returns the named group</summary>
		public NamedGroup NamedGroup
		{
			get
			{
				return m_namedGroup;
			}
		}

        /// <summary>Determines if elements will be shown.</summary> 
		public bool ShowElements
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return m_showElements;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
				m_showElements = value;
			}
		}

		#endregion Public properties

		//***********************************************************

		#region ChildHandler

        /// <summary>Determines whether or not the given navigator node can have children.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
		{
            // The group's members are not checked, so an empty group still reports that it can
            // have children while ShowElements is true.
            return m_showElements;
        }

		/// <summary>Get a collection of child nodes.</summary>
        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            // Null means there is no group, no node creator manager, or no member list. An empty
            // list means no member produced a node.
            List<NavigatorNode> navNodeList = null;

            NamedGroup namedGroup = m_namedGroup;
            if (null == namedGroup)
            {
                return null;
            }


			DgnNavigatorNodeCreatorManager mgr = DgnNavigatorNodeCreatorManager.Get();
			if(null == mgr)
			{
				return null;
			}

            List ggElementList = namedGroup.GetMembers(NamedGroup.TraverseType.ELEMENTS_ONLY);
			if (null == ggElementList)
			{
				return null;
			}

            navNodeList = new List<NavigatorNode>();
            IIterator elemIt = ggElementList.GetIterator();

            // Give the child navigator nodes back
            if (elemIt.MoveNextElement())
            {
                do
                {
  				    Element ele = elemIt.CurrentElement;
					// Members for which the manager returns null are skipped, so the child count
					// can be smaller than the member count.
					NavigatorNode nn = mgr.CreateNavigatorNodeForElement(nodeIn.Provider, ele);

					if (null != nn)
					{
						navNodeList.Add(nn);
					}
                } while (elemIt.MoveNextElement());
            }

            return navNodeList;
        }

		#endregion ChildHandler

		//***********************************************************

		#region GetNameHandler

        /// <summary>Gets the name of the node.</summary> 
		public virtual String GetName ( NavigatorNode nodeIn )
		{
            NamedGroup namedGroup = m_namedGroup;
            if(null == namedGroup)
            {
                return null;
            }

			return namedGroup.Name;
		}

		#endregion GetNameHandler

		//***********************************************************

		#region RenameNodeHandler

        /// <summary>Determines whether the name can be edited.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool CanBeRenamed ( NavigatorNode nodeIn )
		{
			// Renaming follows IsEditable: the file must be writable and must be the active
			// model's file.
			return this.IsEditable;
		}

		#endregion RenameNodeHandler

		//***********************************************************

		#region ImageHandler

        /// <summary>Returns the bitmap index for the proxy, using the user's current
		/// preference of using specified icon or the default icon</summary>
		public virtual int GetImageIndex ( NavigatorNode nodeIn, ImageType imageTypeIn )
		{
			// Node and image type are ignored, so every named group node gets the same
			// "NamedGroup" image.
			return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "NamedGroup");
		}

		#endregion ImageHandler

		//***********************************************************

		#region PropertyGenerator

		/// <summary>Returns the ECInstanceList of properties for the given
		/// nodeIn.  The caller is responsible for deleting the returned
		/// instance list when finished.  This value can be NULL (for instance,
		/// in the case of proxy nodes, which don't have the capability to
		/// display element properties since they are not elements).</summary>
        public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            NamedGroup namedGroup = m_namedGroup;
            if(null == namedGroup)
            {
                return null;
            }

			return PropertyManager.Instance.GetObjectProperties(namedGroup);
		}

		/// <summary>Determines if the children of the node also show the
		/// same properties as the parent does.  This should return false
		/// if/when deletion of the node would cause problems.</summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool PassesThruChildrenProperties ( NavigatorNode nodeIn )
		{
			// Always false, so child nodes never show this group's properties.
			return false;
		}

		#endregion PropertyGenerator

		//***********************************************************

		#region DomainObjectHiliteHandler

		/// <summary>
		/// Hilites the related thing</summary>
		public virtual void Hilite ( )
		{
			// Each call redraws every member. Hilite and Dehilite are not counted, so one Dehilite
			// undoes any number of Hilites.
			HiliteOrDehilite ( true );
		}

		/// <summary>
		/// Dehilites the related thing</summary>
		public virtual void Dehilite ( )
		{
			HiliteOrDehilite ( false );
		}

		#endregion DomainObjectHiliteHandler
	}
}
