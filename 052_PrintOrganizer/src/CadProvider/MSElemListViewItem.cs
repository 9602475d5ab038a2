/*
 * A list item that also keeps a numeric id alongside its display name.
 */
using System.Windows.Forms;

namespace PrintOrganizer.CadProvider
    {
    class MSElemListViewItem : ListViewItem
        {
        public readonly int m_id;

        public MSElemListViewItem( string name, int id) : base(name)
            {
            m_id = id;
            }
        }
    }
