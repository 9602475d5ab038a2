using VisualHint.SmartPropertyGrid;

namespace Bentley.topoGRAPH.PropertyGrids.PropertyTypes
{
    /// <summary>
    /// Integer up-down grid property that keeps its bounds and step.
    /// </summary>
    public class CPPropertyIntUpDown : CPPropertyType
    {
        public int MaxValue { get; set; }
        public int MinValue { get; set; }
        public int Increment { get; set; }

        /// <summary>
        /// Cria uma propriedade da grade, configura o tag com a enumeração
        /// e guarda os valores máximo, mínimo e o incremento
        /// </summary>
        public CPPropertyIntUpDown(PropertyEnumerator property, object container, int maxValue, int minValue, int increment)
            : base(PropertyType.IntUpDown, property, container)
        {
            this.MaxValue = maxValue;
            this.MinValue = minValue;
            this.Increment = increment;
        }
    }
}
