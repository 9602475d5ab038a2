using System;
using Bentley.Internal.MicroStation.ElementHandler;

namespace Bentley.DGNECPlugin
{
    /// <summary>
    /// LocalizedStrings class to be used only as a helper of the ECPluginReferences.dll. Defines all localized
    /// string references that can be localized in this dll.
    /// </summary>
    public sealed class LocalizedStrings
    {
        // constructor kept private to discourage instantiation of this class.
        private LocalizedStrings() { }
        
        /// <summary>
        /// The key used to set RepositoryFileTypes in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string RepositoryFileTypes = "REPOSITORY_FILE_TYPES";

        /// <summary>
        /// The key used to set the label for the "Allow Editing" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string AllowEditingDisplayLabel = "ALLOW_EDITING_DISPLAY_LABEL";
        /// <summary>
        /// The key used to set the "Yes" description for the "Allow Editing" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string AllowEditingOptionsYes = "AllowEditingOptions_Yes";
        /// <summary>
        /// The key used to set the "No" description for the "Allow Editing" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string AllowEditingOptionsNo = "AllowEditingOptions_No";

        /// <summary>
        /// The key used to set the label for the "Show Change Notifications" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string ChangeNotificationsDisplayLabel = "CHANGE_NOTIFICATIONS_DISPLAY_LABEL";
        /// <summary>
        /// The key used to set the "Yes" description for the "Show Change Notifications" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string ChangeNotificationsOptionsYes = "ChangeNotificationsOptions_Yes";
        /// <summary>
        /// The key used to set the "No" description for the "Show Change Notifications" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string ChangeNotificationsOptionsNo = "ChangeNotificationsOptions_No";

        /// <summary>
        /// The key used to set the label for the "Discover Component Types" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string DiscoverComponentTypesDisplayLabel = "DISCOVER_COMPONENT_TYPES_DISPLAY_LABEL";
        /// <summary>
        /// The key used to set the "All" description for the "Discover Component Types" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string DiscoverComponentTypesOptionsAll = "DiscoverComponentTypesOptions_All";
        /// <summary>
        /// The key used to set the "None" description for the "Discover Component Types" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string DiscoverComponentTypesOptionsNone = "DiscoverComponentTypesOptions_None";
        /// <summary>
        /// The key used to set the "Scan for components used in the file" description for the "Discover Component Types" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string DiscoverComponentTypesOptionsScanForComponentsUsedInTheFile = "DiscoverComponentTypesOptions_ScanForComponentsUsedInTheFile";
        /// <summary>
        /// The key used to set the "Scan for schemas stored in the file" description for the "Discover Component Types" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string DiscoverComponentTypesOptionsScanForSchemasStoredInTheFile = "DiscoverComponentTypesOptions_ScanForSchemasStoredInTheFile";

        /// <summary>
        /// The key used to set the label for the "Search Support for External Property Enablers" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string PropertyEnablerSearchSupportDisplayLabel = "PROPERTY_ENABLER_SEARCH_SUPPORT_DISPLAY_LABEL";
        /// <summary>
        /// The key used to set the "All" description for the "Search Support for External Property Enablers" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string PropertyEnablerSearchSupportOptionsAll = "PropertyEnablerSearchSupportOptions_All";
        /// <summary>
        /// The key used to set the "Engineering Content" description for the "Search Support for External Property Enablers" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string PropertyEnablerSearchSupportOptionsEngineeringContent = "PropertyEnablerSearchSupportOptions_EngineeringContent";
        /// <summary>
        /// The key used to set the "None" description for the "Search Support for External Property Enablers" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string PropertyEnablerSearchSupportOptionsNone = "PropertyEnablerSearchSupportOptions_None";

        /// <summary>
        /// The key used to set the label for the "Referenced Models" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string ReferencedModelsDisplayLabel = "REFERENCED_MODELS_DISPLAY_LABEL";
        /// <summary>
        /// The key used to set the "All" description for the "Referenced Models" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string ReferenceModelScopeOptionsAll = "ReferenceModelScopeOptions_All";
        /// <summary>
        /// The key used to set the "DirectOnly" description for the "Referenced Models" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string ReferenceModelScopeOptionsDirectOnly = "ReferenceModelScopeOptions_DirectOnly";
        /// <summary>
        /// The key used to set the "None" description for the "Referenced Models" option in the feature definition xml file for the given DGNECPlugin feature including label and description.
        /// </summary>
        public static readonly string ReferenceModelScopeOptionsNone = "ReferenceModelScopeOptions_None";

        /// <summary>
        /// The key used to look up the message of the exception thrown when connecting to an already connnected file.
        /// </summary>
        public static readonly string ExceptionAddAlreadyOpenedConnection = "Exception_AddAlreadyOpenedConnection";

        /// <summary>
        /// The key used to look up the message of the exception thrown when the given search is not valid for the given repository.
        /// </summary>
        public static readonly string ExceptionSearchNotValidForRepository = "Exception_SearchNotValidForRepository";
        /// <summary>
        /// The key used to look up the message of the exception thrown when the given search is not valid for the given repository, including an errorMessage.
        /// </summary>
        public static readonly string ExceptionSearchNotValidForRepositoryWithErrorMessage = "ExceptionSearchNotValidForRepositoryWithErrorMessage";

        /// <summary>
        /// The key used to look up the message of the exception thrown when could not connect to the given repository.
        /// </summary>
        public static readonly string ExceptionCouldNotConnectToRepository = "Exception_CouldNotConnectToRepository";
        /// <summary>
        /// The key used to look up the message of the exception thrown when there is an error creating a copy of the active file.
        /// </summary>
        public static readonly string ExceptionErrorCreatingCopyOfActiveFile = "Exception_ErrorCreatingCopyOfActiveFile";
        /// <summary>
        /// The key used to look up the message of the exception thrown when there is a general exception.
        /// </summary>
        public static readonly string ExceptionGeneral = "Exception_General";
        /// <summary>
        /// The key used to look up the message of the exception thrown when location should not be empty.
        /// </summary>
        public static readonly string ExceptionLocationShouldNotBeEmpty = "Exception_LocationShouldNotBeEmpty";
        /// <summary>
        /// The key used to look up the message of the exception thrown when model could not be loaded from active design file.
        /// </summary>
        public static readonly string ExceptionModelCouldNotBeLoadedFromActiveDesignFile = "Exception_ModelCouldNotBeLoadedFromActiveDesignFile";
        /// <summary>
        /// The key used to look up the message of the exception thrown when a model or connection is specified, where neither exist.
        /// </summary>
        public static readonly string ExceptionModelDoesNotExist = "Exception_ModelDoesNotExist";
        /// <summary>
        /// The key used to look up the message of the exception thrown when a model is specified, but doesn't exist in the given file.
        /// </summary>
        public static readonly string ExceptionModelDoesNotExistInFile = "Exception_ModelDoesNotExistInFile";
        /// <summary>
        /// The key used to look up the message of the exception thrown when DgnECPluginExtension could not be found for the given ECSchema.
        /// </summary>
        public static readonly string ExceptionNotFoundDgnECPluginExtensionForECSchema = "Exception_NotFoundDgnECPluginExtensionForECSchema";
        /// <summary>
        /// The key used to look up the message of the exception thrown when ECRelationshipClass could not be found in the given ECSchema.
        /// </summary>
        public static readonly string ExceptionNotFoundECRelationshipClassInECSchema = "Exception_NotFoundECRelationshipClassInECSchema";
        /// <summary>
        /// The key used to look up the message of the exception thrown when ECSchema could not be found for the given ECRelationshipClass.
        /// </summary>
        public static readonly string ExceptionNotFoundECSchemaForECRelationshipClass = "Exception_NotFoundECSchemaForECRelationshipClass";
        /// <summary>
        /// The key used to look up the message of the exception thrown when removing a reference that cannot be removed because it is not open.
        /// </summary>
        public static readonly string ExceptionRemoveNotOpenConnection = "Exception_RemoveNotOpenConnection";
        /// <summary>
        /// The key used to look up the message of the exception thrown when a working file cannot be found.
        /// </summary>
        public static readonly string ExceptionUnableToFindWorkingFile = "Exception_UnableToFindWorkingFile";
        /// <summary>
        /// The key used to look up the message of the exception thrown when a file cannot be found.
        /// </summary>
        public static readonly string ExceptionUnableToOpenFile = "Exception_UnableToOpenWorkdgnFile";
        /// <summary>
        /// The key used to look up the message of the exception thrown when there is no active file to which to connect.
        /// </summary>
        public static readonly string ExceptionNoActiveFileToWhichToConnect = "Exception_NoActiveFileToWhichToConnect";
        /// <summary>
        /// The key used to look up the message of the exception thrown when creation of named models is not supported.
        /// </summary>
        public static readonly string ExceptionFailedToCreateCreationOfNamedModelsNotSupported = "ExceptionFailedToCreate_CreationOfNamedModelsNotSupported";
        /// <summary>
        /// The key used to look up the message of the exception thrown when design file already exists.
        /// </summary>
        public static readonly string ExceptionFailedToCreateDesignFileAlreadyExists = "ExceptionFailedToCreate_DesignFileAlreadyExists";
        /// <summary>
        /// The key used to look up the message of the exception thrown when the directory does not exist.
        /// </summary>
        public static readonly string ExceptionFailedToCreateDirectoryDoesNotExist = "ExceptionFailedToCreate_DirectoryDoesNotExist";
        /// <summary>
        /// The key used to look up the message of the exception thrown when file path is blank.
        /// </summary>
        public static readonly string ExceptionFailedToCreateFilePathBlank = "ExceptionFailedToCreate_FilePathBlank";
        /// <summary>
        /// The key used to look up the message of the exception thrown when no seed file is specified.
        /// </summary>
        public static readonly string ExceptionFailedToCreateNoSeedFileSpecified = "ExceptionFailedToCreate_NoSeedFileSpecified";
        /// <summary>
        /// The key used to look up the message of the exception thrown when seed file cannot be not found.
        /// </summary>
        public static readonly string ExceptionFailedToCreateSeedFileNotFound = "ExceptionFailedToCreate_SeedFileNotFound";
        /// <summary>
        /// The key used to look up the message of the exception thrown when failing to create a design file for unknown reasons.
        /// </summary>
        public static readonly string ExceptionFailedToCreateUnknownReason = "ExceptionFailedToCreate_UnknownReason";
        /// <summary>
        /// The key used to look up the message of the exception thrown when attempting to read or write protected memory.
        /// </summary>
        public static readonly string ExceptionAttemptedToReadOrWriteProtectedMemory = "Exception_AttemptedToReadOrWriteProtectedMemory";
        /// <summary>
        /// The key used to look up the message of the exception thrown when items data cannot be read.
        /// </summary>
        public static readonly string ExceptionCannotReadItemsData = "Exception_CannotReadItemsData";
        /// <summary>
        /// The key used to look up the message of the exception thrown when having an invalid file name or path.
        /// </summary>
        public static readonly string ExceptionInvalidFileNameOrPath = "Exception_InvalidFileNameOrPath";

        /// <summary>
        /// The key used to look up the message of the wait form message for discovering types of components
        /// </summary>
        public static readonly string WaitFormDiscoverTypesOfComponents = "WaitForm_DiscoverinTypesOfComponents";
        /// <summary>
        /// The key used to look up the message of the wait form message for discovering types of components in file
        /// </summary>
        public static readonly string WaitFormDiscoverTypesOfComponentsInFile = "WaitForm_DiscoverinTypesOfComponentsInFile";

        /// <summary>
        /// The key used to look up the text of the options form checkbox for showing schemas.
        /// </summary>
        public static readonly string OptionsFormShowSchemasCheckBoxText = "Options_ShowSchemasCheckBoxText";
        /// <summary>
        /// The key used to look up the text of the options form checkbox for showing classes.
        /// </summary>
        public static readonly string OptionsFormShowClassesCheckBoxText = "Options_ShowClassesCheckBoxText";
        /// <summary>
        /// The key used to look up the text of the options form checkbox for filtering classes.
        /// </summary>
        public static readonly string OptionsFormFilterClassesCheckBoxText = "Options_FilterClassesCheckBoxText";
        /// <summary>
        /// The key used to look up the text of the options form checkbox for showing hidden elements.
        /// </summary>
        public static readonly string OptionsFormShowHiddenCheckBoxText = "Options_ShowHiddenCheckBoxText";
        /// <summary>
        /// The key used to look up the text of the options form checkbox for using hierarchical organization.
        /// </summary>
        public static readonly string OptionsFormHierarchicalOrganizationCheckBoxText = "Options_HierarchicalOrganizationCheckBoxText";
        /// <summary>
        /// The key used to look up the text of the options form checkbox for showing relationship classes.
        /// </summary>
        public static readonly string OptionsFormShowRelationshipClassesCheckBoxText = "Options_ShowRelationshipClassesCheckBoxText";
        /// <summary>
        /// The key used to look up the text of the options form group box for tree presentation options.
        /// </summary>
        public static readonly string OptionsFormTreePresentationOptionsGroupBoxText = "Options_TreePresentationOptionsGroupBoxText";
        /// <summary>
        /// The key used to look up the text of the options form button for building a search.
        /// </summary>
        public static readonly string OptionsFormBuildSearchButtonText = "Options_BuildSearchButtonText";
        /// <summary>
        /// The key used to look up the text of the options form button when no search is defined.
        /// </summary>
        public static readonly string OptionsFormBuildNoSearchDefined = "Options_BuildNoSearchDefined";
        /// <summary>
        /// The key used to look up the text of the options form button for clearing a search.
        /// </summary>
        public static readonly string OptionsFormClearSearchButtonText = "Options_ClearSearchButtonText";
        /// <summary>
        /// The key used to look up the text of the options form group box for build search options.
        /// </summary>
        public static readonly string OptionsFormBuildSearchGroupBoxText = "Options_BuildSearchGroupBoxText";
        /// <summary>
        /// The key used to look up the text of the options form group box for build search options when search is defined.
        /// </summary>
        public static readonly string OptionsFormBuildSearchLabelSearchDefined = "Options_BuildSearchLabelSearchDefined";
        /// <summary>
        /// The key used to look up the text of the options form group box for build search options when no search is defined.
        /// </summary>
        public static readonly string OptionsFormBuildSearchLabelNoSearch = "Options_BuildSearchLabelNoSearch";
        /// <summary>
        /// The key used to look up the text of the options form label for maximum number of items.
        /// </summary>
        public static readonly string OptionsFormMaximumNumberOfItemsLabel = "Options_MaximumNumberOfItems";
        /// <summary>
        /// The key used to look up the text of the options form checkbox for showing natural hierarchy.
        /// </summary>
        public static readonly string OptionsFormShowNaturalHierarchyCheckBoxText = "Options_ShowNaturalHierarchyCheckBoxText";

        /// <summary>
        /// The key used to look up the text of the tree form context menu list.
        /// </summary>
        public static readonly string DgnTreeContextMenuListLabel = "DgnTreeContextMenu_MenuListLabel";
        /// <summary>
        /// The key used to look up the text of the tree form context menu command for changing threshold.
        /// </summary>
        public static readonly string DgnTreeContextMenuChangeThresholdCommandLabel = "DgnTreeContextMenu_ChangeThresholdCommandLabel";
        /// <summary>
        /// The key used to look up the text for "Change Threshold" description.  Allows user to define the number of instances that can be displayed at one time.
        /// </summary>
        public static readonly string DgnTreeContextMenuChangeThresholdCommandDescription = "DgnTreeContextMenu_ChangeThresholdCommandDescription";
        /// <summary>
        /// The key used to look up the text of the tree form context menu list when ECObjectTree(s) have been selected.
        /// </summary>
        public static readonly string DgnTreeSelectedItems = "DgnTreeSelectedItems";

        /// <summary>
        /// The key used to look up the text of the warning message text used when the current query is not compatible with the ECRepository.
        /// </summary>
        public static readonly string OptionsFormIncompatibleSearchWarningMessageText = "Options_IncompatibleSearchWarningMessageText";
        /// <summary>
        /// The key used to look up the text of the warning message title used when the current query is not compatible with the ECRepository.
        /// </summary>
        public static readonly string OptionsFormIncompatibleSearchWarningMessageTitle = "Options_IncompatibleSearchWarningMessageTitle";
        /// <summary>
        /// The key used to look up the text of the warning message text used when the current query has changed and is now defined but not saved.
        /// </summary>
        public static readonly string OptionsFormUnsavedDefinedSearchMessageText = "Options_UnsavedDefinedSearchMessageText";
        /// <summary>
        /// The key used to look up the text of the warning message title used when the current query has changed and the search options are now defined.
        /// </summary>
        public static readonly string OptionsFormDefinedSearchMessageTitle = "Options_DefinedSearchMessageTitle";
        /// <summary>
        /// The key used to look up the text of the message text used when the current query has been cleared and the search options are now blank.
        /// </summary>
        public static readonly string OptionsFormDefinedSearchClearMessageText = "Options_DefinedSearchClearMessageText";

        /// <summary>
        /// The key used to look up the description assigned to the TreeSupplier's Connection Tree Display Name when the Repository Connection could not be created.
        /// </summary>
        public static readonly string TreeSupplierCouldNotConnectToRepository = "DGNTreeSupplierCouldNotConnectToRepository";
        /// <summary>
        /// The key used to look up the description assigned to the TreeSupplier's Connection Tree Display Name when unable to retrieve the name for the Active File.
        /// </summary>
        public static readonly string TreeSupplierDefaultActiveModelTreeName = "DGNTreeSupplierDefaultActiveModelTreeName";
        /// <summary>
        /// The key used to look up the description assigned to the TreeSupplier's Active Model Tree Display Name when able to retrieve the name for the Active File.
        /// </summary>
        public static readonly string TreeSupplierActiveModelTreeName = "DGNTreeSupplierActiveModelTreeName";

        /// <summary>
        /// The key used to look up the description assigned to the TreeDefinition Repository Name.
        /// </summary>
        public static readonly string TreeDefinitionRepositoryName = "ECBTreeDefinitionRepositoryName";
        /// <summary>
        /// The key used to look up the description assigned to the TreeDefinition Repository Item's ToolTip.
        /// </summary>
        public static readonly string TreeDefinitionRepositoryToolTip = "ECBTreeDefinitionRepositoryToolTip";

        /// <summary>
        /// The key used to look up the description assigned to the "Active Model" string.
        /// </summary>
        public static readonly string LocationActiveModel = "LocationActiveModel";

        /// <summary>
        ///  The key used to look up the text used when showing message that there are unloadable instances.
        /// </summary>
        public static readonly string MessageCenterUnableToLoadInstances = "MessageCenter_UnableToLoadInstances";

        /// <summary>
        /// The key used to look up the description assigned to the "Result does not include all instances because many exist" string.
        /// </summary>
        public static readonly string WarningUnableToScanAllInstances = "Warning_UnableToScanAllInstances";

        /// <summary>
        /// The key used to look up the description assigned to the "ECXAttributesExtension Friend Name" string.
        /// </summary>
        public static readonly string ECXAttributesExtensionFriendlyName = "ECXAttributesExtension_FriendlyName";

        /// <summary>
        /// The key used to look up the title of the wait form when in waiting mode.
        /// </summary>
        public static readonly string WaitFormTitlePleaseWait = "WaitFormTitle_PleaseWait";
        /// <summary>
        /// The key used to look up the title of the wait form when the mode is counting items.
        /// </summary>
        public static readonly string WaitFormLabelCountingItems = "WaitFormLabel_CountingItems";
        /// <summary>
        /// The key used to look up the count of items by type when tree is being opened.
        /// </summary>
        public static readonly string ItemsCountingTotalCount = "ItemsCounting_TotalCount";
        /// <summary>
        /// The key used to look up the message for when items counting has failed.
        /// </summary>
        public static readonly string ItemsCountingFailed = "ItemsCountingFailed";
        /// <summary>
        /// The key used to look up the message used when ItemsCounting fails.
        /// </summary>
        public static readonly string ItemsSearchFailed = "ItemsSearchFailed";
        /// <summary>
        /// The key used to look up the title of the wait form when the mode is Dumping.
        /// </summary>
        public static readonly string WaitFormLabelDumping = "WaitFormLabel_Dumping";
        /// <summary>
        /// The key used to look up the dumping message.
        /// </summary>
        public static readonly string DumpingMessage = "DumpingMessage";
        /// <summary>
        /// The key used to look up the message for the Unrecognized parameters error message.
        /// </summary>
        public static readonly string ErrorDumpUnrecognizedParametersMessage = "Error_DumpUnrecognizedParametersMessage";
        /// <summary>
        /// The key used to look up the message for the Unrecognized parameters error message details.
        /// </summary>
        public static readonly string ErrorDumpUnrecognizedParametersMessageDetails = "Error_DumpUnrecognizedParametersMessageDetails";
        /// <summary>
        /// The key used to look up the message for the Invalid File path/name error message.
        /// </summary>
        public static readonly string ErrorDumpInvalidPathMessage = "Error_DumpInvalidPathMessage";
        /// <summary>
        /// The key used to look up the message used when trying to create a DesignFileConnection to a write-protected file.
        /// </summary>
        public static readonly string ReferenceFileIsWriteProtected = "ReferenceFileIsWriteProtected";

        /// <summary>
        /// The key used to look up the message used to prompt the user to select schemas to update.
        /// </summary>
        public static readonly string ChooseSchemasToUpdate = "ChooseSchemasToUpdate";
        /// <summary>
        /// The key used to look up the message used when schemas cannot be found in the file.
        /// </summary>
        public static readonly string CannotFindSpecifiedSchemas = "CannotFindSpecifiedSchemas";
        /// <summary>
        /// The key used to look up the message used when no schemas cannot be found in the file.
        /// </summary>
        public static readonly string CannotFindSchemas = "CannotFindSchemas";
        /// <summary>
        /// The key used to look up the message used when a schema cannot be loaded from the active reference file.
        /// </summary>
        public static readonly string CannotLoadSchema = "CannotLoadSchema";
        /// <summary>
        /// The key used to look up the message used when trying to update schemas in a workspace reference file.
        /// </summary>
        public static readonly string CannotUpdateReadOnlyFile = "CannotUpdateReadOnlyFile";
        /// <summary>
        /// The key used to look up the message used when updating schemas.
        /// </summary>
        public static readonly string UpdatingSchemas = "UpdatingSchemas";
        /// <summary>
        /// The key used to look up the message used when updates are complete.
        /// </summary>
        public static readonly string SchemasWereUpdatedSuccessfully = "SchemasWereUpdatedSuccessfully";
        /// <summary>
        /// The key used to look up the message header when list of updated schemas is displayed.
        /// </summary>
        public static readonly string UpdatedSchemas = "UpdatedSchemas";

        /// <summary>
        /// The key used to look up the message used when checking element for ambiguous items.
        /// </summary>
        public static readonly string AmbiguousItemsFoundMessage = "AmbiguousItemsFoundMessage";
        /// <summary>
        /// The key used to look up the message used when Ambiguous items are found.
        /// </summary>
        public static readonly string AmbiguousItemsFoundMessageDetails = "AmbiguousItemsFoundMessageDetails";
        /// <summary>
        /// The key used to look up the message used when checking element for incompatible itemType libraries.
        /// </summary>
        public static readonly string IncompatibleItemTypeLibrariesFoundMessage = "IncompatibleItemTypeLibrariesFoundMessage";
        /// <summary>
        /// The key used to look up the message used when checking element for incompatible itemType libraries.
        /// </summary>
        public static readonly string IncompatibleItemTypeLibrariesFoundCompatibleDetails = "IncompatibleItemTypeLibrariesFoundCompatibleDetails";
        /// <summary>
        /// The key used to look up the message used when checking element for incompatible itemType libraries.
        /// </summary>
        public static readonly string IncompatibleItemTypeLibrariesFoundIncompatibleDetails = "IncompatibleItemTypeLibrariesFoundIncompatibleDetails";
        /// <summary>
        /// The key used to look up the description assigned to the "Multiple ECObjects with the same Schema found" string.
        /// </summary>
        public static readonly string MultipleObjectsOfTheSameSchemaFoundMessage = "MultipleObjectsOfTheSameSchemaFoundMessage";
        /// <summary>
        /// The key used to look up the message used when Missing External Item Type Libraries are found.
        /// </summary>
        public static readonly string MissingExternalItemTypeLibrariesWarningMessage = "MissingExternalItemTypeLibrariesWarningMessage";
        /// <summary>
        /// The key used to look up the messages used when Missing External Item Type Libraries are found.
        /// </summary>
        public static readonly string MissingExternalItemTypeLibrariesWarningDetails = "MissingExternalItemTypeLibrariesWarningDetails";

        /// <summary>
        /// The key used to look up the message used when user is updating v8i reference file.
        /// </summary>
        public static readonly string Unknown = "Unknown";
        /// <summary>
        /// The key used to look up the message used when user is updating v8i reference file.
        /// </summary>
        public static readonly string None = "None";
        /// <summary>
        /// Displayed when an error occurs after a reference has been attached.
        /// </summary>
        public static readonly string ErrorAfterReferenceGotAttachedMessage = "ErrorAfterReferenceGotAttachedMessage";
        /// <summary>
        /// Displayed when an error occurs after a reference has been detatched.
        /// </summary>
        public static readonly string ErrorAfterReferenceGotDetachedMessage = "ErrorAfterReferenceGotDetachedMessage";
        /// <summary>
        /// Displayed when the findCorruptedItems command scans the design file.
        /// </summary>
        public static readonly string ScanningCorruptedItemsMessage = "ScanningCorruptedItemsMessage";
        /// <summary>
        /// Displayed when the findCorruptedItems command has finished running.
        /// </summary>
        public static readonly string CorruptedItemsFoundAndFixedMessage = "CorruptedItemsFoundAndFixedMessage";
        /// <summary>
        /// Displayed when the dump command usage message is displayed.
        /// </summary>
        public static readonly string DumpUsageMessage = "DumpUsageMessage"; 
        /// <summary>
        /// Displayed when the dump command usage message details are displayed.
        /// </summary>
        public static readonly string DumpUsageDetails = "DumpUsageDetails";
        /// <summary>
        /// Displayed when the dump command uses invalid arguments.
        /// </summary>
        public static readonly string InvalidArgument = "InvalidArgument";
        /// <summary>
        /// Displayed when the update references command fails to retrieve information about the active DgnComponent.
        /// </summary>
        public static readonly string InvalidRelation = "InvalidRelation";
        /// <summary>
        /// Displayed when there is no strategy for the schema.
        /// </summary>
        public static readonly string NoStrategyForSchema = "NoStrategyForSchema";
        /// <summary>
        /// The key used to look up the message used when trying to create DesignFileConnection to the given file name.
        /// </summary>
        public static readonly string CannotOpenDesignFile = "CannotOpenDesignFile";
        /// <summary>
        /// Displayed when a saved search is invalid or cannot be opened.
        /// </summary>
        public static readonly string CannotOpenSavedSearch = "CannotOpenSavedSearch";
        /// <summary>
        /// Displayed when a search cannot be saved.
        /// </summary>
        public static readonly string CannotSaveSearch = "CannotSaveSearch";
        /// <summary>
        /// Displayed when something goes wrong that there is just no more information about.
        /// </summary>
        public static readonly string Error = "Error";
    }
}
