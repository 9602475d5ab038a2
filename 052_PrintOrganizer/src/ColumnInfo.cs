/*
 * Holds one column's id, display name, width and Windows Forms horizontal alignment as a mutable
 * record that can be duplicated through ICloneable.
 */
namespace PrintOrganizer
{
    using System;
	using System.Windows.Forms;
	
	internal sealed class ColumnInfo : ICloneable
	{
		#region create

        public ColumnInfo(int id, string name, int width, HorizontalAlignment alignment)
		{
			m_id = id;
            m_name = name;
            m_width = width;
            m_alignment = alignment;
		}

		#endregion create

		#region methods

		/// <summary>
		/// Copies the four current property values into a new instance, so setting a property on
		/// one copy does not change the other.
		/// </summary>
		public object Clone()
		{
		    return new ColumnInfo(this.Id, this.Name, this.Width, this.Alignment);
		}

		#endregion methods

        #region properties

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public HorizontalAlignment Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }

        #endregion properties

		#region data

        /// <summary>
        /// Backing fields for the read-write properties; only the constructor and the setters write
        /// them.
        /// </summary>
        private int m_id;
        private String m_name;
        private int m_width;
        private HorizontalAlignment m_alignment;

		#endregion data
	}
}
