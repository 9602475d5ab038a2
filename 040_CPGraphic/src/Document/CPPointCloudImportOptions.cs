/*
 * Holds the settings for importing a point cloud from a delimited text file: the file path, the
 * field separator and decimal character, an optional filter by point count or by distance, whether
 * to build a KD-tree, and the column index of X, Y, Z and each colour channel. Every column
 * position defaults to -1, which lies outside any zero-based index. The distance filter defaults
 * to positive infinity.
 */
using System;

namespace CPGraphic.Document
{
    public class CPPointCloudImportOptions
    {
        #region -- Members --
        public string FilePath { get; set; }
        public char FieldSeparator { get; set; }
        public char DecimalDigit { get; set; }
        public FilterType Filter { get; set; }
        public int FilterPoints { get; set; }
        public double FilterDistance { get; set; }
        public bool CreateKDTree { get; set; }
        public int XPosition { get; set; }
        public int YPosition { get; set; }
        public int ZPosition { get; set; }
        public int RPosition { get; set; }
        public int GPosition { get; set; }
        public int BPosition { get; set; }
        public int APosition { get; set; }
        public int ARGBPosition { get; set; }
        #endregion

        public CPPointCloudImportOptions()
        {
            this.FilePath = "";
            this.FieldSeparator = ';';
            this.DecimalDigit = '.';
            this.Filter = FilterType.NoFilter;
            this.FilterPoints = 1;
            this.FilterDistance = Double.PositiveInfinity;
            this.CreateKDTree = false;
            this.XPosition = -1;
            this.YPosition = -1;
            this.ZPosition = -1;
            this.RPosition = -1;
            this.GPosition = -1;
            this.BPosition = -1;
            this.APosition = -1;
            this.ARGBPosition = -1;
        }

        /// <summary>
        /// Selects which of FilterPoints or FilterDistance applies. NoFilter is the default.
        /// </summary>
        public enum FilterType
        {
            NoFilter,
            ByPoints,
            ByDistance
        }
    }
}
