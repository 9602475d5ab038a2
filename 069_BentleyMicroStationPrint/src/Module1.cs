/// <summary>
/// Builds two lightweight EC class definitions for print overrides. LevelOverride holds two string
/// properties and a boolean, and ReferenceOverride holds one string property and a boolean. Both
/// methods get their property types from the PrintSetItemLwClass factory helpers. Each property is
/// created with its name passed as both the first and third constructor argument, then added in a
/// fixed order before the class is returned. The methods share no state, so they can be called in
/// any order.
/// </summary>
internal class Module1 {
    /// <summary>
    /// Returns a new class named LevelOverride whose properties are added in the order
    /// LevelNameRegex, FileNameRegex, IsOn.
    /// </summary>
    internal static global::Bentley.ECObjects.Lightweight.LightweightClass CreateLevelOverrideClass(global::Bentley.ECObjects.Schema.IECSchema schema) {
        global::Bentley.ECObjects.Lightweight.LightweightClass levelOverrideClass = new global::Bentley.ECObjects.Lightweight.LightweightClass("LevelOverride", true);
        string isOnName;
        string fileNameRegexName;
        string levelNameRegexName;
        global::Bentley.ECObjects.Lightweight.LightweightStringType stringType;
        global::Bentley.ECObjects.Lightweight.LightweightProperty isOnProperty;
        global::Bentley.ECObjects.Lightweight.LightweightProperty fileNameRegexProperty;
        global::Bentley.ECObjects.Lightweight.LightweightProperty levelNameRegexProperty;
        global::Bentley.ECObjects.Lightweight.LightweightBooleanType booleanType = Bentley.MicroStation.Print.PrintSetItemLwClass.CreateLwBooleanType();
        stringType = Bentley.MicroStation.Print.PrintSetItemLwClass.CreateLwStringType();
        levelNameRegexName = "LevelNameRegex";
        // Both string properties below use the same stringType object obtained above.
        levelNameRegexProperty = new global::Bentley.ECObjects.Lightweight.LightweightProperty(levelNameRegexName, stringType, levelNameRegexName);
        levelOverrideClass.Add(levelNameRegexProperty);
        fileNameRegexName = "FileNameRegex";
        fileNameRegexProperty = new global::Bentley.ECObjects.Lightweight.LightweightProperty(fileNameRegexName, stringType, fileNameRegexName);
        levelOverrideClass.Add(fileNameRegexProperty);
        isOnName = "IsOn";
        isOnProperty = new global::Bentley.ECObjects.Lightweight.LightweightProperty(isOnName, booleanType, isOnName);
        levelOverrideClass.Add(isOnProperty);
        return levelOverrideClass;
    }

    /// <summary>
    /// Built the same way as CreateLevelOverrideClass but without the level-name property, so a
    /// ReferenceOverride holds only FileNameRegex followed by IsOn.
    /// </summary>
    internal static global::Bentley.ECObjects.Lightweight.LightweightClass CreateReferenceOverrideClass(global::Bentley.ECObjects.Schema.IECSchema schema) {
        global::Bentley.ECObjects.Lightweight.LightweightClass referenceOverrideClass = new global::Bentley.ECObjects.Lightweight.LightweightClass("ReferenceOverride", true);
        string isOnName;
        string fileNameRegexName;
        global::Bentley.ECObjects.Lightweight.LightweightProperty isOnProperty;
        global::Bentley.ECObjects.Lightweight.LightweightProperty fileNameRegexProperty;
        global::Bentley.ECObjects.Lightweight.LightweightStringType stringType;
        global::Bentley.ECObjects.Lightweight.LightweightBooleanType booleanType = Bentley.MicroStation.Print.PrintSetItemLwClass.CreateLwBooleanType();
        stringType = Bentley.MicroStation.Print.PrintSetItemLwClass.CreateLwStringType();
        fileNameRegexName = "FileNameRegex";
        fileNameRegexProperty = new global::Bentley.ECObjects.Lightweight.LightweightProperty(fileNameRegexName, stringType, fileNameRegexName);
        referenceOverrideClass.Add(fileNameRegexProperty);
        isOnName = "IsOn";
        // In both classes IsOn is the last property added, after the string properties.
        isOnProperty = new global::Bentley.ECObjects.Lightweight.LightweightProperty(isOnName, booleanType, isOnName);
        referenceOverrideClass.Add(isOnProperty);
        return referenceOverrideClass;
    }
}
