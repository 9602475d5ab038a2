/*
 * Wraps a native dimension style pointer so a navigator tree node can show its name, icon and
 * color and can offer renaming. The tree calls the handler methods, which read the wrapped style's
 * fields directly. Editing is allowed only for styles whose model info yields a direct model. The
 * rename action starts in-place name editing on a node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Bentley.UI.StateManagement;
using Bentley.UI;
using Bentley.UI.Controls;
using Bentley.MicroStation.General;
using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using System.Windows.Forms;
using Bentley.PowerPlatform.ExceptionManagement;

namespace Bentley.DesignExplorer.ElementExplorer
	{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
	public unsafe partial class NavDimStyle : IGetNameHandler, IDisplayImageHandler, IDisposable, IActionGenerator, ISetNameHandler, IDisplayForeColorHandler
		{
		/// <summary>
		/// Supplied by the constructor and read by every name, id, color and edit query.
		/// </summary>
		private dgndimstyle* m_dimStyle;

		public static string DIMENSIONSTYLE_ACTIVATE_ACTION = "DimensionStyleActivate";
		public static string DIMENSIONSTYLE_RENAME_ACTION = "DimensionStyleRename";
		public static string DIMENSIONSTYLE_COPY_ACTION = "DimensionStyleCopy";
		public static string DIMENSIONSTYLE_DELETE_ACTION = "DimensionStyleDelete";

		public NavDimStyle (dgndimstyle* e)
			{
			m_dimStyle  = e;
			}

		unsafe private void Release ()
			{
			xh();
			}

		unsafe private bool CanBeEdited()
            {
            // A nonzero result from the model info means the style can be edited, which also
            // decides whether it can be renamed.
            return Module1.DesignerNET_getDirectModel (this.m_dimStyle->modelInfo) != 0;
            }

        public unsafe virtual string GetName(NavigatorNode e)
            {
			// A null node yields null; any other node gets the wrapped style's name, whichever
			// node is passed.
			if (null == e)
				return null;
			
			return new string (this.m_dimStyle->name);
			}

		public virtual bool CanBeRenamed(NavigatorNode nodeIn)
			{
			return CanBeEdited();
			}


		public virtual int GetImageIndex(NavigatorNode e, ImageType r)
			{
			return ( global::Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer.Get().GetImageIndexFromName(e.NavigatorTree.NamedImageList, global::Bentley.DesignExplorer.ElementExplorer.ElementExplorer.Get(), "DimensionStyle"));
			}

		public unsafe virtual System.Drawing.Color GetForegroundColor(NavigatorNode nodeIn)
            {
			dgndimstyle *activeStyle = Module1.mdlDimStyle_getActive();

			// Styles are compared by name text, so a style whose name matches the active one is
			// drawn in dark cyan.
			if (new string (this.m_dimStyle->name) == new string (activeStyle->name))
				return Color.DarkCyan;
			
			return System.Drawing.SystemColors.ControlText;
			}
		
		unsafe internal uint StyleId
			{
            get
				{
				// A null pointer gives id 0.
				return null != this.m_dimStyle ? (uint)m_dimStyle->id : 0U; 
				}
			}
		
		unsafe internal bool IsActiveStyle ()
			{
			// Both a null pointer and an empty name count as the active style.
			if (null == this.m_dimStyle)
				return true;
			
			return String.IsNullOrEmpty (new string (this.m_dimStyle->name));
			}


		unsafe static private int DimensionStyleRenameAction(List<NavigatorNode> navigatorNodesIn)
			{
			// Only the first node is edited, so an empty list throws here.
			navigatorNodesIn [0].EditName();
			return 0;
			}

		unsafe protected virtual void Dispose(bool disposing)
			{
			// Both branches call xh, so explicit disposal and the other path do the same release
			// work.
			if (disposing)
				{
                xh();
				}
			else
				{
                xh();
				}
			}

		unsafe public void Dispose()
			{
			Dispose(true);
			System.GC.SuppressFinalize(this);
			}
		}
	}
