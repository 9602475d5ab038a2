/*
 * Holds one drawing scale as a ratio between a count of paper units and a count of design units,
 * each unit given by name, plus a derived ScaleValue. ScaleList builds these objects with the
 * empty constructor and sets ScaleValue itself, either from a unit conversion factor or, for its
 * built-in list, directly.
 */
namespace Bentley.PrintPreparation
{
    public class Scale
    {
        private string displayName;
        private string name;
        private string paperUnitName;
        private double numPaperUnits;
        private string dgnUnitName;
        private double numDgnUnits;
        /// <summary>
        /// GetScaleText matches a requested value against this within a relative tolerance of
        /// 0.001; for example 500.3 finds a scale of 500, since 0.3/500.3 is about 0.0006.
        /// </summary>
        private double scaleValue;

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string PaperUnitName
        {
            get { return paperUnitName; }
            set { paperUnitName = value; }
        }

        public double NumPaperUnits
        {
            get { return numPaperUnits; }
            set { numPaperUnits = value; }
        }

        public string DgnUnitName
        {
            get { return dgnUnitName; }
            set { dgnUnitName = value; }
        }

        public double NumDgnUnits
        {
            get { return numDgnUnits; }
            set { numDgnUnits = value; }
        }

        public double ScaleValue
        {
            get { return scaleValue; }
            set { scaleValue = value; }
        }

        public Scale()
        {
        }

        public Scale(string displayName, string name, string paperUnitName, double numPaperUnits, string dgnUnitName,
                double numDgnUnits)
        {
            this.DisplayName = displayName;
            this.Name = name;
            this.PaperUnitName = paperUnitName;
            this.NumPaperUnits = numPaperUnits;
            this.DgnUnitName = dgnUnitName;
            this.NumDgnUnits = numDgnUnits;
            // Left at 0 here, so such a scale never matches in GetScaleText until ScaleValue is
            // set.
            this.scaleValue = 0;
        }
    }
}
