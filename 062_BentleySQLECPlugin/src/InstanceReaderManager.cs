/*
 * Turns an EC query for a class, or for instances related to source instances, into instance
 * readers produced by the SQL persistence provider. For plain selects, GetInstances first expands
 * the class to its mapped classes. It then rewrites the where criteria into AND-only groups, one
 * per OR branch, with nested criteria multiplied out, runs one provider query per group and merges
 * the readers it can. The joins found while each where clause is built become a table from source
 * class to target class to join token sequence. Both paths split long ID lists into chunks of
 * IDChunkSize and make one provider call per chunk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Globalization;
using Bentley.EC.Persistence.Query;
using Bentley.EC.SchemaMapping;
using Bentley.EC.SchemaMapping.SQLBuilder;
using Bentley.EC.SQLAdapter;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;

using Bentley.Exceptions;
using WhereCriteria = Bentley.EC.Persistence.Query.WhereCriteria;
using WhereCriterion = Bentley.EC.Persistence.Query.WhereCriterion;


namespace Bentley.SQLECPlugin
{
    internal class InstanceReaderManager
        {
            private readonly SQLPersistenceProvider m_sqlPersistenceProvider;
            private readonly PolymorphismHelper m_polymorphicHelper;
            /// <summary>
            /// The query given at construction; every where clause this manager builds is made
            /// against it.
            /// </summary>
            private readonly ECQuery m_ecQuery;
            /// <summary>
            /// ID lists of this length or longer are split into chunks of this size, with one
            /// provider call per chunk, while shorter lists go in a single call. DivideToChunks
            /// needs it above zero.
            /// </summary>
            public int IDChunkSize { get; set; } = 20;

            public InstanceReaderManager(SQLSession sqlSession, ECQuery ecQuery)
            {
                m_sqlPersistenceProvider = sqlSession.SQLPersistenceProvider;
                m_polymorphicHelper = sqlSession.PolymorphismHelper;
                m_ecQuery = ecQuery;
            }

            public List<IInstanceReader> GetInstances(IECClass ecClass, bool isPolymorphic, WhereCriteria whereCriteria, params object[] instanceIDs)
            {
                return GetInstances(ecClass, isPolymorphic, whereCriteria, null, instanceIDs);
            }

            public List<IInstanceReader> GetInstances(IECClass ecClass, bool isPolymorphic, WhereCriteria whereCriteria, 
                                            ICollection<IECProperty> propertiesToSelect, params object[] instanceIDs)
            {
                // Relationship classes are rejected here; related instances are read through
                // GetRelationshipInstances instead.
                if (ecClass is IECRelationshipClass)
                {
              throw new NotSupportedException(LocalizedStrings.DirectSelectingOfRelationshipsIsCurrentlyNotSupportedBySQLECPlugin);
                }
                // The mapped classes for ecClass are computed once, honouring isPolymorphic, and
                // shared by every OR branch below; none at all is an error.
                var mappedClasses = m_polymorphicHelper.GetMappedClasses(ecClass, isPolymorphic);
                if (mappedClasses.Length == 0)
                {
                    throw new SQLPersistenceProviderException(
                        string.Format(CultureInfo.InvariantCulture,
                            LocalizedStrings.QueryFor0ClassIsNotSupportedBecauseThereIsNoAppropriateActiveMapping + LocalizedStrings.UseClassEditorMappingAddInToDefineMapping, ecClass.Name));
                }
                // Without criteria there is nothing to rewrite or merge, so a single pass is made
                // and its readers are returned as they are.
                if (whereCriteria == null || whereCriteria.Count == 0)
                {
                    return GetInstancesForNonComplexQuery(ecClass, isPolymorphic, null, 
                                            propertiesToSelect, mappedClasses, instanceIDs);
                }
                // Example: A AND (B OR C) becomes two AND-only criteria, B AND A and C AND A. Each
                // is queried separately and their readers are pooled below.
                var simplifiedCriteria = SimplifyCriteria(whereCriteria);
                List<IInstanceReader> readers = null;
                foreach (WhereCriteria whereCriterion in simplifiedCriteria)
                {
                    var instanceReadersLocal = GetInstancesForNonComplexQuery(ecClass, isPolymorphic, whereCriterion, propertiesToSelect, mappedClasses, instanceIDs);
                    if (readers == null)
                    {
                        readers = instanceReadersLocal;
                    }
                    else
                    {
                        readers.AddRange(instanceReadersLocal);
                    }
                }
                // Reached only if simplification produced no groups, and in that case the result
                // is null rather than an empty list.
                if (readers == null)
                {
                    return null;
                }
                // Pairwise merge: the reader at i absorbs every later reader that
                // InstanceReader.CanMerge accepts, the absorbed readers are removed, and the
                // combined reader replaces slot i. j advances only when nothing is removed,
                // because RemoveAt shifts the next candidate into j. Example: [X1, Y, X2] where X1
                // and X2 can merge gives [X1+X2, Y].
                var readersCount = readers.Count;
                for (int i=0; i<readersCount; i++)
                {
                    var reader1 = readers[i] as InstanceReader;
                    for (int j=i+1; j<readersCount; )
                    {
                        var reader2 = readers[j] as InstanceReader;
                        if (InstanceReader.CanMerge(reader1, reader2))
                        {
                            reader1 = new InstanceReader(reader1, reader2);
                            readers.RemoveAt(j);
                            readersCount--;
                        }
                        else
                        {
                            ++j;
                        }
                    }
                    // Removing and inserting at i keeps the list length and position, so the outer
                    // index stays valid.
                    readers.RemoveAt(i);
                    readers.Insert(i, reader1);
                }
                return readers;
            }

            /// <summary>
            /// Builds the where clause for one AND-only group, or for none, collecting any joins it
            /// needs, then asks the provider for readers over all the mapped class names.
            /// </summary>
            private List<IInstanceReader> GetInstancesForNonComplexQuery(IECClass ecClass, bool isPolymorphic, WhereCriteria whereCriteria, 
                                                      ICollection<IECProperty> propertiesToSelect, IECClass[] mappedClasses, object[] instanceIDs)
            {
                List<IInstanceReader> returnValue;
                List<WhereJoin> whereJoins = new List<WhereJoin>();
                // whereJoins is filled by the builder through ref, so the joined mappings below
                // must be built after this call.
                TokenSequence whereClauseSequence =  
                    WhereClauseSequenceBuilder.WhereCriteriaToTokenSequence(whereCriteria, 
                                                                 m_sqlPersistenceProvider.ModifyWhereClauseDelegate, ecClass, m_ecQuery, ref whereJoins);
                string[] targetClassNames = ClassesToNames(mappedClasses);
                Dictionary<string, Dictionary<string, TokenSequence>> joinedMappings = GetJoinedMappings(whereJoins, isPolymorphic);
                // Example with the default chunk size of 20: no IDs, or up to 19, go in one call.
                // 45 IDs go in three calls of 20, 20 and 5, and their readers are concatenated in
                // chunk order.
                if (instanceIDs == null || instanceIDs.Length < IDChunkSize)
                {
                    returnValue = m_sqlPersistenceProvider.GetInstances(whereClauseSequence, propertiesToSelect, instanceIDs, joinedMappings, targetClassNames);
                }
                else
                {
                    object[][] idChunks = DivideToChunks(instanceIDs);
                    returnValue = new List<IInstanceReader>();
                    foreach (object[] idChunk in idChunks)
                    {
                        List<IInstanceReader> instanceReadersLocal = m_sqlPersistenceProvider.GetInstances(whereClauseSequence, 
                            propertiesToSelect, idChunk, joinedMappings, targetClassNames);
                        returnValue.AddRange(instanceReadersLocal);
                    }
                }
                return returnValue;
            }


            /// <summary>
            /// Rewrites the criteria into a list of WhereCriteria that each join their members only
            /// with AND; together they form the OR of the original. It works as a queue. A group
            /// taken from the front is emitted if it holds no nested WhereCriteria. Otherwise it is
            /// replaced at the back by the groups that Distribute makes from its first nested
            /// criteria, so deeper nesting is unwound over later passes.
            /// </summary>
            private List<WhereCriteria> SimplifyCriteria(WhereCriteria criteria)
            {
                List<WhereCriteria> returnValue = new List<WhereCriteria>();
                List<List<WhereCriterion>> phraseCandidates = ConvertToAndOrGrouping(criteria);

                // phrasesCount mirrors the queue length: it goes down on each take and up for each
                // group that Distribute adds.
                int phrasesCount = phraseCandidates.Count;
                while (0 < phrasesCount)
                {
                    var phraseCandidate = phraseCandidates[0];
                    phrasesCount--;
                    phraseCandidates.Remove(phraseCandidate);
                    WhereCriteria subWhere = ExtractWhereCriteria(phraseCandidate);
                    if (null == subWhere)
                    {
                        //it is the end of OR grouping. Create new WhereCriteria
                        WhereCriteria whereCriteriaLocal = null;
                        // Index at which the next criterion lands. The operator set before it is
                        // AND, so an emitted criteria never contains OR.
                        int iLastLocalCriterion = 0;
                        foreach (WhereCriterion whereCriterion in phraseCandidate)
                        {
                            if (null == whereCriteriaLocal)
                            {
                                whereCriteriaLocal = new WhereCriteria();
                                whereCriteriaLocal.Add(whereCriterion);
                                returnValue.Add(whereCriteriaLocal);
                                iLastLocalCriterion = 1;
                            }
                            else
                            {
                                whereCriteriaLocal.Add(whereCriterion);
                                whereCriteriaLocal.SetLogicalOperatorBefore(iLastLocalCriterion, LogicalOperator._AND_);
                                iLastLocalCriterion++;
                            }
                        }
                    }
                    else
                    {
                        //there are sub where criteria inside this phrase
                        //distribute whereCriteria between phrases
                        List<List<WhereCriterion>> newPhraseCandidates = Distribute(phraseCandidate, subWhere);
                        foreach (List<WhereCriterion> newPhrase in newPhraseCandidates)
                        {
                            phraseCandidates.Add(newPhrase);
                            phrasesCount++;
                        }
                    }
                }
                return returnValue;
            }

            /// <summary>
            /// Returns the first nested WhereCriteria in the group, which can be found because
            /// WhereCriteria is itself a WhereCriterion. Null means the group is flat.
            /// </summary>
            private WhereCriteria ExtractWhereCriteria(List<WhereCriterion> andGroup)
            {
                foreach (WhereCriterion whereCriterion in andGroup)
                {
                    WhereCriteria returnValue = whereCriterion as WhereCriteria;
                    if (null != returnValue)
                    {
                        return returnValue;
                    }
                }
                return null;
            }

            //distributes whereCriteria entries between parenship phrases 
            private static List<List<WhereCriterion>> Distribute(List<WhereCriterion> andGroup, WhereCriteria subWhere)
            {
                // Multiplies out one nested criteria: each of its OR branches gets every other
                // member of the outer AND group appended. Example: the group [A, (B OR C)] gives
                // [B, A] and [C, A]. Any other nested criteria are appended too, and are expanded
                // when the queue reaches them.
                List<List<WhereCriterion>> phrases = ConvertToAndOrGrouping(subWhere);
                foreach (WhereCriterion currWhereCriterion in andGroup)
                {
                    // The reference comparison leaves out exactly the nested criteria being
                    // expanded, even if another member would compare equal to it.
                    if (!ReferenceEquals(currWhereCriterion, subWhere))
                    {
                        foreach (List<WhereCriterion> phrase in phrases)
                        {
                            phrase.Add(currWhereCriterion);
                        }
                    }
                }
                return phrases;
            }

            /// <summary>
            /// Splits a flat criteria list at each OR into AND groups, which gives AND precedence
            /// over OR. Example: A AND B OR C AND D gives [[A, B], [C, D]]. An empty criteria gives
            /// an empty list.
            /// </summary>
            private static List<List<WhereCriterion>> ConvertToAndOrGrouping(WhereCriteria criteria)
            {
                List<List<WhereCriterion>> returnValue;
                int whereCriteriaLength = criteria.Count;
                returnValue = new List<List<WhereCriterion>>();
                List<WhereCriterion> currCriteria = null;
                for (int i = 0; i < whereCriteriaLength; i++)
                {
                    WhereCriterion currWhereCriterion = criteria[i];
                    if (null == currCriteria)
                    {
                        currCriteria = new List<WhereCriterion>();
                        returnValue.Add(currCriteria);
                    }
                    currCriteria.Add(currWhereCriterion);
                    // The last criterion always closes its group; any other criterion closes it
                    // only when the operator after it is OR.
                    if (i + 1 == whereCriteriaLength || (LogicalOperator._OR_ == criteria.GetLogicalOperatorAfter(i)))
                    {
                        currCriteria = null;
                    }
                }
                return returnValue;
            }

            /// <summary>
            /// Builds a table from source full class name to target full class name to the join
            /// token sequence. Both ends of each distinct join are expanded to their mapped classes
            /// using isPolymorphic.
            /// </summary>
            private Dictionary<string, Dictionary<string, TokenSequence>> GetJoinedMappings(List<WhereJoin> joins, bool isPolymorphic)
            {
                if (null == joins && joins.Count < 1)
                {
                    return null;
                }
                Dictionary<string, Dictionary<string, TokenSequence>> returnValue = new Dictionary<string, Dictionary<string, TokenSequence>>();
                // Sorting puts equal joins next to each other, so comparing each join with the
                // last one kept is enough to skip repeats.
                joins.Sort();
                WhereJoin lastWhereJoin = null;
                foreach (WhereJoin currWhereJoin in joins)
                {
                    if (0 != currWhereJoin.CompareTo(lastWhereJoin))
                    {
                        IECClass[] sourceExpandedClasses = m_polymorphicHelper.GetMappedClasses(currWhereJoin.Source, isPolymorphic);
                        IECClass[] targetExpandedClasses = m_polymorphicHelper.GetMappedClasses(currWhereJoin.Target, isPolymorphic);
                        foreach (IECClass sourceClass in sourceExpandedClasses)
                        {
                            foreach (IECClass targetClass in targetExpandedClasses)
                            {
                                string sourceClassFullName = ECClassMap.ClassFullName(sourceClass);
                                string targetClassFullName = ECClassMap.ClassFullName(targetClass);
                                Dictionary<string, TokenSequence> secondLevelDICT;
                                if (!returnValue.TryGetValue(sourceClassFullName, out secondLevelDICT))
                                {
                                    secondLevelDICT = new Dictionary<string, TokenSequence>();
                                    returnValue.Add(sourceClassFullName, secondLevelDICT);
                                }
                                secondLevelDICT.Add(targetClassFullName, currWhereJoin.TokenSequence);
                            }
                        }
                        lastWhereJoin = currWhereJoin;
                    }
                }
                return returnValue;
            }

            #region Get relationship instances
            /// <summary>
            /// Returns one reader per mapped relationship, allowed related class and ID chunk, each
            /// paired with the related class its rows belong to. When no relationship is mapped the
            /// result is an empty list. A mapped relationship that allows no related class throws.
            /// </summary>
            public List<KeyValuePair<IECClass, IInstanceReader>> GetRelationshipInstances(
                IECClass sourceClass, RelatedInstanceSelectCriteria relatedInstanceSelectCriteria, WhereCriteria whereCriteria, params object[] sourceInstanceIDs)
            {
                if (sourceClass == null)
                {
                    throw new ArgumentNullException(LocalizedStrings.SourceClassShouldNotBeNull);
                }
                if (relatedInstanceSelectCriteria == null)
                {
                    throw new ArgumentNullException(LocalizedStrings.SourceClassShouldNotBeNull);
                }
                IECRelationshipClass relationshipClass = relatedInstanceSelectCriteria.RelatedClassSpecifier.RelationshipClass;
                IECClass relatedClass = relatedInstanceSelectCriteria.RelatedClassSpecifier.RelatedClass;
                // The direction decides which end of each relationship is the related side: Target
                // when forward, Source otherwise.
                bool isForward = relatedInstanceSelectCriteria.RelatedClassSpecifier.RelatedDirection == RelatedInstanceDirection.Forward;
                bool isRelationshipPolymorphic = relatedInstanceSelectCriteria.RelatedClassSpecifier.IsRelationshipPolyMorphic;
                bool isRelatedPolymrophic = relatedInstanceSelectCriteria.RelatedClassSpecifier.IsRelatedPolyMorphic;

                var mappedRelationships =
                    m_polymorphicHelper.GetMappedRelationships(sourceClass, relatedClass, relationshipClass, isForward, isRelationshipPolymorphic);
                if (0 == mappedRelationships.Length)
                {
                    return new List<KeyValuePair<IECClass, IInstanceReader>>();
                }

                List<KeyValuePair<IECClass, IInstanceReader>> returnValue = new List<KeyValuePair<IECClass, IInstanceReader>>();

                foreach (IECRelationshipClass currRelationship in mappedRelationships)
                {
                    var targetConstraint = isForward ? currRelationship.Target : currRelationship.Source;
                    // The allowed classes come from that related-side constraint, narrowed by
                    // relatedClass and isRelatedPolymrophic.
                    IECClass[] targetClasses = m_polymorphicHelper.GetAllowedTargetClasses(targetConstraint, relatedClass, isRelatedPolymrophic);
                    if (0 == targetClasses.Length)
                    {
                        throw new SQLPersistenceProviderException(string.Format(CultureInfo.InvariantCulture,
                            LocalizedStrings.QueryFor0TargetClassIsNotSupportedBecauseThereIsNoAppropriateActiveMapping + LocalizedStrings.UseClassEditorMappingAddInToDefineMapping, relatedClass.Name));
                    }
                    List<WhereJoin> whereJoins = new List<WhereJoin>();

                    // The where clause is built against the source class and rebuilt for each
                    // relationship with a fresh join list. Its joins are expanded with the
                    // relationship polymorphism flag, not the related one.
                    TokenSequence tokenSequence = WhereClauseSequenceBuilder.WhereCriteriaToTokenSequence(whereCriteria,
                        m_sqlPersistenceProvider.ModifyWhereClauseDelegate, sourceClass, m_ecQuery, ref whereJoins);
                    var joinedMappings = GetJoinedMappings(whereJoins, isRelationshipPolymorphic);

                    foreach (IECClass targetClass in targetClasses)
                    {
                        if (sourceInstanceIDs == null || sourceInstanceIDs.Length < IDChunkSize)
                        {
                            // The selected properties are passed as null when all properties are
                            // wanted.
                            var relInstanceReader = m_sqlPersistenceProvider.GetRelationshipInstances(ECClassMap.ClassFullName(currRelationship),
                                ECClassMap.ClassFullName(sourceClass), ECClassMap.ClassFullName(targetClass),
                                joinedMappings, tokenSequence, isForward, (relatedInstanceSelectCriteria.SelectAllProperties) ? null : relatedInstanceSelectCriteria.SelectedProperties, sourceInstanceIDs);

                            returnValue.Add(new KeyValuePair<IECClass, IInstanceReader>(targetClass, relInstanceReader));
                        }
                        else
                        {
                            // Each chunk gets its own reader, so one related class can appear in
                            // several pairs of the result.
                            var idChunks = DivideToChunks(sourceInstanceIDs);
                            foreach (var idChunk in idChunks)
                            {
                                IInstanceReader relInstanceReader = m_sqlPersistenceProvider.GetRelationshipInstances(ECClassMap.ClassFullName(currRelationship),
                                    ECClassMap.ClassFullName(sourceClass), ECClassMap.ClassFullName(targetClass),
                                    joinedMappings, tokenSequence, isForward, (relatedInstanceSelectCriteria.SelectAllProperties) ? null : relatedInstanceSelectCriteria.SelectedProperties, idChunk);

                                returnValue.Add(new KeyValuePair<IECClass, IInstanceReader>(targetClass, relInstanceReader));
                            }
                        }
                    }
                }
                return returnValue;
            }

            /// <summary>
            /// Maps each class to its full name, in input order. A null array throws, and an empty
            /// one gives an empty array.
            /// </summary>
            private static string[] ClassesToNames(params IECClass[] iecClasses)
            {
                if (iecClasses == null)
                {
                    throw new ArgumentNullException("iecClasses");
                }
                var returnValue = new string[iecClasses.Length];
                var i = 0;
                foreach (var ecClass in iecClasses)
                {
                    returnValue[i++] = ECClassMap.ClassFullName(ecClass);
                }
                return returnValue;
            }

            /// <summary>
            /// Example with a chunk size of 20 and 45 IDs: topLength is ceil(2.25) = 3. The loop
            /// copies [0,20), [20,40) and [40,45) and stops when start reaches end at 45. An empty
            /// array gives zero chunks.
            /// </summary>
            private object[][] DivideToChunks(object[] IDs)
            {
                int topLength = (int)Math.Ceiling(IDs.Length / (double)IDChunkSize);
                object[][] returnValue = new object[topLength][];
                var start = 0;
                var end = Math.Min(IDs.Length, IDChunkSize);
                var i = 0;
                while (start != end && end <= IDs.Length)
                {
                    var currLenth = end - start;
                    returnValue[i] = new object[currLenth];
                    Array.Copy(IDs, start, returnValue[i], 0, currLenth);
                    start = end;
                    end = Math.Min(IDs.Length, end + IDChunkSize);
                    i++;
                }
                // Cross-checks the number of chunks the loop produced against the precomputed
                // count, and throws ProgrammerException on a mismatch.
                if (topLength != i)
                {
                    throw new ProgrammerException(LocalizedStrings.DivisionToChunksWorksImproperly);
                }
                return returnValue;
            }
            #endregion
        }
}
