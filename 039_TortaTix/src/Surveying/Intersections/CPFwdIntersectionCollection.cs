/*
 * A list of forward intersections with a copying constructor and a lookup by station and foresight
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaTix.Surveying.Intersections
{
    public class CPFwdIntersectionCollection : List<CPFwdIntersection>
    {
        #region Construtores
        public CPFwdIntersectionCollection() : base()
        { }

        /// <summary>
        /// Each element goes through CPFwdIntersection's copy constructor, so the new list holds
        /// new objects, though their Equipment is still shared.
        /// </summary>
        public CPFwdIntersectionCollection(CPFwdIntersectionCollection array) : base()
        {
            foreach (CPFwdIntersection around in array)
            {
                Add(new CPFwdIntersection(around));
            }
        }
        #endregion

        #region Métodos Públicos
        /// <summary>
        /// Both names must match exactly and case-sensitively; the result is a new collection
        /// holding the same objects, not copies, or null when nothing matches, so callers must test
        /// for null rather than for an empty list.
        /// </summary>
        public CPFwdIntersectionCollection FindFwdIntersections(string stationName, 
                                                                string fwdName)
        {
            IEnumerable<CPFwdIntersection> coll = null;

            try
            {
                coll = this.Where(fwd => fwd.Station.Name == stationName && 
                                       fwd.ForeSightPoint.Name == fwdName);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message, "FindForeSightCollection - FindByType()");
            }

            if (coll != null && coll.Count() > 0)
            {
                var result = new CPFwdIntersectionCollection();
                foreach (var stat in coll)
                {
                    result.Add(stat);
                }
                return result;
            }

            return null;
        }
        #endregion
    }
}
