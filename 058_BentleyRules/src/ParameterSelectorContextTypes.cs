namespace Bentley.Rules
{
    /// <summary>
    /// This class contains prefix strings for the types that the ECTypeSelector
    /// will support. Only types which start with these prefixes will be shown.
    /// </summary>
    public static class ParameterSelectorContextTypes
    {
        /// <summary>
        /// Used to show parameter values that are independent of EC, such as strings, integers, etc.
        /// </summary>
        public const string Default = "Default";

        /// <summary>
        /// Show other ECSchemas. The context passed into the ValueSelector should be
        /// an ECSchema name.
        /// </summary>
        public const string ECSchema = "ECSchema";

        /// <summary>
        /// Show other ECClasses. The context passed into the ValueSelector should be
        /// an ECClass name or an ECSchema name.
        /// </summary>
        public const string ECClass = "ECClass";

        /// <summary>
        /// Show ECProperties. The context passed into the ValueSelector should be
        /// a class path to the property.
        /// </summary>
        public const string ECProperty = "ECProperty";

        /// <summary>
        /// Show ECPropertyValues. The context passed into the ValueSelector should be
        /// a concatenation of the property context and the property, separated by a comma. (ex.  SchemaName:ClassName->PropName, ECProperty)
        /// </summary>
        public const string ECPropertyValue = "ECPropertyValue";

        /// <summary>
        /// Show ECRepositories. The ConnectionManager will supply the appropriate connections. The context
        /// will be the connection.
        /// </summary>
        public const string ECRepository = "ECRepository";

        /// <summary>
        /// Show ECFolders. The ConnectionManager will supply the appropriate connections. The context
        /// will be the connection.
        /// </summary>
        public const string ECFolder = "ECFolder";

        /// <summary>
        /// Show ECUnitDoubles. The context can either be a class path or property path depending on 
        /// whether we are converting an EC class or an EC property.
        /// </summary>
        public const string ECUnitDouble = "ECUnitDouble";
    }
}
