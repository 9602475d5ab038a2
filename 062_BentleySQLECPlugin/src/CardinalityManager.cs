/*
 * Enforces an upper limit of one on either end of a relationship class while related instances are
 * loaded, and fails as soon as a second relationship instance would break that limit. The manager
 * keeps a record of which instances are already bound by an end limited to one. Each call to
 * CheckCardinality on the same object therefore checks against everything loaded through it
 * before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.SQLECPlugin
{
    internal class CardinalityManager
        {
            /// <summary>
            /// Keys pair an instance ID with the relationship class name, and the int value is only
            /// a presence marker that is always 1. Nothing in this class removes entries, so the
            /// record lasts as long as the manager.
            /// </summary>
            private Dictionary<KeyValuePair<string, string>, int> m_loadedDescriptors = new Dictionary<KeyValuePair<string, string>, int>();

            /// <summary>
            /// Sets Source and Target on the relationship as a side effect, then checks and
            /// records. After the direction swap, sourceCardinality belongs to the end where root
            /// sits and targetCardinality belongs to the child's end, whichever way the
            /// relationship runs.
            /// </summary>
            internal void CheckCardinality(IECInstance root, IECRelationshipInstance relationship, IECInstance child, bool isForward)
            {
                IECRelationshipClass relationshipClass = (IECRelationshipClass)relationship.ClassDefinition;
                IECRelationshipCardinality sourceCardinality;
                IECRelationshipCardinality targetCardinality;
                if (isForward)
                {
                    relationship.Source = root;
                    relationship.Target = child;
                    sourceCardinality = relationshipClass.Source.Cardinality;
                    targetCardinality = relationshipClass.Target.Cardinality;
                }
                else
                {
                    relationship.Source = child;
                    relationship.Target = root;
                    targetCardinality = relationshipClass.Source.Cardinality;
                    sourceCardinality = relationshipClass.Target.Cardinality;
                }
                KeyValuePair<string, string> sourceDescriptor = new KeyValuePair<string, string>(root.InstanceId, relationship.ClassDefinition.Name);
                KeyValuePair<string, string> targetDescriptor = new KeyValuePair<string, string>(child.InstanceId, relationship.ClassDefinition.Name);
                // The check runs before the recording below, so the first binding passes and only
                // a repeat throws. Example: with the root's end limited to one, loading R1 to C1
                // records (C1, class name); loading R2 to C1 later finds that key and throws.
                if (sourceCardinality.UpperLimit == 1 && m_loadedDescriptors.ContainsKey(targetDescriptor) ||
                      targetCardinality.UpperLimit == 1 && m_loadedDescriptors.ContainsKey(sourceDescriptor))
                {
                    throw new Exception(string.Format(CultureInfo.InvariantCulture,
                        LocalizedStrings.CardinalityCheckFailureRelationship0HasCardinalityConstraint1OnSourceClassWhileThereAreMoreThanOneRelationshipInstanceInDatabase, relationshipClass.Name));
                }
                // A limit of one at the root's end means each child may appear in only one
                // instance of this relationship class, so the child is recorded.
                if (sourceCardinality.UpperLimit == 1)
                {
                    m_loadedDescriptors[targetDescriptor] = 1;
                }
                // Symmetrically, a limit of one at the child's end lets each root appear only
                // once, so the root is recorded.
                if (targetCardinality.UpperLimit == 1)
                {
                    m_loadedDescriptors[sourceDescriptor] = 1;
                }
            }
        }
}
