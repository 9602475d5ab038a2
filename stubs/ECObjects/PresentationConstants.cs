// Stand-in for the EC presentation framework: how a field's accessor is to be read.
namespace Bentley.EC.Presentation
{
    public static class PresentationConstants
    {
        /// <summary>The accessor is a property name of the row's instance.</summary>
        public const string ACCESSORSYNTAX_PROPERTYNAME = "PropertyName";
        /// <summary>The accessor is "Relationship:index:Class.Property": the property of the index-th instance of Class
        /// related to the row's instance through the relationship.</summary>
        public const string ACCESSORSYNTAX_ECEXPRESSION = "ECExpression";
    }
}
