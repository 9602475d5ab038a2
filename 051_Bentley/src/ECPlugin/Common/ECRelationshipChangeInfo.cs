using System;
using System.IO;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence;

namespace Bentley.ECPlugin.Common
{
    /// <summary>
    /// Regarding the info about the change of an ECRelationship.
    /// </summary>
    public class ECRelationshipChangeInfo : ChangeInfo
    {
        #region Constructor
        /// <summary>
        ///  Constructor used to create a instance of the class.
        /// </summary>
        /// <param name="transactionType">The transaction in the changeset where the action took place.</param>
        /// <param name="action">The type of the action.</param>
        /// <param name="relation">The DirectedRelationship that has been added, updated, or deleted.</param>
        /// <param name="sourceInstanceId">The instance that correlates to the source of the DirectedRelationship.</param>
        /// <param name="targetInstanceId">The instance that correlates to the target of the DirectedRelationship.</param>
        public ECRelationshipChangeInfo(TransactionType transactionType, ChangeSetElementState action, DirectedRelationship relation, string sourceInstanceId, string targetInstanceId) : base(transactionType, action)
        {
            // No argument is checked; nulls are stored and only fail later in Equals, ToString or
            // Dump.
            this.m_relation = relation;
            this.m_sourceInstanceId = sourceInstanceId;
            this.m_targetInstanceId = targetInstanceId;
        }
        #endregion

        #region Private variables
        private DirectedRelationship m_relation;
        private string m_sourceInstanceId;
        private string m_targetInstanceId;
        #endregion

        #region Public properties
        /// <summary>
        /// The DirectedRelationship that has been added, updated, or deleted.
        /// </summary>
        public DirectedRelationship Relation
        {
            get { return m_relation; }
        }

        /// <summary>
        /// The instance that correlates to the source of the DirectedRelationship.
        /// </summary>
        public string SourceInstanceId
        {
            get { return m_sourceInstanceId; }
        }

        /// <summary>
        /// The instance that correlates to the target of the DirectedRelationship.
        /// </summary>
        public string TargetInstanceId
        {
            get { return m_targetInstanceId; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks Equality of the ECRelationshipChangeInfo with another.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>True if 2 ChangeInfo instances contain identical values for their properties</returns>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so derived types never compare equal to this class.
            if (obj == null || obj.GetType() != typeof(ECRelationshipChangeInfo))
                return false;

            ECRelationshipChangeInfo toCompare = obj as ECRelationshipChangeInfo;
            // Equality needs the action, relationship, and both endpoint ids to match, so the same
            // relationship between other instances is a different change.
            if (this.Action != toCompare.Action)
                return false;
            // A null Relation on this object throws here instead of returning false.
            if (!this.Relation.Equals(toCompare.Relation))
                return false;
            if (!this.SourceInstanceId.Equals(toCompare.SourceInstanceId))
                return false;
            if (!this.TargetInstanceId.Equals(toCompare.TargetInstanceId))
                return false;

            return true;
        }

        /// <summary>
        /// Base Class provides hashing function for DictionaryInfo as all other derived classes have unique properties 
        /// that identifies them See Remarks for ChangeInfo<br/>
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // ToString includes every field Equals compares, so equal objects always produce the
            // same hash.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Creates Human Readable Version of the Class
        /// </summary>
        /// <returns>Human-Readable string reflecting the value of this object.</returns>
        public override string ToString()
        {
            // Example: source "S", target "T", action Deleted gives "<relation> {S-->T} Deleted".
            return Relation.ToString() + " {" + SourceInstanceId +  "-->" + TargetInstanceId + "} " + Action.ToString();
        }

        /// <summary>
        /// Writes the ECRelationshipChangeInfo to the default ChangeSetDump file for tracking purposes.
        /// </summary>
        /// <param name="streamWriter">The stream writer to use, will not be opened or closed</param>
        /// <remarks>Format is of the following form.<br/>
        /// Relationship [DirectRelationship] - [Action] [Source Instance Id] - [Target Instance Id]<br/></remarks>
        public void Dump(StreamWriter streamWriter)
        {
            // Fails fast with a named argument instead of a null reference from WriteLine.
            if (streamWriter == null)
            {
                throw new ArgumentNullException("streamWriter");
            }

            // Writes only the relationship class name, not the full Relation text that ToString
            // uses.
            streamWriter.WriteLine("Relationship " + Relation.RelationshipClass.Name + " - " + Action + " [" + SourceInstanceId + " - " + TargetInstanceId + " ] ");
        }
        #endregion
    }
}
