namespace Bentley.Civil.CadSystem
{
    /// <summary>
        /// Possible types of models (drawings).
        /// </summary>
        public  enum ModelType
        {
            /// <summary>
            /// Indicated that the model has no type
            /// </summary>
            None = 0,

            /// <summary>
            /// Indicates that the model is a Plan drawing
            /// </summary>
            Plan = 1,

            /// <summary>
            /// Indicates that the model is a longitudinal section drawing.
            /// </summary>
            LongSection = 2,

            /// <summary>
            /// Indicates that the model is a cross section drawing
            /// </summary>
            CrossSection = 3,

            /// <summary>
            /// Indicates that the model is a three dimentional drawing
            /// </summary>
            ThreeD = 4
        }
}
