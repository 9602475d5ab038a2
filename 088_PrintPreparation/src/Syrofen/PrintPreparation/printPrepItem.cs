/*
 * Holds the key, name and element id shared by print preparation items, each readable and writable
 * through a property.
 */
namespace Syrofen.PrintPreparation
{
	public class PrintPrepItem
	{
		int m_key;
		string m_name;
		ulong m_elementId;

		/// <summary>
		/// Internal, so code outside this assembly can't create items; a new item starts with key
		/// 0, an empty name and element id 0.
		/// </summary>
		internal PrintPrepItem ()
		{
			m_key = 0;
			m_name = string.Empty;
			m_elementId = 0;
		}

      public int Key
      {
         get
         {
            return m_key;
         }
         set
         {
            m_key = value;
         }
      }

      public string Name
      {
         get
         {
            return m_name;
         }
         // Accepts null, so Name is not guaranteed non-null after a caller sets it.
         set
         {
            m_name = value;
         }
      }

      public ulong ElementId
      {
         get
         {
            return m_elementId;
         }
         set
         {
            m_elementId = value;
         }
		}
	}
}
