/*
 * Abstract base for one recorded change. It carries a transaction type and an element state
 * (Action), both fixed at construction, plus a settable source id and a bag of named extended-data
 * values. The copy constructor duplicates all of these from another ChangeInfo.
 */
#region UsingDirectives
using System;
using System.Collections.Generic;

using Bentley.Collections;
using Bentley.EC.Persistence;
#endregion

namespace Bentley.ECPlugin.Common
    {
    public abstract class ChangeInfo
        {
        /// <summary>
        /// Copies each extended-data entry into this instance's own dictionary, so later additions
        /// on either object do not appear in the other. The values themselves are added as-is, not
        /// cloned.
        /// </summary>
        protected ChangeInfo (ChangeInfo changeInfo)
            {
            foreach (KeyValuePair<String, Object> kvp in changeInfo.ExtendedData)
                {
                ExtendedDataValueSetter.Add (kvp.Key, kvp.Value);
                }
            this.m_transactionType = changeInfo.m_transactionType;
            this.m_action = changeInfo.m_action;
            this.m_sourceId = changeInfo.m_sourceId;
            }

        protected ChangeInfo (TransactionType transactionType, ChangeSetElementState action)
            {
            this.m_transactionType = transactionType;
            this.m_action = action;
            }

        public IAddAndSetNamedValues<Object> ExtendedDataValueSetter
            {
            // The field is passed by ref, which lets the helper assign m_extendedData; the
            // read-only ExtendedData view passes it by value.
            get { return OptimizedDictionary<Object>.GetToAddAndSetNamedValues (ref this.m_extendedData); }
            }

        public IReadAndRemoveNamedValues<Object> ExtendedData
            {
            get { return OptimizedDictionary<Object>.GetToReadAndRemoveNamedValues (this.m_extendedData); }
            }

        public ChangeSetElementState Action
            {
            get
                {
                return this.m_action;
                }
            }

        public TransactionType TransactionType
            {
            get
                {
                    return m_transactionType;
                }
            }

        public string SourceId
            {
            get
                {
                return m_sourceId;
                }
            set
                {
                m_sourceId = value;
                }
            }

        private ChangeSetElementState m_action;
        private TransactionType m_transactionType;
        private String m_sourceId;
        /// <summary>
        /// This field is only touched through the two helper calls above, and is null until one of
        /// them assigns it.
        /// </summary>
        private OptimizedDictionary<Object> m_extendedData;
        }
    }
