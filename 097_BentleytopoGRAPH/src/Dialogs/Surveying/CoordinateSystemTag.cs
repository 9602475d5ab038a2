/*
 * Pairs a display name from SurveyStringTable with a CoordinateSystem value.
 * GetCoordianteSystemList returns a new list on each call with two entries: Topographical first,
 * then UTM.
 */
using System.Collections.Generic;
using SysaNix;
using CPEngineControl;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public class CoordinateSystemTag
    {
        public string SystemName { get; set; }
        public CoordinateSystem Val { get; set; }

        /// <summary>
        /// Protected, so code outside this class and its subclasses gets instances only through
        /// GetCoordianteSystemList.
        /// </summary>
        protected CoordinateSystemTag(string name, CoordinateSystem value)
        {
            SystemName = name;
            Val = value;
        }

        public static List<CoordinateSystemTag> GetCoordianteSystemList()
        {
            List<CoordinateSystemTag> systemList = new List<CoordinateSystemTag>
                     {
                         new CoordinateSystemTag(SurveyStringTable.coordSystemTopographical, CoordinateSystem.Topographical),
                         new CoordinateSystemTag(SurveyStringTable.coordSystemUTM, CoordinateSystem.UTM)
                     };

            return systemList;
        }
    }
}
