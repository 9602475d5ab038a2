/*
 * Carries the previous and current EC schema of a schema change as an EventArgs payload.
 * ClassTreeView builds it before storing the new schema, so PreviousSchema holds the old value,
 * which is null on the first assignment.
 */
using System;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;

namespace Bentley.Rules.UI
    {
    public class SchemaChangedEventArgs : EventArgs
        {
        //Private member variables
        private IECSchema m_currentSchema;
        private IECSchema m_previousSchema;

        public SchemaChangedEventArgs(IECSchema previousSchema, IECSchema currentSchema)
            {
            m_currentSchema = currentSchema;
            m_previousSchema = previousSchema;
            }

        public IECSchema PreviousSchema
            {
            get { return m_previousSchema; }
            }

        public IECSchema CurrentSchema
            {
            get { return m_currentSchema; }
            }
        }
    }
