using System;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace TortaTix.GeoReferencing
{
    public class CPBoundaryCollection : BindingList<CPBoundary>
    {

        #region Constructors
        /// <summary>
        /// Builds a default object.
        /// </summary>
        public CPBoundaryCollection()
        {
        }

        /// <summary>
        /// Copies each boundary, with its own Start and End points.
        /// </summary>
        public CPBoundaryCollection(CPBoundaryCollection bounds)
        {
            foreach (CPBoundary bound in bounds)
            {
                this.Add(new CPBoundary(bound));
            }
        }
        #endregion

        /// <summary>
        /// Finds a boundary by its start and end point names.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public CPBoundary FindByStartEnd(String start, String end)
        {
            foreach (CPBoundary bound in this)
            {
                // Direction matters: a boundary stored from B to A does not match a search for A
                // then B.
                if ((bound.StartPoint == start) && (bound.EndPoint == end))
                    return bound;
            }

            return null;
        }


        public void SerializeIn(BinaryReader binaryStream)
        {
            // Read boundaries are appended to any already present; the collection is not cleared
            // first.
            Int32 qtd = binaryStream.ReadInt32();
            for (int i = 0; i < qtd; ++i)
            {
                // Each boundary is created with empty strings and fresh points so SerializeIn can
                // fill them in place.
                CPBoundary bound = new CPBoundary("", "", BoundaryType.Unknown, "", "", "", "", "", "", "");
                bound.SerializeIn(binaryStream);
                this.Add(bound);
            }
        }

        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(this.Count);

            foreach (CPBoundary bound in this)
            {
                bound.SerializeOut(binaryStream);
            }
        }

    }
}
