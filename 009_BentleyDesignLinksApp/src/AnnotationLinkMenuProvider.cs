/*
 * Implements the property-pane context-menu provider interface with a provider that adds nothing:
 * it keeps no state, and its one query returns null whatever request, control, category or
 * existing entries it is given.
 */
using System.Drawing.Design;
using System.Windows.Forms;


using Bentley.UI;
using Bentley.General;
using Bentley.Windowing;

using MS = Bentley.Internal.MicroStation;
using MSE = Bentley.MicroStation.Elements;
using MDL = Bentley.Internal.MicroStation.Runtime;
using MSI = Bentley.MicroStation.Interfaces;

using ECO = Bentley.ECObjects;
using ECI = Bentley.ECObjects.Instance;
using ECX = Bentley.ECObjects.XML;
using ECS = Bentley.ECObjects.Schema;
using MSW = Bentley.MicroStation.WinForms;
using BSIWin = Bentley.ECObjects.UI;

//	=====================================================================================

namespace Bentley.DesignLinksApp
	{
	//	=================================================================================
	public partial class AnnotationLinkMenuProvider : BSIWin.IECContextMenuProvider
		{
		/// <summary>
		/// Takes no arguments and stores nothing, so any instance behaves the same as any other.
		/// </summary>
		public AnnotationLinkMenuProvider ()
			{
			}

		/// <summary>
		/// Adds no entries of its own: the link entries are the node actions of the explorer panel.
		/// </summary>
		public BSIWin.IECContextMenuEntry[] GetMenuItems (string requestor, string controlType, bool isEditingValue, string category, System.ComponentModel.ICustomTypeDescriptor typeDescriptor,
									ECI.IECPropertyValue propertyValue, BSIWin.ECEnumerablePropertyDescriptor propertyDescriptor, object control, BSIWin.ContextMenuEntryArray existingEntries)
			{
			// Null, not an empty array, comes back for every combination of arguments.
			return null;
			}
		}
	}	// namespace DesignLinksApp
