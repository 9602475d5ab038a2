
/*
 * Groups a point definition with color, weight and style values in CutGraphicsSymbology, while
 * PointDefinitionConverter declares no members. Each property stores and returns its field
 * unchanged, with no range checks.
 */
namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public class PointDefinitionConverter
    {
    }

    public class CutGraphicsSymbology
    {
        /// <summary>
        /// Color and Weight start at 0xFFFFFFFE and Style at 0x7FFFFFFE rather than zero.
        /// PointDefinition stays null until it is assigned.
        /// </summary>
        public CutGraphicsSymbology()
        {
            this.Color = 0xFFFFFFFE;
            this.Weight = 0xFFFFFFFE;
            this.Style = 0x7FFFFFFE;         
        }

        public PointDefinition PointDefinition
        {
            get { return this.pointDef; }
            set { this.pointDef = value; }
        }
        public uint Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        public uint Weight
        {
            get { return this.weight; }
            set { this.weight = value; }
        }

        public int Style
        {
            get { return this.style; }
            set { this.style = value; }
        }

        private PointDefinition pointDef;
        private uint color;
        private uint weight;
        private int style;
    }
}
