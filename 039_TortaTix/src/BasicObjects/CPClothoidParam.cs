namespace TortaTix.BasicObjects
{
    /// <summary>
    /// Clothoid param: one of the two values (A, R, L, DeltaR or Theta) that define a clothoid.
    /// </summary>
    public class CPClothoidParam
    {
        /// <summary>
        /// Gets the type of the param.
        /// </summary>
        public ClothoidParamType ParamType { get; private set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public double Value { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPClothoidParam"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        public CPClothoidParam(ClothoidParamType type, double value)
        {
            this.ParamType = type;
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPClothoidParam"/> class.
        /// </summary>
        /// <param name="param">The param.</param>
        public CPClothoidParam(CPClothoidParam param)
        {
            this.ParamType = param.ParamType;
            this.Value = param.Value;
        }
    }
}
