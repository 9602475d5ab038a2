namespace TortaTix.Roads.Exchange.DocParser.TG
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    using TortaTix.Roads.Exchange.Document;
    using TortaTix.Roads.Sections;
    using TortaTix.Roads.Sections.Template;

    /// <summary>
    /// Parser which extracts info from .T files
    /// </summary>
    public class CPTgSParser : CPTgParser
    {
        /// <summary>
        /// Character which starts a group line
        /// </summary>
        public string GROUP_CHARACTER = ">";

        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSParser"/> class.
        /// </summary>
        public CPTgSParser() : this("*")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSParser"/> class.
        /// </summary>
        /// <param name="commentMarker">Comment marker.</param>
        public CPTgSParser(string commentMarker) : base(commentMarker)
        {
        }

        #endregion

        #region CPDocParser Members

        /// <summary>
        /// Parses the specified document and builds a result object.
        /// </summary>
        /// <returns>Object built from the parsed document.</returns>
        public override object Parse()
        {
            if (this.Document == null)
            {
                return null;
            }

            if (!this.Document.IsLoaded)
            {
                this.Document.Load();
            }

            if (((CPPlainDocument)this.Document).FileLines.Count == 0)
            {
                return null;
            }
            List<CPTgSObject> sections = new List<CPTgSObject>();
            // The enumerator is a struct. It is passed by ref so that ParseGroup moves this same
            // loop forward through the measurement lines it reads.
            List<string>.Enumerator linesEnum = ((CPPlainDocument)this.Document).FileLines.GetEnumerator();
            while (linesEnum.MoveNext())
            {
                string line = linesEnum.Current;

                // Skip comments
                if (line.StartsWith(this.CommentMarker))
                {
                    continue;
                }

                if (this.IsGroup(line))
                {
                    List<CPTgSLineInfo> group = this.ParseGroup(ref linesEnum);
                    if (group != null)
                    {
                        CPTgSObject is_section = this.BuildObject(group);
                        sections.Add(is_section);
                    }
                }
            }

            this.Result = sections;
            return this.Result;
        }

        #endregion

        /// <summary>
        /// Parses a .T measurement line
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns>Line parsing info</returns>
        internal override CPTgLineInfo ParseLine(string line, string lineNext)
        {
            CPTgSLineInfo lineInfo = null;
            // The fields must be separated by tabs. Distance and elevation must have a decimal
            // point, so "5" does not match and the line is skipped.
            Regex regEx = new Regex(@"(.*)\t(.*)\t(\-?\d+\.\d+)\t(\-?\d+\.\d+)\t(.*)");
            if (regEx.IsMatch(line))
            {
                Match match = regEx.Match(line);
                lineInfo = new CPTgSLineInfo();
                // Extract info from matches
                lineInfo.Name = match.Groups[1].Value;
                lineInfo.Description = match.Groups[2].Value;
                lineInfo.Distance = this.ConvertToDouble(match.Groups[3].Value);
                lineInfo.Elevation = this.ConvertToDouble(match.Groups[4].Value);
            }

            return lineInfo;
        }

        /// <summary>
        /// Determines whether the line starts a group.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns><c>true</c> if the line is a group header; otherwise, <c>false</c>.</returns>
        protected bool IsGroup(string line)
        {
            return line.StartsWith(GROUP_CHARACTER);
        }

        #region Private Methods
        /// <summary>
        /// Builds a section object using the parsed info
        /// </summary>
        /// <returns>The built object</returns>
        private CPTgSObject BuildObject(List<CPTgSLineInfo> group)
        {
            CPTgSObject result = new CPTgSObject();
            foreach(CPTgSLineInfo linfo in group)
            {
                result.AddPoint(new CPSectionProfilePoint(linfo.Distance, linfo.Elevation, TemplateCode.None, 0.0, "*"),
                                linfo.Name, 
                                linfo.Description);
            }
            
            return result;
        }
        /// <summary>
        /// Parses the group.
        /// </summary>
        /// <param name="linesEnum">Linse enumerator</param>
        /// <returns>The group measurements, or null if the group header is not valid</returns>
        private List<CPTgSLineInfo> ParseGroup(ref List<string>.Enumerator linesEnum)
        {
            List<CPTgSLineInfo> result = null;
            // Matches the group character, a stake number, an optional "+distance" and, after a
            // tab, the count of measurement lines.
            Regex regEx = new Regex(GROUP_CHARACTER + @"(\d+)\+?(\d+\.\d+)?\t(\d+)"); // >1378+27.20 106
            if (regEx.IsMatch(linesEnum.Current))
            {
                CPTgSLineInfo lineInfo = null;
                Match match = regEx.Match(linesEnum.Current);
                // Extract info from matches
                int.Parse(match.Groups[1].Value);
                this.ConvertToDouble(match.Groups[2].Value);
                var lines_count = int.Parse(match.Groups[3].Value);
                if (lines_count > 0)
                {
                    int line_iter = 0;
                    // Allocate memory
                    result = new List<CPTgSLineInfo>(lines_count);
                    // At most lines_count lines are taken, even if some fail to parse. The end of
                    // the file stops the loop early. Comment lines are not skipped here.
                    while (line_iter++ < lines_count && linesEnum.MoveNext())
                    {
                        lineInfo = (CPTgSLineInfo)this.ParseLine(linesEnum.Current, "");
                        if (lineInfo != null)
                        {
                            result.Add(lineInfo);
                        }
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
