using System;
using System.Collections.Generic;
using System.Globalization;
using Bentley.Exceptions;

namespace Bentley.Rules
{
    /// <summary>
    /// Rule list kept in descending Priority order, with Name as tie-break. Add re-sorts; Insert
    /// adjusts priorities so that the chosen position stays valid.
    /// </summary>
    internal class OrderedRuleList : IList<ECRule>
    {
        private List<ECRule> m_ruleList;

        public OrderedRuleList()
        {
            m_ruleList = new List<ECRule>();
        }

        public OrderedRuleList(IEnumerable<ECRule> rules)
            : this()
        {
            if (rules == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("rules"));
            }
            foreach (ECRule rule in rules)
            {
                // Each Add sorts the whole list, giving O(n² log n) for large inputs. Null rules
                // throw.
                this.Add(rule);
            }
        }

        public void RefreshOrder()
        {
            // The comparer puts higher priorities first; ties fall back to culture-sensitive name
            // order.
            m_ruleList.Sort(new RuleSorterComparison());
        }

        #region IList<ECRule> Members

        public int IndexOf(ECRule item)
        {
            return m_ruleList.IndexOf(item);
        }

        public void Insert(int index, ECRule rule)
        {
            // Index equal to Count is allowed and means append.
            if (index < 0 || index > this.Count)
            {
                throw ThrowingPolicy.Apply(new ArgumentOutOfRangeException("index",
                    string.Format(CultureInfo.CurrentCulture, "Valid range: 0-{0}, input value: {1}", this.Count, index)));
            }
            if (null == rule)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("rule"));
            }

            // special-case inserting at the end, really this is just equivilant to appending
            if (index == this.Count)
            {
                ECRule lastOriginal;
                if (this.Count > 0)
                {
                    lastOriginal = this[this.Count - 1];
                    // The rule must sort after the last rule, so it takes a lower priority. For
                    // example, with last = 5 and new = 7, new becomes 4.
                    if (rule.Priority >= lastOriginal.Priority)
                    {
                        // just fix the rule, there is nothing else to do
                        rule.Priority = lastOriginal.Priority - 1;
                    }
                }

                // Add re-sorts. Since the new priority is strictly lowest, the rule stays last.
                this.Add(rule); // because we just fixed this new rule just need to add it to the end..
            }
            else if (index == 0)
            {
                // special-case inserting at the front, just in to sure that it has a high enough priority, we don't need to modify
                // any other rules because they will be less than our new one.
                ECRule first;
                if (this.Count > 0)
                {
                    first = this[0];
                    if (rule.Priority <= first.Priority)
                    {
                        // With first = 10 and new = 3, new becomes 11, so it sorts to the front.
                        rule.Priority = first.Priority + 1;
                    }
                }

                m_ruleList.Insert(0, rule);
            }
            else
            {
                // Rules at smaller indexes have higher priorities, so "lower" here is the
                // higher-priority neighbour. The new rule must end strictly between the two.
                ECRule lower = this[index - 1];
                ECRule higher = this[index];
                if (rule.Priority <= higher.Priority)
                {
                    // For example, with neighbours 8 (above) and 5 (below) and new = 2, new
                    // becomes 6.
                    rule.Priority = higher.Priority + 1;
                }

                if (rule.Priority >= lower.Priority)
                {
                    // When there is a gap, as with 8 and 5, higher + 1 = 6 fits strictly between
                    // them.
                    if (lower.Priority - higher.Priority > 1)
                    {
                        // just fix the rule, there is nothing else to do
                        rule.Priority = higher.Priority + 1;
                    }
                    else
                    {
                        // it will fit, but there isn't any room available in the priority space
                        // we may have to push more than one higher priority rule to make room,
                        // lets start from the lower side and work up. There is no way to know if
                        // we can do this without walking the list, in the worse case we walk
                        // the entire list. This could be optimized if we store a forward-tracking
                        // reference in the rule to lets you look up the next rule. Of if we keep
                        // a binary search tree of rules.
                        lower.Priority = rule.Priority + 1;
                        // No gap, as with 6 and 5: new becomes 6, the neighbour above is pushed to
                        // 7, and each rule further up is raised until the order holds again.
                        ECRule clobber = lower;
                        for (int i = index - 2; i >= 0; --i)
                        {
                            ECRule next = this[i];
                            if (clobber.Priority >= next.Priority)
                            {
                                next.Priority = clobber.Priority + 1;
                            }
                            clobber = next;
                        }
                    }
                }

                // Inserts directly without re-sorting; the priority edits above keep the order
                // intact.
                m_ruleList.Insert(index, rule);
            }
        }

        public void RemoveAt(int index)
        {
            m_ruleList.RemoveAt(index);
        }

        public ECRule this[int index]
        {
            get
            {
                return m_ruleList[index];
            }
            set
            {
                // The setter replaces a rule without re-sorting or checking for null.
                m_ruleList[index] = value;
            }
        }

        #endregion

        /// <summary>
        /// Pass false when loading many rules, then call RefreshOrder once.
        /// </summary>
        internal void Add(ECRule item, bool refreshOrder)
        {
            if (item == null)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("item"));
            }
            m_ruleList.Add(item);
            if (refreshOrder)
            {
                this.RefreshOrder();
            }
        }

        #region ICollection<ECRule> Members
        public void Add(ECRule item)
        {
            this.Add(item, true);
        }

        public void Clear()
        {
            m_ruleList.Clear();
        }

        public bool Contains(ECRule item)
        {
            return m_ruleList.Contains(item);
        }

        public void CopyTo(ECRule[] array, int arrayIndex)
        {
            m_ruleList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_ruleList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(ECRule item)
        {
            return m_ruleList.Remove(item);
        }
        #endregion

        #region IEnumerable<ECRule> Members

        public IEnumerator<ECRule> GetEnumerator()
        {
            return m_ruleList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_ruleList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// This reverse compares based on Priority.  We want Rules that have a higher
    /// priority to go to the top of the list.
    /// </summary>
    internal class RuleSorterComparison : IComparer<ECRule>
    {
        #region IComparer<ECRule> Members

        /// <summary>
        /// Orders by descending Priority and puts nulls last. Equal priorities order by name, so
        /// equal-priority rules sort deterministically.
        /// </summary>
        public int Compare(ECRule x, ECRule y)
        {
            // if both are null, return 0
            if ((x == null) && (y == null))
            {
                return 0;
            }
            // if x is null return 1, move to the end of the list
            else if (x == null)
            {
                return 1;
            }
            // if y is null return -1, move to the end of the list
            else if (y == null)
            {
                return -1;
            }

            if (x.Priority < y.Priority)
            {
                return 1;
            }
            else if (x.Priority > y.Priority)
            {
                return -1;
            }
            else
            {
                // disambiguate the two rules using the alphabetical name as a secondary comparison
                return string.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
            }
        }

        #endregion
    }
}
