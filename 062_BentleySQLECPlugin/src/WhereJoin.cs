using System;
using System.Diagnostics;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.EC.SchemaMapping.SQLBuilder;

namespace Bentley.SQLECPlugin
{
    /// <summary>
    /// WhereJoin object consisting of two IECClasses and a TokenSequence that joins them.
    /// </summary>
    [CLSCompliant(false)]
    public class WhereJoin : System.IComparable
    {
        /// <summary>
        /// Gets the source IECClass.
        /// </summary>
        public IECClass Source { get; private set; }

        /// <summary>
        /// Gets the target IECClass.
        /// </summary>
        public IECClass Target { get; private set; }

        /// <summary>
        /// Gets the TokenSequence.
        /// </summary>
        public TokenSequence TokenSequence { get; private set; }

        /// <summary>
        /// Intatiates a where join object from the source, target ClassMaps and TokenSequence.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="tokenSequence"></param>
        public WhereJoin(IECClass source, IECClass target, TokenSequence tokenSequence)
        {
            Source = source;
            Target = target;
            TokenSequence = tokenSequence;
        }

        #region IComparable Members

        /// <summary>
        /// CompareTo comparison method.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // A join and its reverse are different joins: A-to-B does not compare as 0 with B-to-A.
            WhereJoin other = obj as WhereJoin;

            if (null == other)
            {
                Debug.Assert(false, "Other should not be null.");
                return -1;
            }

            // Identity of the classes is checked first. Name comparison runs only for different
            // class instances.
            if (object.ReferenceEquals(other.Source, Source) && object.ReferenceEquals(other.Target, Target))
            {
                return 0;
            }

            // Names are compared as other-to-this, which gives descending order when sorted.
            int result = other.Source.Name.CompareTo(Source.Name);

            if (0 == result)
            {
                result = other.Target.Name.CompareTo(Target.Name);
            }
            if (0 == result)
            {
                // The final tie-break compares hash codes. Equal hashes give 0.
                result = other.TokenSequence.GetHashCode().CompareTo(TokenSequence.GetHashCode());
            }
            return result;
        }
        #endregion
    }
}
