/*
 * Carries the changes a repository reports for an action, undo or redo, and checks them against an
 * expected ChangeSet. The base event-args class keeps each change both in one combined list and in
 * separate instance and relationship lists. CheckAgainstChangeSet matches each expected instance
 * to a reported change and marks each match with a boolean stored in the change's extended data
 * through VisitedInfoAccessor. It then reports every reported change left unmarked and clears all
 * marks before returning. The action subclass adds flags that handlers can set on the event.
 */
using Bentley.Collections;
using Bentley.Diagnostics;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;


#pragma warning disable 612, 618

namespace Bentley.ECPlugin.Common
    {
    /// <summary>
    /// Reads and writes the boolean visited mark kept in a ChangeInfo's extended data;
    /// CheckAgainstChangeSet sets it, CheckIfAllVisited reads it, and ClearVisited resets it.
    /// </summary>
    internal class VisitedInfoAccessor : NamedValueAccessor <VisitedInfoAccessor, bool>
        {
        }

    /// <summary>
    /// Holds the reported changes twice: once as the combined Infos list and once split into
    /// instance changes and relationship changes, which the lookups in CheckAgainstChangeSet
    /// search.
    /// </summary>
    public abstract class ECRepositoryChangeEventArgs : EventArgs
        {
        private static ILogger s_log = Bentley.ECSystem.Logging.LoggerManager.CreateLogger ("DgnECPlugin.ECRepositoryChangeEventArgs");

        private RepositoryConnection m_connection;
        private List<ChangeInfo> m_changes;
        private List<ECInstanceChangeInfo> m_instanceChanges;
        private List<ECRelationshipChangeInfo> m_relationChanges;
        
        /// <summary>
        /// Splits a mixed list into the typed lists; a null list leaves both typed lists empty, and
        /// an item of neither type stays in Infos but in neither typed list.
        /// </summary>
        protected ECRepositoryChangeEventArgs (RepositoryConnection connection, List<ChangeInfo> changes)
            {
            m_connection = connection;
            m_changes = changes;
            m_instanceChanges = new List<ECInstanceChangeInfo> ();
            m_relationChanges = new List<ECRelationshipChangeInfo> ();
            if (null != m_changes)
                {
                foreach (ChangeInfo info in changes)
                    {
                    // The relationship test comes first, so an item that is a relationship change
                    // lands only in the relationship list.
                    ECRelationshipChangeInfo relationshipChangeInfo = info as ECRelationshipChangeInfo;
                    if (null != relationshipChangeInfo)
                        {
                        m_relationChanges.Add (relationshipChangeInfo);
                        }
                    else
                    {
                        ECInstanceChangeInfo objectChangeInfo = info as ECInstanceChangeInfo;
                        if (null != objectChangeInfo)
                            {
                            m_instanceChanges.Add (objectChangeInfo);
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// The typed lists are kept by reference, and the combined list is rebuilt as all instance
        /// changes followed by all relationship changes; a null typed list adds nothing to Infos
        /// and is returned as null by its property.
        /// </summary>
        protected ECRepositoryChangeEventArgs (RepositoryConnection connection, List<ECInstanceChangeInfo> instanceChanges, List<ECRelationshipChangeInfo> relationChanges)
            {
            m_connection = connection;
            m_instanceChanges = instanceChanges;
            m_relationChanges = relationChanges;
            m_changes = new List<ChangeInfo>();
            if (null != m_instanceChanges)
                {
                foreach (ECInstanceChangeInfo info in m_instanceChanges)
                    {
                    m_changes.Add(info);
                    }
                }
            if (null != m_relationChanges)
                {
                foreach (ECRelationshipChangeInfo info in m_relationChanges)
                    {
                    m_changes.Add(info);
                    }
                }
            }

        public RepositoryConnection Connection
            {
            get
                {
                return m_connection;
                }
            }
        public IEnumerable <ChangeInfo> Infos
            {
            get
                {
                return m_changes;
                }
            }
        public List<ECInstanceChangeInfo> ObjectChanges
            {
            get
                {
                return m_instanceChanges;
                }
            }
        public List<ECRelationshipChangeInfo> RelationChanges
            {
            get
                {
                return m_relationChanges;
                }
            }

        /// <summary>
        /// Resets every mark, so one check's marks cannot make a change look already matched in a
        /// later check.
        /// </summary>
        private void ClearVisited ()
            {
            foreach (ChangeInfo expectedChange in m_changes)
                {
                VisitedInfoAccessor.SetIn (expectedChange.ExtendedDataValueSetter, false);
                }
            }

        /// <summary>
        /// Returns the first reported change whose action equals the expected state, matched for a
        /// relationship on both source and target instance ids and otherwise on the instance id; it
        /// does not look at visited marks, so two expected instances can resolve to the same
        /// change.
        /// </summary>
        private ChangeInfo FindInListOfChanges (IECInstance instance, ChangeSetElementState state)
            {
            IECRelationshipInstance relation = instance as IECRelationshipInstance;

            if (relation != null)
                {
                foreach (ECRelationshipChangeInfo change in m_relationChanges)
                    {
                    String source = relation.Source.InstanceId;
                    String target = relation.Target.InstanceId;

                    if (change.SourceInstanceId.Equals (source) && change.TargetInstanceId.Equals (target) && state==change.Action)
                        {
                        return change;
                        }
                    }
                }
            else
                {
                foreach (ECInstanceChangeInfo change in m_instanceChanges)
                    {
                    String instanceId = instance.InstanceId;
                    if (change.InstanceId.Equals (instanceId) && state == change.Action)
                        {
                        return change;
                        }
                    }
                }
            return null;
            }

        /// <summary>
        /// Any reported change that no expected instance matched is logged as an error and added to
        /// the failures; matched ones are only traced.
        /// </summary>
        private void CheckIfAllVisited (List<String> failureMessageList)
            {
            foreach (ChangeInfo actualChange in m_changes)
                {
                bool visited = false;
                VisitedInfoAccessor.TryGetFrom (actualChange.ExtendedData, out visited);
                if (visited)
                    {
                    if (s_log.isSeverityEnabled (Bentley.Logging.SEVERITY.trace))
                        {
                        s_log.trace ("Change " + GetChangeString (actualChange) + " occurred in the transaction.");
                        }
                    }
                else
                    {
                    String message = "Unexpected change " + GetChangeString (actualChange) + " occurred in the transaction.";
                    s_log.error (message);
                    failureMessageList.Add (message);
                    }
                }
            }

        /// <summary>
        /// Prefers the new-state instance's text, which describes the instance itself, and
        /// otherwise falls back to the change's own text.
        /// </summary>
        private static string GetChangeString (ChangeInfo change)
            {
            ECInstanceChangeInfo info = change as ECInstanceChangeInfo;
            if (info != null && info.NewStateInstance != null)
                {
                return info.NewStateInstance.ToString ();
                }
            return change.ToString ();
            }
     
        /// <summary>
        /// Returns true only if every expected instance found its reported change exactly once and
        /// no reported change is left over. Example: expected {A New}, reported {A New, B Deleted}:
        /// A is marked, B stays unmarked, so one "Unexpected change" message is produced and the
        /// result is false.
        /// </summary>
        public Boolean CheckAgainstChangeSet (ChangeSet changeSetOfExpectedChanges, out string[] failureMessages)
            {
            NamedTimer timer = new NamedTimer ("CheckAgainstChangeSet");
            timer.Start ();

            List<String> failureMessageList = new List<string> ();
            try
                {
                // The state comes from the change set itself, so the same instance is looked up
                // with the action it is expected to have.
                foreach (IECInstance instance in changeSetOfExpectedChanges)
                    {
                    ChangeSetElementState expectedState = changeSetOfExpectedChanges.GetState (instance);
                    ChangeInfo actualChange = FindInListOfChanges (instance, expectedState);

                    if (null == actualChange)       // Is the expected change in the list of changes?
                        {
                        // An expected relationship deletion with no matching Deleted change is
                        // instead accepted as two changes: the baseline relationship reported as
                        // New and the current relationship reported as Modified, each checked and
                        // marked on its own.
                        if (instance is IECRelationshipInstance && expectedState == ChangeSetElementState.Deleted)
                            {
                            IECRelationshipInstance baseline = changeSetOfExpectedChanges.GetBaseline (instance) as IECRelationshipInstance;
                            VerifyExpectedState (baseline, ChangeSetElementState.New, failureMessageList);
                            VerifyExpectedState (instance, ChangeSetElementState.Modified, failureMessageList);
                            }
                        else
                            {
                            ReportFailureToFindExpectedChange (instance, expectedState, failureMessageList);
                            }
                        continue;
                        }

                    // Don't allow duplicate changes
                    bool visited = false;
                    // A reported change already marked by an earlier expected instance counts as a
                    // failure rather than a second match.
                    VisitedInfoAccessor.TryGetFrom (actualChange.ExtendedData, out visited);
                    if (visited)
                        {
                        string message = "Change " + expectedState + " on instance ["
                                        + instance.ClassDefinition.Name + "' "
                                        + instance.InstanceId + "] is was found twice in the transaction.";
                        failureMessageList.Add (message);
                        continue;
                        }

                    // Marking here is what keeps this change from being reported as unexpected by
                    // CheckIfAllVisited.
                    VisitedInfoAccessor.SetIn (actualChange.ExtendedDataValueSetter, true);
                    }
                // Leftover checks must run after the loop, once every expected instance has had
                // the chance to mark its change.
                CheckIfAllVisited (failureMessageList);
                failureMessages = new string[failureMessageList.Count];
                failureMessageList.CopyTo (failureMessages);
                }
            finally
                {
                // Runs even if matching throws, so marks never outlive this call.
                ClearVisited ();
                }
            // Timing is logged only when the check completes without an exception.
            timer.Stop();
            s_log.info(String.Format(CultureInfo.CurrentCulture, "CheckAgainstChangeSet completed in {0:0.0000} seconds", timer.ElapsedSeconds));
            return failureMessageList.Count == 0;
            }

        /// <summary>
        /// Writes one line per typed change, instance changes first; items that are in neither
        /// typed list are not written.
        /// </summary>
        public void Dump (QueryResults.DumpDelegate dumpLine)
            {
            foreach(ECInstanceChangeInfo instanceChange in m_instanceChanges)
                {
                dumpLine ("Change " + instanceChange.Action + " of type " + instanceChange.TransactionType + " on " + instanceChange.SourceId + "NewState=" + instanceChange.NewStateInstance);
                }
            foreach (ECRelationshipChangeInfo relationshipChange in m_relationChanges)
                {
                dumpLine ("Change " + relationshipChange.Action + " of type " + relationshipChange.TransactionType + " on " + relationshipChange.SourceId + " "
                            + relationshipChange.Relation + " SourceInstanceId=" + relationshipChange.SourceInstanceId + " TargetInstanceId=" + relationshipChange.TargetInstanceId);
                }
            }


        /// <summary>
        /// Marks the found change without the duplicate test of the main loop, and reports the
        /// expected change as missing when no match exists.
        /// </summary>
        private void VerifyExpectedState (IECInstance relInstance, ChangeSetElementState expectedState, List<string> failureMessageList)
            {
            ChangeInfo actualChange = FindInListOfChanges (relInstance, expectedState);
            if (null == actualChange)       // Is the expected change in the list of changes?
                {
                ReportFailureToFindExpectedChange (relInstance, expectedState, failureMessageList);
                return;
                }
            VisitedInfoAccessor.SetIn (actualChange.ExtendedDataValueSetter, true);
            }

        /// <summary>
        /// Builds the missing-change message from the expected state, the class name and the
        /// instance id.
        /// </summary>
        private static void ReportFailureToFindExpectedChange (IECInstance instance, ChangeSetElementState expectedState, List<string> failureMessageList)
            {
            String message = "Expected change " + expectedState + " on instance ["
                               + instance.ClassDefinition.Name + "' "
                               + instance.InstanceId + "] did not occur in the transaction.";
            failureMessageList.Add (message);
            }
        }

    // These events happen when we Undo, Redo or just apply an Undoable transaction (reversible, reinstatable, or undoable action)
    public class ECRepositoryReverseChangeEventArgs : ECRepositoryChangeEventArgs
        {
        //--Undo reversal happens
        public ECRepositoryReverseChangeEventArgs (RepositoryConnection connection, List <ChangeInfo> infos) 
            : base (connection, infos)
            {
            }
        }
    /// <summary>
    /// Event arguments for a redo; it adds nothing to the base class.
    /// </summary>
    public class ECRepositoryReinstateChangeEventArgs : ECRepositoryChangeEventArgs
        {
        //--Redo reinstate happens
        public ECRepositoryReinstateChangeEventArgs (RepositoryConnection connection, List<ChangeInfo> infos) 
            : base (connection, infos)
            {
            }
        }
    /// <summary>
    /// Event arguments for a pending action. AllowStatus starts as Accepted because that member is
    /// the enum's zero value, and QueueEmpty and NoActionProcessed start as false until a handler
    /// sets them.
    /// </summary>
    public class ECRepositoryActionChangeEventArgs : ECRepositoryChangeEventArgs
        {
        TransactionChangeAllowStatus m_allowStatus;
        bool m_queueEmpty;
        bool m_noActionProcessed;
        //--Manifest Transactions--
        //--transaction occurs when pending actions happen
        public ECRepositoryActionChangeEventArgs (RepositoryConnection connection, List<ECInstanceChangeInfo> instanceChanges, List<ECRelationshipChangeInfo> relationChanges)
            : base (connection, instanceChanges, relationChanges)
            {
            }
        // For notification that transactions were ignored if scope was a pure query mode or no actions.
        public bool NoActionProcessed
            {
            get { return m_noActionProcessed; }
            set { m_noActionProcessed = value; }
            }
        public bool QueueEmpty
            {
            get { return m_queueEmpty; }
            set { m_queueEmpty = value; }
            }
        public TransactionChangeAllowStatus AllowStatus
            {
            get { return m_allowStatus; }
            set { m_allowStatus = value; }
            }
        }
    }
