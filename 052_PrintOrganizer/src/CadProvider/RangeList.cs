using System;
using System.Globalization;

namespace PrintOrganizer.CadProvider
    {
    /// <summary>Utilities to parse and represent a number range list as a bool[] and a string.
    /// It's used for specification of which levels and elements to include in the Auto Area calculation
    /// in the Print Organizer.
    /// <para>
    /// Ranges may be added in any order.  They are automatically merged and sorted when
    /// generating the resulting string.  
    /// Ranges are inclusive, eg - any range of more than 1 number ('3-6') includes the endpoints ('3' &amp; '6').
    /// Ranges of a single number ('3-3') are as if only the single number had been used.
    /// </para>
    /// <para> Example:  "2,0,5,1" ==> "0-2,5"</para></summary>
    class RangeList
        {
        /// <summary>The number separators; the third one is replaced by the current culture's list separator.</summary>
        public static char[] m_seperators = new char[] { ',', ';', ',' };  // third value is culture specific
        ///<summary> Characters allowed in the list other than the number separators.  A 'null' 
        ///value for this allows any character.  Usually allow only digits and number seperators.</summary>
        public static char[] m_allowedChars = null;
        ///<summary>The characters to be removed from the original string before processing; usually just ' ' 
        /// if spaces are allowed.</summary>
        public static char[] m_trimChars = new char[] { ' ' };
        /// <summary>
        /// Because '-' marks a range, a leading minus cannot form a negative number. "-3" splits
        /// into "" and "3" and fails to parse.
        /// </summary>
        static char m_rangeChar = '-';
        /// <summary>
        /// The culture's list separator is read only once per process. A later change of the
        /// current culture is not picked up.
        /// </summary>
        static bool m_customSeparatorSet = false;

        /// <summary>Convert parsed list of ranges into a bool array and the corresponding string.</summary>
        /// <param name="str">The input string.</param>
        /// <param name="bools">The resulting bool array</param>
        /// <param name="listStr">A string of the list </param>
        /// <returns>True if successful</returns>
        public static bool TryParse (string str, bool[] bools, out string listStr)
            {
            string[] strs = null;
            listStr = null;
            // The field is static, so once this overload runs, later calls to the string overload
            // accept only digits, separators, '-' and trim characters.
            m_allowedChars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            // bools is not cleared. Values already true are kept and merged into the resulting
            // string.
            return (RangeList.TryParse (str, out strs) && RangeList.TryParse (strs, bools, out listStr));
            }

        /// <summary> Parses a delimited list of numbers and number ranges, eg "1,2-5,7-3,7,6"  
        /// Finds the numbers in a string as a string array of number etries.  No merging or sorting.
        /// </summary>
        /// <param name="str">The string to parse</param>
        /// <param name="vals">An array with each element containing one range number or range, eg "7-3,7,6"</param>
        /// <returns>True if successful, false if any invalid entries are found.  If any
        /// invalid entries are found, none at all will be returned.</returns>
        public static bool TryParse (string str, out string [] vals)
            {
            vals = null;
            if (m_seperators == null)
                return false;
            if (!m_customSeparatorSet)
                {
                String sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                // A multi-character list separator is ignored, and the third slot keeps ','.
                if (sep != null && sep.Length == 1)
                    m_seperators[2] = sep[0];
                m_customSeparatorSet = true;
                }

            int len = str.Length;
            // Runs from the end so that removing a character does not shift the ones still to be
            // checked. A null str throws here.
            for (int i = len - 1; i >= 0; i--)   // strip out or check characters
                {
                char c = str[i];
                if (m_trimChars != null && Array.IndexOf (m_trimChars, c) >= 0)
                    str = str.Remove (i, 1); // strip trim character
                else if (c != m_rangeChar && Array.IndexOf (m_seperators, c) < 0 &&
                        m_allowedChars != null && Array.IndexOf (m_allowedChars, c) < 0)
                        return false;   // unallowed character
                }

            // Consecutive separators give empty entries, e.g. "1,,2" gives "1", "", "2". The
            // overload that fills bools skips these.
            vals = str.Split (RangeList.m_seperators);
            return true;
            }

        public static bool TryParse (string[] strs, bool[] bools, out string listStr)
            {
            listStr = null;

            if (strs == null || bools == null)
                return false;

            listStr = "";
            // convert strings to array of bools  //
            char[] c = { RangeList.m_rangeChar };
            foreach (string str in strs)
                {
                if (str == "")
                    continue;
                int min = -1, max = -1;
                if (str.IndexOf (RangeList.m_rangeChar) >= 0)  // it's a range
                    {
                    // Exactly two parts are required, so "1-2-3" fails.
                    string[] part = str.Split (c);   // split up into min and max
                    if (part.Length != 2)
                        return false;
                    if (!int.TryParse (part[0], out min))
                        return false;
                    if (!int.TryParse (part[1], out max))
                        return false;
                    }
                else
                    {
                    if (!int.TryParse (str, out min))
                        return false;
                    max = min;
                    }

                // Each number must be from 0 to bools.Length - 1, and a range must be written low
                // to high, so "7-3" fails. On failure, entries handled earlier are already set in
                // bools.
                if (min < 0 || min >= bools.Length || max < 0 || max >= bools.Length || min > max)
                    return false;

                for (int i = min; i <= max; i++)
                    bools[i] = true;
                if (listStr != "")
                    listStr = listStr + m_seperators[0];
                listStr = listStr + str; // original
                }
            listStr = "";

            // now convert the array of bools to a useful string

            int boundary = bools.Length - 1;
            // Each run of true values is written as "first-last", and a run of one as the single
            // number. Runs are joined by a literal ',' whatever the culture. Example: true at 0,
            // 1, 2 and 5 gives "0-2,5".
            for (int i = 0; i < bools.Length; i++)
                {
                if (bools[i])
                    {
                    bool isFirst = false;
                    bool isLast = false;
                    if (i == 0 || (i != 0 && !bools[i - 1]))
                        isFirst = true;
                    if (i == (boundary) || (i != boundary && !bools[i + 1]))
                        isLast = true;
                    if (isFirst)
                        {
                        if (listStr != "")
                            listStr = listStr + ",";
                        listStr = listStr + i.ToString();
                        }
                    if (isLast && !isFirst)
                        listStr = listStr + "-" + i.ToString();
                    }
                }
            return true;
            }

        /// <summary> Converts a bool array to a string range representation  
        /// </summary>
        /// <param name="bools">input bool[]</param>
        /// <returns>A string cntaining a number list o ranges for 'true' values</returns>
        public static string ToString (bool[] bools)
            {
            string listStr = "";
            if (bools == null)
                return listStr;

            // now convert the array of bools to a useful string

            int boundary = bools.Length - 1;
            for (int i = 0; i < bools.Length; i++)
                {
                if (bools[i])
                    {
                    bool isFirst = false;
                    bool isLast = false;
                    if (i == 0 || (i != 0 && !bools[i - 1]))
                        isFirst = true;
                    if (i == (boundary) || (i != boundary && !bools[i + 1]))
                        isLast = true;
                    if (isFirst)
                        {
                        if (listStr != "")
                            listStr = listStr + ",";
                        listStr = listStr + i.ToString();
                        }
                    if (isLast && !isFirst)
                        listStr = listStr + "-" + i.ToString();
                    }
                }
            return listStr;
            }
        }
    }
