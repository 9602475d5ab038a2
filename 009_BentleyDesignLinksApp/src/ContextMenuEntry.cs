/*
 * Defines a menu entry that passes its name, label, priority, enabled state, separators and parent
 * to the base entry, and keeps the request context it was built for.
 */
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using BSIWin = Bentley.ECObjects.UI;
using System.Windows.Forms;
using Bentley.ECObjects;

namespace Bentley.DesignLinksApp
	{
	public class ContextMenuEntry : BSIWin.ECContextMenuEntry
		{
		/// <summary>
		/// The requestor, control type, category, first property value and descriptor are stored as
		/// given, with no null checks.
		/// </summary>
		public ContextMenuEntry (string name, string displayLabel, int priority, bool enabled, bool breakBefore, bool breakAfter, BSIWin.IECContextMenuEntry parentEntry,
								string requestor, string controlType, string category, IECPropertyValue firstPropertyValue, BSIWin.ECEnumerablePropertyDescriptor propertyDescriptor)
			:base (name, displayLabel, priority, enabled, breakBefore, breakAfter, parentEntry)
			{
			m_requestor							= requestor;
			m_controlType						= controlType;
			m_category							= category;
			m_firstPropertyValue				= firstPropertyValue;
			m_propDescr							= propertyDescriptor;
			}

		private string m_requestor;
		private	string m_controlType;
		private	string m_category;
		private IECPropertyValue m_firstPropertyValue;
		private BSIWin.ECEnumerablePropertyDescriptor m_propDescr;
		}
	}	// namespace Bentley.DesignLinksApp
