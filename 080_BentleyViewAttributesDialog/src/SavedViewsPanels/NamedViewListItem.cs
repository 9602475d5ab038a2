using System;

namespace Bentley.ViewAttributesDialog.SavedViewsPanels
    {
    /// <summary>
    /// The named view the item shows: its name in column 1 and its status as the column 0 tool tip.
    /// </summary>
    internal sealed partial class NamedViewListItem
        {
        unsafe private void SetNamedView(Bentley.Ustn.INamedView* namedView, NamedViewStatus namedViewStatus)
            {
            m_namedView = namedView;
            NamedViewName = (null == namedView) ? String.Empty : new String(Core.NativeMethods.GetCharPointer(Core.NativeMethods.NamedViewGetName(namedView)));
            NamedViewStatusIconToolTipString = namedViewStatus.ToString();
            }

        unsafe private void CleanupNamedView()
            {
            m_namedView = null;
            }
        }
    }
