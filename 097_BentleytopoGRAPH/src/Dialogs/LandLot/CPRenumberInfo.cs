using System;
using SysaNix;
using System.ComponentModel;
using System.Collections.Generic;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    // Renumbering deeds.
    public class CPRenumberInfo : CPObject
    {
        public CPRenumberInfo()
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            VertexActualNumber = "";
            Code = "";
            VType = VertexType.Unknown;
            NewNumber = null;
            VertexNewNumber = "";
            Separator = ' ';
        }

        /// <summary>
        /// The separator and the new vertex number are stored exactly as given; nothing is
        /// formatted or checked here.
        /// </summary>
        public CPRenumberInfo(string actualVertexNumber, string code, VertexType vtype, int newNumber,string newVertexNumber,char sep)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            VertexActualNumber = actualVertexNumber;
            Code = code;
            VType = vtype;
            NewNumber = newNumber;
            VertexNewNumber = newVertexNumber;
            Separator = sep;
        }

        /// <summary>
        /// Copies every field, so the new record shares no state with the source record.
        /// </summary>
        public CPRenumberInfo(CPRenumberInfo info)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            VertexActualNumber = info.VertexActualNumber;
            Code = info.Code;
            VType = info.VType;
            NewNumber = info.NewNumber;
            VertexNewNumber = info.VertexNewNumber;
            Separator = info.Separator;
        }

        /// <summary>
        /// Actual Vertex Number e.g. 001
        /// </summary>
        public string VertexActualNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Code of the new vertex number.
        /// </summary>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Vertex Type
        /// </summary>
        public VertexType VType
        {
            get;
            set;
        }

        /// <summary>
        /// New Renumber  Number
        /// </summary>
        public int? NewNumber
        {
            get;
            set;
        }

        /// <summary>
        /// New Renumbered Vertex Number e.g 1A V 0001
        /// </summary>
        public string VertexNewNumber
        {
            get;
            set;
        }

        [Browsable(false)]
        public char Separator
        {
            get;
            set;
        }

        /// <summary>
        /// The returned record is always a fresh default record; neither argument is used.
        /// </summary>
        public CPRenumberInfo GetNextVertexNumber(CPRenumberInfo actual, bool bIncrement)
        {
            CPRenumberInfo newInfo = new CPRenumberInfo();
            return newInfo;
        }

        /// <summary>
        /// Format New Vertex Number
        /// </summary>
        /// <returns></returns>
        public bool FormatNewVertexNumber(SeparatorType sepType)
        {
            // A new number is built only when Code has exactly three characters, the vertex type
            // is known and NewNumber has a value. Otherwise it returns false and leaves
            // VertexNewNumber unchanged. A null Code throws here.
            if (this.Code.Length == 3 && this.VType != VertexType.Unknown)
            {
                if (this.NewNumber.HasValue)
                {
                    string sep;
                    // The sepType argument decides the separator; the Separator property is not
                    // used. Any value other than Hyphen gives a space.
                    if (sepType == SeparatorType.Hyphen)
                    {
                        sep = "-";
                    }
                    else
                    {
                        sep = " ";
                    }
                    // The number is padded with zeros to four digits, for example Code "1AB", type
                    // V, number 7 and a hyphen give "1AB-V-0007". A number above 9999 prints all
                    // of its digits, and a negative number keeps its sign.
                    this.VertexNewNumber = string.Format("{0}{1}{2}{3}{4:0000}",
                        this.Code, sep, this.VType.ToString(), sep, this.NewNumber);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unknown maps to an empty name, so it shows as blank wherever this table is used for
        /// display.
        /// </summary>
        public static Dictionary<VertexType, string> GetVertexTypeNames()
        {
            return new Dictionary<VertexType, string>
            {
                { VertexType.Unknown, "" },
                { VertexType.M, "M" },
                { VertexType.O, "O" },
                { VertexType.P, "P" },
                { VertexType.V, "V" }
            };
        }


        public static Dictionary<SeparatorType, string> GetSeparatorTypeNames()
        {
            return new Dictionary<SeparatorType, string>
            {
                { SeparatorType.Space, LandLotStrings.Space },
                { SeparatorType.Hyphen, LandLotStrings.Hyphen }
            };
        }
    }

    /// <summary>
    /// TGCollection of CPRenumberInfo.
    /// </summary>
    public class CPRenumberInfoCollection : BindingList<CPRenumberInfo>
    {
        public CPRenumberInfoCollection()
        {

        }

        /// <summary>
        /// Each record is copied, so changes to the new collection do not affect the records of the
        /// source.
        /// </summary>
        public CPRenumberInfoCollection(CPRenumberInfoCollection bounds)
        {
            foreach (var item in bounds)
            {
                this.Add(new CPRenumberInfo(item));
            }
        }
    }
}
