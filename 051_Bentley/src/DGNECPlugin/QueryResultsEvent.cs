using System.Collections.Generic;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Repository;
using Bentley.Collections;
using Bentley.EC.Persistence;


namespace Bentley.DGNECPlugin
    {
    public enum ChangeNotificationsOptions
        {
        Yes,
        No
        }

    public enum ReferenceModelScopeOptions
        {
        All,
        DirectOnly,
        None
        }

    public enum DiscoverComponentTypesOptions
        {
        All,
        None,
        ScanForSchemasStoredInTheFile,
        ScanForComponentsUsedInTheFile,
        InterpretCopyDuplicateFromDGNIDs
        }

    public enum AllowEditingOptions
        {
        Yes,
        No
        }

    public enum PropertyEnablerSearchSupportOptions
        {
        All,
        None,
        EngineeringContent,
        ReportPropertiesFromPrimaryOnly
        }
    }

namespace Bentley.ECPlugin.Common
	{

   /// <summary>
   /// Describes how a dependency changed between two states.
   /// </summary>
   public enum DependencyChangeStatus
       {
       None,                // no change
       Changed,             // The dependency is a relationship and was changed.
       Deleted,             // The dependency was deleted.
       Resolved,            // The dependency was unresolved and is now resolved
       Unresolved,          // The dependency was resolved and is now unresolved
       }


    /// <summary>
    /// Chooses which repository notifications a hook registers for.
    /// </summary>
    public enum EventHookType
        {
        None,                // No hook registered
        UndoRedo,            // Register for undo, redo W_EVENT_UNDO_N_RECALL notification when all types of change units should be reported.
        TransactionChange,   // Register for TXN_BEFORE_ADDITION and TXN_AFTER_ADDITION and ACTION_MANIFEST_CHANGED
        RelationshipUndoRedo,// Register for undo, redo W_EVENT_UNDO_N_RECALL notification when only relationship change units should be reported.
        Reload,              // Register for notification when the file is reloaded.
        }

#region Delegates

    public delegate void RedoHandler (ECRepositoryReinstateChangeEventArgs args);
    public delegate void ReloadHandler();
    public delegate void TransactionChangeHandler (ECRepositoryActionChangeEventArgs args);
    public delegate void UndoHandler (ECRepositoryReverseChangeEventArgs args);

    /*
     ** LoadInstanceDelegate and LoadSelectedRelatedInstancesDelegate are declared here because Dgneclasses.cs
     ** needs them, but we can't directly depend on QueryResultsDataSupplier.cs because it uses DGN-type-specifc
     ** functions directly.
     */
    public delegate void LoadInstanceDelegate (object evaluator, string[] instanceIds, IList<IECInstance> results);

    /// <summary>
    /// QueryResultsDataSupplier calls this once for every instance it yields. The dictionary passed
    /// in is the supplier's shared instance map.
    /// </summary>
    public delegate void LoadSelectedRelatedInstancesDelegate
        (RepositoryConnection connection,
        IECInstance inst,
        SelectCriteria selectClause,
        LoadModifiers loadModifiers,
        Dictionary<string, IECInstance> instancesDictionary,
        object dgnECQueryEvaluator,
        IExtendedParameters extendedParameters);
    #endregion

    #region Enums
    /// <summary>
    /// The values are explicit so the numbers stay fixed even if members are reordered. Action,
    /// Reverse and Reinstate line up with the action, undo and redo event args.
    /// </summary>
    public enum TransactionType
        {
        Action = 0,
        Reverse = 1,
        Reinstate = 2
        }

    /// <summary>
    /// Accepted is 0, the default value of the field, so a status that is never set reads as
    /// Accepted.
    /// </summary>
    public enum TransactionChangeAllowStatus
        {
        Accepted = 0,
        Rejected = 1
        }
    #endregion
    }
