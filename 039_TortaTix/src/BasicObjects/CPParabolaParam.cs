namespace TortaTix.BasicObjects
{
    using TortaTix.General;

    /// <summary>
    /// Parabola param
    /// </summary>
    /// <remarks> 8/5/2011
    /// </remarks>
    public class CPParabolaParam
    {
        /// <summary>
        /// Gets or sets the type of the param.
        /// </summary>
        /// <value>The type of the param.</value>
        /// <remarks> 8/5/2011
        /// </remarks>
        public ParabolaParamType ParamType { get; private set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The param.</value>
        /// <remarks> 8/5/2011
        /// </remarks>
        public double Value { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPParabolaParam"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        /// <remarks> 8/5/2011
        /// </remarks>
        public CPParabolaParam(ParabolaParamType type, double value)
        {
            // Both values are set only here or by the copy constructor; the setters are private.
            this.ParamType = type;
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPParabolaParam"/> class.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <remarks> 8/5/2011
        /// </remarks>
        public CPParabolaParam(CPParabolaParam param)
        {
            this.ParamType = param.ParamType;
            this.Value = param.Value;
        }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks> 8/5/2011
        /// </remarks>
        public bool IsValid()
        {
            // Positive infinity marks an unset value; every other value, NaN included, counts as
            // valid.
            if (this.Value != double.PositiveInfinity)
            {
                return true;
            }

            return false;
        }
    }
}
