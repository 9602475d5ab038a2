using System;
using System.IO;
using Bentley.EC.Persistence;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECPlugin.Common
{
    /// <summary>
    /// Regarding the information about the change of an ECInstance.
    /// </summary>
    public class ECInstanceChangeInfo : ChangeInfo
    {
        #region Constructors
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source"></param>
        public ECInstanceChangeInfo(ECInstanceChangeInfo source) : base(source)
        {
            // Copies references only, so the copy shares the same new-state instance and class
            // object as the source.
            m_instanceId = source.m_instanceId;
            m_newStateInstance = source.m_newStateInstance;
            m_ecClass = source.m_ecClass;
        }

        /// <summary>
        /// Constructor for Deletion action.
        /// </summary>
        /// <param name="transactionType"></param>
        /// <param name="action"></param>
        /// <param name="ecClass"></param>
        /// <param name="instanceId"></param>
        public ECInstanceChangeInfo(TransactionType transactionType, ChangeSetElementState action,IECClass ecClass, string instanceId) : base (transactionType, action)
        {
            // Deletion carries no new-state instance, so NewStateInstance stays null for this
            // constructor.
            m_instanceId = instanceId;
            m_ecClass = ecClass;
        }

        /// <summary>
        /// Constructor for Add or Update.
        /// </summary>
        /// <param name="transactionType"></param>
        /// <param name="action"></param>
        /// <param name="newStateInstance"></param>
        public ECInstanceChangeInfo(TransactionType transactionType, ChangeSetElementState action, IECInstance newStateInstance) : base(transactionType, action)
        {
            // The id and class are taken from the instance itself; a null instance throws here
            // before anything is stored.
            m_instanceId = newStateInstance.InstanceId;
            m_newStateInstance = newStateInstance;
            m_ecClass = newStateInstance.ClassDefinition;
        }

        /// <summary>
        /// Constructor for Add or Update.
        /// </summary>
        /// <param name="transactionType"></param>
        /// <param name="action"></param>
        /// <param name="instanceId"></param>
        /// <param name="newStateInstance"></param>
        public ECInstanceChangeInfo(TransactionType transactionType, ChangeSetElementState action, string instanceId, IECInstance newStateInstance) : this(transactionType, action, newStateInstance)
        {
            // Overrides the id set by the chained constructor, so the recorded id can differ from
            // newStateInstance.InstanceId.
            m_instanceId = instanceId;
            m_ecClass = newStateInstance.ClassDefinition;
        }
        #endregion

        #region Private variables
        private string m_instanceId;
        private IECClass m_ecClass;
        private IECInstance m_newStateInstance;
        #endregion

        #region Public properties
        /// <summary>
        /// identifier for the changing instance.
        /// </summary>
        public string InstanceId
        {
            get { return m_instanceId; }
        }

        /// <summary>
        /// The new state for the IECInstance.  This value is not valid in the case that it is Delete change.
        /// </summary>
        public IECInstance NewStateInstance
        {
            get { return m_newStateInstance; }
        }

        /// <summary>
        /// The ECClass affected.
        /// </summary>
        public IECClass ECClass
        {
            get { return m_ecClass; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks Equality of the ECInstanceChangeInfo with another.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>True if 2 ChangeInfo instances contain identical values for their properties</returns>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so a subclass instance never equals one of this
            // class even with the same id and action.
            if (obj == null || obj.GetType() != typeof(ECInstanceChangeInfo))
                return false;

            ECInstanceChangeInfo toCompare = obj as ECInstanceChangeInfo;
            // Only Action and InstanceId take part in equality; the class and new-state instance
            // are ignored, so two updates of one id with different contents are equal.
            if (this.Action != toCompare.Action)
                return false;
            // A null InstanceId on this object throws here instead of returning false.
            if (!this.InstanceId.Equals(toCompare.InstanceId))
                return false;
            return true;
        }

        /// <summary>
        /// Base Class provides hashing function for DictionaryInfo as all other derived classes have unique properties 
        /// that identifies them See Remarks for ChangeInfo
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the same id and action text that Equals compares, so equal objects always
            // hash alike.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Creates Human Readable Version of the Class
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example: id "A1" with action Added gives "A1::Added"; this text is also the hash
            // source.
            string serializedString = InstanceId + "::" + Action.ToString();
            return serializedString;
        }

        /// <summary>
        /// Writes the ECInstanceChangeInfo to the default ChangeSetDump file for tracking purposes.
        /// </summary>
        /// <param name="streamWriter">The stream writer to use, will not be opened or closed</param>
        /// <remarks>Format is of the following form.<br/>
        /// ObjectChange: [Action] [Instance Id]<br/></remarks>
        public void Dump(StreamWriter streamWriter)
        {
            // The writer is used as given; a null writer throws here because there is no argument
            // check.
            streamWriter.WriteLine("Object Change: " + Action + " [" + InstanceId + "]");
        }
        #endregion
    }
}
