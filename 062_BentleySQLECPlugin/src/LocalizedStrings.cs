using System.Globalization;
using System.Resources;

namespace Bentley.SQLECPlugin
{
    /// <summary>
    /// The part's localized strings, read from LocalizedStrings.resx.
    /// </summary>
    internal static class LocalizedStrings
    {
        private static readonly ResourceManager s_resourceManager = new ResourceManager("Bentley.SQLECPlugin.LocalizedStrings", typeof(LocalizedStrings).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string CanTFindRelationshipInstanceForGivenTargetInstance { get { return s_resourceManager.GetString("CanTFindRelationshipInstanceForGivenTargetInstance", Culture); } }
        internal static string CardinalityCheckFailureRelationship0HasCardinalityConstraint1OnSourceClassWhileThereAreMoreThanOneRelationshipInstanceInDatabase { get { return s_resourceManager.GetString("CardinalityCheckFailureRelationship0HasCardinalityConstraint1OnSourceClassWhileThereAreMoreThanOneRelationshipInstanceInDatabase", Culture); } }
        internal static string Class0IsNotInSchema1 { get { return s_resourceManager.GetString("Class0IsNotInSchema1", Culture); } }
        internal static string ConvertingOfThisExpressionIsNotSupported0 { get { return s_resourceManager.GetString("ConvertingOfThisExpressionIsNotSupported0", Culture); } }
        internal static string ConvertingOfThisExpressionIsNotSupported0Reason1 { get { return s_resourceManager.GetString("ConvertingOfThisExpressionIsNotSupported0Reason1", Culture); } }
        internal static string DirectSelectingOfRelationshipsIsCurrentlyNotSupportedBySQLECPlugin { get { return s_resourceManager.GetString("DirectSelectingOfRelationshipsIsCurrentlyNotSupportedBySQLECPlugin", Culture); } }
        internal static string DivisionToChunksWorksImproperly { get { return s_resourceManager.GetString("DivisionToChunksWorksImproperly", Culture); } }
        internal static string LeftSideOfExpressionIsNotEqualTo0 { get { return s_resourceManager.GetString("LeftSideOfExpressionIsNotEqualTo0", Culture); } }
        internal static string LeftSideOfExpressionIsUnknown { get { return s_resourceManager.GetString("LeftSideOfExpressionIsUnknown", Culture); } }
        internal static string Operator0IsNotSupportedForECInstanceIDExpression { get { return s_resourceManager.GetString("Operator0IsNotSupportedForECInstanceIDExpression", Culture); } }
        internal static string QueryEngineExpectsSomeECQueryToProcess { get { return s_resourceManager.GetString("QueryEngineExpectsSomeECQueryToProcess", Culture); } }
        internal static string QueryEngineNeedsAnInstanceOfSQLSession { get { return s_resourceManager.GetString("QueryEngineNeedsAnInstanceOfSQLSession", Culture); } }
        internal static string QueryFor0ClassIsNotSupportedBecauseThereIsNoAppropriateActiveMapping { get { return s_resourceManager.GetString("QueryFor0ClassIsNotSupportedBecauseThereIsNoAppropriateActiveMapping", Culture); } }
        internal static string QueryFor0TargetClassIsNotSupportedBecauseThereIsNoAppropriateActiveMapping { get { return s_resourceManager.GetString("QueryFor0TargetClassIsNotSupportedBecauseThereIsNoAppropriateActiveMapping", Culture); } }
        internal static string SourceClassShouldNotBeNull { get { return s_resourceManager.GetString("SourceClassShouldNotBeNull", Culture); } }
        internal static string SqlECPluginDoesnTSupportRelationalOperatorValue0 { get { return s_resourceManager.GetString("SqlECPluginDoesnTSupportRelationalOperatorValue0", Culture); } }
        internal static string ThereAreNoRelationshipsTo0Class { get { return s_resourceManager.GetString("ThereAreNoRelationshipsTo0Class", Culture); } }
        internal static string ThereIsNoDescriptorFor0Class { get { return s_resourceManager.GetString("ThereIsNoDescriptorFor0Class", Culture); } }
        internal static string ThereIsNoDescriptorFor0ClassWithID1 { get { return s_resourceManager.GetString("ThereIsNoDescriptorFor0ClassWithID1", Culture); } }
        internal static string UnknownTypeOfExpressionFound0 { get { return s_resourceManager.GetString("UnknownTypeOfExpressionFound0", Culture); } }
        internal static string UseClassEditorMappingAddInToDefineMapping { get { return s_resourceManager.GetString("UseClassEditorMappingAddInToDefineMapping", Culture); } }
    }
}
