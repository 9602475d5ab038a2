/*
 * Pairs display names with traverse class, traverse type, datum and hemisphere values. The
 * traverse class and type tags build their option lists in the parameterless constructor, and each
 * list starts with a blank Unknown entry. The datum and hemisphere tags instead offer static
 * methods that build a new list on each call, and the datum list is loaded from a file the caller
 * names.
 */
using System.Collections.Generic;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.GeoDatum;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public class TraverseClassTag
    {
        public string ClassName { get; set; }

        public ABNTTraverseClass Val { get; set; }

        public List<TraverseClassTag> TagList { get; set; }      

        /// <summary>
        /// Only this constructor fills TagList. It builds entries through the two-argument
        /// constructor, which leaves TagList null, so building the list does not recurse into
        /// further lists.
        /// </summary>
        public TraverseClassTag()
        {
            TagList = new List<TraverseClassTag>();

            TraverseClassTag tag = new TraverseClassTag("", ABNTTraverseClass.Unknown);
            TagList.Add(tag);

            ABNTTraverseClass val = ABNTTraverseClass.Unknown;
            // Casts 1 through 17 straight to the enum, so the list holds 18 entries. If a cast
            // value is not a named member, ToString gives its number as the name.
            for (int i = 1; i <= 17; i++)
            {
                val = (ABNTTraverseClass)i;
                tag = new TraverseClassTag(val.ToString(), val);
                TagList.Add(tag);
            }
        }

        public TraverseClassTag(string name, ABNTTraverseClass value) 
        { 
            ClassName = name;
            Val = value;
        }
    }

    public class TraverseTypeTag
    {
        public string TypeName { get; set; }

        public ABNTTraverseType Val { get; set; }

        public List<TraverseTypeTag> TagList { get; set; }

        public TraverseTypeTag()
        {
            TagList = new List<TraverseTypeTag>();

            TraverseTypeTag tag = new TraverseTypeTag("", ABNTTraverseType.Unknown);
            TagList.Add(tag);

            ABNTTraverseType val = ABNTTraverseType.Unknown;
            // Takes values 1 to 3 and names each from the string table. A value that matches none
            // of the three branches keeps an empty name.
            for (int i = 1; i <= 3; i++)
            {
                val = (ABNTTraverseType)i;
                string name = "";
                if (val == ABNTTraverseType.Type1)
                {
                    name = SurveyStringTable.Type1;
                }
                else if (val == ABNTTraverseType.Type2)
                {
                    name = SurveyStringTable.Type2;
                }
                else if (val == ABNTTraverseType.Type3)
                {
                    name = SurveyStringTable.Type3;
                }
                tag = new TraverseTypeTag(name, val);
                TagList.Add(tag);
            }
        }

        public TraverseTypeTag(string name, ABNTTraverseType value)
        {
            TypeName = name;
            Val = value;
        }
    }

    public class DatumTag
    {
        public CPDatum Datum { get; set; }

        /// <summary>
        /// Holds the datum's 1-based position in the loaded collection. Nothing outside this class
        /// can read it.
        /// </summary>
        private int Val { get; set; }

        /// <summary>
        /// Reads Datum.Name, so Datum must be set first. The parameterless constructor leaves Datum
        /// null.
        /// </summary>
        public string DatumName { get { return Datum.Name; } }

        public DatumTag()
        {
        }

        public DatumTag(CPDatum datum, int value) 
        { 
            Datum = datum;
            Val = value;            
        }

        public static List<DatumTag> GetDatumList(string datumFilename)
        {
            // Loads the file again on every call, so each call returns new tags.
            CPDatumCollection datumCollection = CPDatumCollection.Load(datumFilename);
            List<DatumTag> datumList = new List<DatumTag>();

            for (int i = 0; i < datumCollection.Count; i++)
            {
                // Index i is stored as i + 1, so the first datum gets 1 and the third gets 3.
                datumList.Add(new DatumTag(datumCollection[i], i + 1));
            }

            return datumList;
        }
    }

    public class NSHemisphereTag
    {
        public string HemisphereName { get; set; }

        public Hemisphere Val { get; set; }

        public NSHemisphereTag(string name, Hemisphere value) { HemisphereName = name; Val = value; }

        /// <summary>
        /// Lists the names in the same order, north then south, as GetNSHemisphereList.
        /// </summary>
        public static string[] nsHemisphere = new string[] { SurveyStringTable.hemisphereNorthern, SurveyStringTable.hemisphereSouthern };

        public static List<NSHemisphereTag> GetNSHemisphereList()
        {
            return new List<NSHemisphereTag>()
            { 
                new NSHemisphereTag(SurveyStringTable.hemisphereNorthern, Hemisphere.Northern),
                new NSHemisphereTag(SurveyStringTable.hemisphereSouthern, Hemisphere.Southern)
            };
        }
    }

    public class EWHemisphereTag
    {
        public string HemisphereName { get; set; }

        public EWHemisphere Val { get; set; }

        public EWHemisphereTag(string name, EWHemisphere value) { HemisphereName = name; Val = value; }

        /// <summary>
        /// Lists the names in the same order, west then east, as GetEWHemisphereList.
        /// </summary>
        public static string[] ewHemisphere = new string[] { SurveyStringTable.hemisphereWestern, SurveyStringTable.hemisphereEastern };

        public static List<EWHemisphereTag> GetEWHemisphereList()
        {
            return new List<EWHemisphereTag>()
            { 
                new EWHemisphereTag(SurveyStringTable.hemisphereWestern, EWHemisphere.West),
                new EWHemisphereTag(SurveyStringTable.hemisphereEastern, EWHemisphere.East),
            };
        }
    }
}
