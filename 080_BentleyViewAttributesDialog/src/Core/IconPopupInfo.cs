namespace Bentley.ViewAttributesDialog.Core
{
    /// <summary>
    /// a private class that holds information about a mouse button down event that has been
    /// sent to the native DLL. Retained when calling Timer created because of this with
    /// BeginInvoke.
    /// </summary>
    internal struct IconPopupInfo
    {
        /// <summary>
        /// This is a mutable value type, so copies passed through BeginInvoke carry a snapshot of
        /// the event data.
        /// </summary>
        public int m_left;
        public int m_top;
        public int m_bottom;
        public int m_dialogID;
        public int m_itemType;
        public int m_itemID;

        public IconPopupInfo(
            int left,
            int top,
            int bottom,
            int dialogID,
            int itemType,
            int itemID )
        {
            m_left = left;
            m_top = top;
            m_bottom = bottom;
            m_dialogID = dialogID;
            m_itemType = itemType;
            m_itemID = itemID;
        }
    };
}
