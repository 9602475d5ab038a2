/*
 * Extends SQLInstance with a source identifier and a target identifier for a relationship. Both
 * are created together with the instance, are never reassigned, and are exposed directly through
 * their read-only properties.
 */
using Bentley.EC.SchemaMapping;

namespace Bentley.EC.SQLAdapter
    {
    public class SQLRelationshipInstance : SQLInstance
        {
        public SQLInstanceIdentifier Source
            {
            get { return _source; }
            }

        public SQLInstanceIdentifier Target
            {
            get { return _target; }
            }

        private readonly SQLInstanceIdentifier _source = new SQLInstanceIdentifier();

        private readonly SQLInstanceIdentifier _target = new SQLInstanceIdentifier();
        }
    }
