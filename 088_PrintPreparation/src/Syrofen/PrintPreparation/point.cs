/*
 * Holds a fixed 3D point: the constructor stores x, y and z, and read-only properties return them.
 */
namespace  Syrofen.PrintPreparation
{
	public class Point
	{
		double m_x;
		double m_y;
		double m_z;

		/// <summary>
		/// No setters exist and only the constructor writes the fields, so a point never changes
		/// once made.
		/// </summary>
		public Point (double x, double y, double z)
		{
         m_x = x;
         m_y = y;
         m_z = z;
		}
				
      public double X
      {
         get
         {
            return m_x;
         }
      }
         
      public double Y
      {
         get
         {
            return m_y;
         }
      }         
         
      public double Z
      {
         get
         {
            return m_z;
         }         
      }

	}
}
