using System.Collections.Generic;

using Bentley.Collections;
using Bentley.ECObjects.Instance;

namespace Bentley.ECPlugin.Common
    {
    /// <summary>
    /// The helper class can set and retrieve custom order of an ECRelationship instance in both source and target relationship end.
    /// </summary>
    public sealed class OrderedRelationshipHelper
        {
        /// <summary>
        /// Each accessor is a distinct type, so every kind of value gets its own named slot on the
        /// relationship instance, and source-end and target-end data never overwrite each other.
        /// </summary>
        private class RelationshipInstanceSourceOrderIdAccessor : NamedValueAccessor<RelationshipInstanceSourceOrderIdAccessor, object> { }

        private class NextSourceRelationshipInstanceAccessor : NamedValueAccessor<NextSourceRelationshipInstanceAccessor, IECRelationshipInstance> { }
        private class PreviousSourceRelationshipInstanceAccessor : NamedValueAccessor<PreviousSourceRelationshipInstanceAccessor, IECRelationshipInstance> { }

        /// <summary>
        /// Keys are positions assigned when a chain is first scanned, starting at 0 at the oldest
        /// instance. They are not renumbered when the list is later split, so a key stays valid in
        /// whichever list its instance ends up in.
        /// </summary>
        private class RelationshipOrderList : SortedList<uint, IECRelationshipInstance> { }
        /// <summary>
        /// Every instance in one scanned chain points at the same list object. Replacing or
        /// removing the list on one instance does not change what the others hold.
        /// </summary>
        private class RelationshipInstanceSourceNextOrderListAccessor : NamedValueAccessor<RelationshipInstanceSourceNextOrderListAccessor, RelationshipOrderList> { }
        /// <summary>
        /// The instance's own key in the shared list. It is the value looked up with IndexOfKey
        /// when the list is split.
        /// </summary>
        private class RelationshipInstanceSourceNextOrderListKeyAccessor : NamedValueAccessor<RelationshipInstanceSourceNextOrderListKeyAccessor, uint> { }

        private class RelationshipInstanceTargetOrderIdAccessor : NamedValueAccessor<RelationshipInstanceTargetOrderIdAccessor, object> { }

        private class NextTargetRelationshipInstanceAccessor : NamedValueAccessor<NextTargetRelationshipInstanceAccessor, IECRelationshipInstance> { }
        private class PreviousTargetRelationshipInstanceAccessor : NamedValueAccessor<PreviousTargetRelationshipInstanceAccessor, IECRelationshipInstance> { }

        private class RelationshipInstanceTargetNextOrderListAccessor : NamedValueAccessor<RelationshipInstanceTargetNextOrderListAccessor, RelationshipOrderList> { }
        private class RelationshipInstanceTargetNextOrderListKeyAccessor : NamedValueAccessor<RelationshipInstanceTargetNextOrderListKeyAccessor, uint> { }

        /// <summary>
        /// The enum represents two different ECRelationship ends.
        /// </summary>
        public enum OrderEnd
            {
            /// <summary>
            /// Source end or source node.
            /// </summary>
            Source,
            /// <summary>
            /// Target end or target node.
            /// </summary>
            Target,
            }

        /// <summary>
        /// Only static members exist, so instances are never created.
        /// </summary>
        private OrderedRelationshipHelper ()
            { }

        /// <summary>
        /// Gets the next relationship instance in the specified end.
        /// </summary>
        /// <param name="relationshipInstance">
        /// Specifies the input relationship instance.
        /// </param>
        /// <param name="orderEnd">
        /// Specifies the ECRelationship end: <see cref="OrderEnd.Source"/> or <see cref="OrderEnd.Target"/>
        /// </param>
        /// <returns>
        /// The returned value can be an ECRelationship instance or <see langword="null"/>
        /// if there is no more relationship instance.
        /// </returns>
        public static IECRelationshipInstance GetNextRelationshipInstance (IECRelationshipInstance relationshipInstance, OrderEnd orderEnd)
            {
            IECRelationshipInstance outValue = null;

            bool hasValue = false;

            if (OrderEnd.Source == orderEnd)
                hasValue = NextSourceRelationshipInstanceAccessor.TryGetFrom (relationshipInstance, out outValue);
            else
                hasValue = NextTargetRelationshipInstanceAccessor.TryGetFrom (relationshipInstance, out outValue);

            // A failed lookup must not leak whatever value the out parameter was given, so the
            // result is forced to null.
            if (!hasValue)
                outValue = null;

            return outValue;
            }

        /// <summary>
        /// Puts the specified relationship instance after the relationship instance in the specified end.
        /// </summary>
        /// <param name="relationshipInstance">
        /// Specifies the input relationship instance.
        /// </param>
        /// <param name="nextRelationshipInstance">
        /// The specified another relationship instance which will be attached to the <paramref name="relationshipInstance"/> as next.
        /// </param>
        /// <param name="orderEnd">
        /// Specifies the ECRelationship end: <see cref="OrderEnd.Source"/> or <see cref="OrderEnd.Target"/>
        /// </param>
        public static void SetNextRelationshipInstance (IECRelationshipInstance relationshipInstance, IECRelationshipInstance nextRelationshipInstance, OrderEnd orderEnd)
            {
            if (OrderEnd.Source == orderEnd)
                {
                // Both directions are written so the chain can be walked backwards while rewinding
                // in GetRelationshipNextOrderId.
                NextSourceRelationshipInstanceAccessor.SetIn (relationshipInstance, nextRelationshipInstance);
                PreviousSourceRelationshipInstanceAccessor.SetIn (nextRelationshipInstance, relationshipInstance);
                }
            else
                {
                NextTargetRelationshipInstanceAccessor.SetIn (relationshipInstance, nextRelationshipInstance);
                PreviousTargetRelationshipInstanceAccessor.SetIn (nextRelationshipInstance, relationshipInstance);
                }
            }

        /// <summary>
        /// Removes the next relationship instance of the specified relationship instance in the specified end.
        /// </summary>
        /// <param name="relationshipInstance">
        /// Specifies the input relationship instance.
        /// </param>
        /// <param name="orderEnd">
        /// Specifies the ECRelationship end: <see cref="OrderEnd.Source"/> or <see cref="OrderEnd.Target"/>
        /// </param>
        public static void RemoveNextRelationshipInstance (IECRelationshipInstance relationshipInstance, OrderEnd orderEnd)
            {
            IECRelationshipInstance formerNextInstance = GetNextRelationshipInstance (relationshipInstance, orderEnd);
            if (OrderEnd.Source == orderEnd)
                {
                // This instance's next link and cached list data are cleared, together with the
                // former next instance's back-link to it. Other entries are left as they are.
                NextSourceRelationshipInstanceAccessor.RemoveFrom (relationshipInstance);
                if (null != formerNextInstance)
                    PreviousSourceRelationshipInstanceAccessor.RemoveFrom (formerNextInstance);
                // Dropping the cached list and key makes the next GetRelationshipNextOrderId call
                // rescan from the links instead of reusing a stale list.
                RelationshipInstanceSourceNextOrderListAccessor.RemoveFrom (relationshipInstance);
                RelationshipInstanceSourceNextOrderListKeyAccessor.RemoveFrom (relationshipInstance);
                }
            else
                {
                NextTargetRelationshipInstanceAccessor.RemoveFrom (relationshipInstance);
                if (null != formerNextInstance)
                    PreviousTargetRelationshipInstanceAccessor.RemoveFrom (formerNextInstance);
                RelationshipInstanceTargetNextOrderListAccessor.RemoveFrom (relationshipInstance);
                RelationshipInstanceTargetNextOrderListKeyAccessor.RemoveFrom (relationshipInstance);
                }
            }

        /// <summary>
        /// Gets the previous relationship instance in the specified end.
        /// </summary>
        /// <param name="relationshipInstance">
        /// Specifies the input relationship instance.
        /// </param>
        /// <param name="orderEnd">
        /// Specifies the ECRelationship end: <see cref="OrderEnd.Source"/> or <see cref="OrderEnd.Target"/>
        /// </param>
        /// <returns>
        /// The returned value can be an ECRelationship instance or <see langword="null"/>
        /// if there is no more relationship instance.
        /// </returns>
        private static IECRelationshipInstance GetPreviousRelationshipInstance (IECRelationshipInstance relationshipInstance, OrderEnd orderEnd)
            {
            IECRelationshipInstance outValue = null;

            bool hasValue = false;

            if (OrderEnd.Source == orderEnd)
                hasValue = PreviousSourceRelationshipInstanceAccessor.TryGetFrom (relationshipInstance, out outValue);
            else
                hasValue = PreviousTargetRelationshipInstanceAccessor.TryGetFrom (relationshipInstance, out outValue);

            if (!hasValue)
                outValue = null;

            return outValue;
            }

        /// <summary>
        /// Gets the relationship order ID in the specified end.
        /// </summary>
        /// <param name="relationshipInstance">
        /// Specifies the input relationship instance.
        /// </param>
        /// <param name="orderEnd">
        /// Specifies the ECRelationship end: <see cref="OrderEnd.Source"/> or <see cref="OrderEnd.Target"/>
        /// </param>
        /// <returns>
        /// The relationship order ID can be <see langword="null"/> if it is not set.
        /// </returns>
        public static object GetRelationshipOrderId (IECRelationshipInstance relationshipInstance, OrderEnd orderEnd)
            {
            object outValue = null;

            bool hasValue = false;

            if (OrderEnd.Source == orderEnd)
                hasValue = RelationshipInstanceSourceOrderIdAccessor.TryGetFrom (relationshipInstance, out outValue);
            else
                hasValue = RelationshipInstanceTargetOrderIdAccessor.TryGetFrom (relationshipInstance, out outValue);

            if (!hasValue)
                outValue = null;

            return outValue;
            }

        // Returns relationship association list of the specified end of this ECRelationshipInstance.
        // Returned value of false means no list instance, otherwise true.
        private static bool GetRelationshipNextOrderList (IECRelationshipInstance instance, out RelationshipOrderList orderList, OrderEnd orderEnd)
            {
            // The method returns false when nothing is stored, and orderList then holds the out
            // default.
            if (OrderEnd.Source == orderEnd)
                return RelationshipInstanceSourceNextOrderListAccessor.TryGetFrom (instance, out orderList);

            return RelationshipInstanceTargetNextOrderListAccessor.TryGetFrom (instance, out orderList);
            }

        private static void SetRelationshipNextOrderList (IECRelationshipInstance instance, RelationshipOrderList orderList, OrderEnd orderEnd)
            {
            if (OrderEnd.Source == orderEnd)
                {
                RelationshipInstanceSourceNextOrderListAccessor.SetIn (instance, orderList);
                return;
                }

            RelationshipInstanceTargetNextOrderListAccessor.SetIn (instance, orderList);
            }

        private static void RemoveRelationshipNextOrderList (IECRelationshipInstance instance, OrderEnd orderEnd)
            {
            if (OrderEnd.Source == orderEnd)
                {
                RelationshipInstanceSourceNextOrderListAccessor.RemoveFrom (instance);
                return;
                }

            RelationshipInstanceTargetNextOrderListAccessor.RemoveFrom (instance);
            }

        // Returns relationship association list key of the specified end of this ECRelationshipInstance.
        // Returned value of false means no list key instance, otherwise true.
        private static bool GetRelationshipNextOrderListKey (IECRelationshipInstance instance, out uint orderListKey, OrderEnd orderEnd)
            {
            if (OrderEnd.Source == orderEnd)
                return RelationshipInstanceSourceNextOrderListKeyAccessor.TryGetFrom (instance, out orderListKey);

            return RelationshipInstanceTargetNextOrderListKeyAccessor.TryGetFrom (instance, out orderListKey);
            }

        private static void SetRelationshipNextOrderListKey (IECRelationshipInstance instance, uint orderListKey, OrderEnd orderEnd)
            {
            if (OrderEnd.Source == orderEnd)
                {
                RelationshipInstanceSourceNextOrderListKeyAccessor.SetIn (instance, orderListKey);
                return;
                }

            RelationshipInstanceTargetNextOrderListKeyAccessor.SetIn (instance, orderListKey);
            }

        private static void RemoveRelationshipNextOrderListKey (IECRelationshipInstance instance, OrderEnd orderEnd)
            {
            if (OrderEnd.Source == orderEnd)
                {
                RelationshipInstanceSourceNextOrderListKeyAccessor.RemoveFrom (instance);
                return;
                }

            RelationshipInstanceTargetNextOrderListKeyAccessor.RemoveFrom (instance);
            }

        /// <summary>
        /// Gets the next relationship order ID in the specified end.
        /// </summary>
        /// <param name="instance">
        /// Specifies the input relationship instance.
        /// </param>
        /// <param name="orderEnd">
        /// Specifies the ECRelationship end: <see cref="OrderEnd.Source"/> or <see cref="OrderEnd.Target"/>
        /// </param>
        /// <returns>
        /// The next relationship order ID can be <see langword="null"/> if it is not set.
        /// </returns>
        public static object GetRelationshipNextOrderId (IECRelationshipInstance instance, OrderEnd orderEnd)
            {
            RelationshipOrderList relationshipList = null;

            object relationshipOrderId = null;

            // A cached list is reused as is. Its last entry is the instance that ended the scan,
            // so its order ID is the answer.
            if (GetRelationshipNextOrderList (instance, out relationshipList, orderEnd))
                {
                // relationship list already has been created for the current relationship class and relationship end.
                IECRelationshipInstance relationshipInstance = relationshipList.Values[relationshipList.Count - 1];
                relationshipOrderId = GetRelationshipOrderId (relationshipInstance, orderEnd);
                }
            else if (null != GetNextRelationshipInstance (instance, orderEnd) || null != GetPreviousRelationshipInstance (instance, orderEnd))
                {
                IECRelationshipInstance relationshipInstance = instance;

                IECRelationshipInstance lastRelationshipInstance = null;

                IECRelationshipInstance previousRelationshipInstance = null;

                // Rewind the current relationship instance to the oldest one
                bool loopEnd = false;
                // The walk goes back to the oldest instance that still needs an ID. It stops at
                // the chain head, or just after a previous instance that already has an order ID,
                // because that instance ends the earlier segment. It also stops when it returns to
                // the first instance it stepped away from, which ends a walk round a circular
                // chain.
                while (!loopEnd)
                    {
                    previousRelationshipInstance = GetPreviousRelationshipInstance (relationshipInstance, orderEnd);

                    if (null == previousRelationshipInstance
                        || null != GetRelationshipOrderId (previousRelationshipInstance, orderEnd)
                        || relationshipInstance == lastRelationshipInstance)
                        {
                        loopEnd = true;
                        }
                    else
                        {
                        // The first instance passed through is remembered as the stop marker for a
                        // circular chain.
                        if (null == lastRelationshipInstance)
                            lastRelationshipInstance = relationshipInstance;
                        relationshipInstance = previousRelationshipInstance;
                        }
                    }

                // With no next instance there is nothing to group, so no list is built and the
                // result stays null.
                if (null != GetNextRelationshipInstance (relationshipInstance, orderEnd))
                    {
                    relationshipList = new RelationshipOrderList ();
                    // Keys count up from 0 in chain order. For example, a chain A→B→C where C has
                    // an ID gives A=0, B=1 and C=2.
                    uint relationshipOrderListKey = 0;
                    object orderId = null;
                    lastRelationshipInstance = null;
                    // The scan ends at the end of the chain, after the first instance carrying an
                    // order ID, or when a circular chain comes back to its first instance.
                    while (null != relationshipInstance && relationshipInstance != lastRelationshipInstance)
                        {
                        orderId = null;

                        // The instance is added before its ID is checked, so the instance that
                        // carries an ID is included as the last entry of the segment.
                        relationshipList.Add (relationshipOrderListKey, relationshipInstance);

                        SetRelationshipNextOrderList (relationshipInstance, relationshipList, orderEnd);

                        SetRelationshipNextOrderListKey (relationshipInstance, relationshipOrderListKey, orderEnd);

                        relationshipOrderListKey++;

                        if (null == lastRelationshipInstance)
                            lastRelationshipInstance = relationshipInstance;

                        orderId = GetRelationshipOrderId (relationshipInstance, orderEnd);

                        if (null == orderId)
                            relationshipInstance = GetNextRelationshipInstance (relationshipInstance, orderEnd);
                        else
                            relationshipInstance = null;
                        }

                    // The last entry is the instance that ended the scan. Its order ID is null
                    // when the chain simply ran out.
                    IECRelationshipInstance lastInstance = relationshipList.Values[relationshipList.Count - 1];
                    relationshipOrderId = GetRelationshipOrderId (lastInstance, orderEnd);
                    }
                }

            return relationshipOrderId;
            }

        /// <summary>
        /// Sets the relationship order ID in the specified end.
        /// </summary>
        /// <param name="instance">
        /// Specifies the input relationship instance.
        /// </param>
        /// <param name="orderId">
        /// The order ID to be set.
        /// </param>
        /// <param name="orderEnd">
        /// Specifies the ECRelationship end: <see cref="OrderEnd.Source"/> or <see cref="OrderEnd.Target"/>
        /// </param>
        public static void SetRelationshipOrderId (IECRelationshipInstance instance, object orderId, OrderEnd orderEnd)
            {
            // The ID is stored first. The list splitting below only changes grouping, not the
            // stored IDs.
            if (OrderEnd.Source == orderEnd)
                RelationshipInstanceSourceOrderIdAccessor.SetIn (instance, orderId);
            else
                RelationshipInstanceTargetOrderIdAccessor.SetIn (instance, orderId);

            RelationshipOrderList orderList = null;
            uint orderListKey = 0;
            int index = 0;
            // The list is split only when both the list and this instance's key are cached.
            // Otherwise only the cleanup at the end runs.
            if (GetRelationshipNextOrderList (instance, out orderList, orderEnd) && GetRelationshipNextOrderListKey (instance, out orderListKey, orderEnd))
                {
                // IndexOfKey returns -1 when the key is missing, and then none of the branches
                // below apply.
                index = orderList.IndexOfKey (orderListKey);

                // The instance is at the head of the list, so only its entry is removed and the
                // rest of the list stays together.
                if (0 == index)
                    {
                        orderList.RemoveAt (0);
                    }
                else if (index == orderList.Count - 2)
                    {
                    // The single trailing instance cannot form a segment on its own, so its cached
                    // list and key are cleared.
                    IECRelationshipInstance instanceToTheEndHead = orderList.Values[orderList.Count - 1];
                    RemoveRelationshipNextOrderList (instanceToTheEndHead, orderEnd);
                    RemoveRelationshipNextOrderListKey (instanceToTheEndHead, orderEnd);
                    orderList.RemoveAt (orderList.Count - 1);
                    }
                else if (index < orderList.Count - 1 && index >= 0)
                    {
                    //insert to out-of-head or head-to-head
                    RelationshipOrderList tempList = new RelationshipOrderList ();

                    // The smaller side is moved into a new list so fewer entries are rewritten.
                    // For example, with count 6 and index 1, 1 < 4, so entries 0 and 1 move. With
                    // index 3, 3 < 2 is false, so keys 4 and 5 move.
                    if (index < orderList.Count - index - 1)
                        {
                        // to the head
                        for (int i = index + 1, j = 0; j < i; j++)
                            {
                                // Entries are always taken from index 0 because each RemoveAt
                                // shifts the remaining entries down.
                                uint key = orderList.Keys[0];
                                IECRelationshipInstance instanceToTheHead = orderList.Values[0];
                                tempList.Add (key, instanceToTheHead);
                                // Each moved instance is pointed at the new list so later lookups
                                // see its new segment.
                                SetRelationshipNextOrderList (instanceToTheHead, tempList, orderEnd);

                                orderList.RemoveAt (0);
                            }
                        }
                    else
                        {
                        // to the end
                        for (int i = orderList.Count - index - 1, j = 0; j < i; j++)
                            {
                                // Entries are always taken from index + 1 because each removal
                                // shifts the next entry into that position.
                                uint key = orderList.Keys[index + 1];
                                IECRelationshipInstance instanceToTheEndHead = orderList.Values[index + 1];
                                tempList.Add (key, instanceToTheEndHead);

                                SetRelationshipNextOrderList (instanceToTheEndHead, tempList, orderEnd);

                                orderList.RemoveAt (index + 1);
                            }
                        }
                    }
                }

            // The instance that received an ID no longer belongs to any cached list, whichever
            // branch ran above. Its next lookup will rescan.
            RemoveRelationshipNextOrderList (instance, orderEnd);
            RemoveRelationshipNextOrderListKey (instance, orderEnd);
            }
        }
    }
