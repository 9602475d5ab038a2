/*
 * Adds a scale and a list of vertex points to the key, name and element id it inherits from the
 * base item.
 */
using System.Collections.Generic;

namespace Syrofen.PrintPreparation
{
    public class PrintPrepViewport : PrintPrepItem
    {
		double m_scale;
		List<Point> m_vertices;

       /// <summary>
       /// Scale starts at 0 and Vertices at null until a caller assigns them.
       /// </summary>
       internal PrintPrepViewport()
			:	base()
      {
			m_scale = 0;
			m_vertices = null;
      }

    	public double Scale
    	{
    		get
    		{
    			return m_scale;
    		}
    		set
    		{
    			m_scale = value;
    		}
    	}

    	public List<Point> Vertices
    	{
    		get
    		{
    			return m_vertices;
    		}
            // Stores the caller's list itself, so later changes to that list show through this
            // viewport.
            set
            {
                m_vertices = value;
            }
    	}

	}
}
