// Stand-in for the EC object framework: an array of struct (or primitive) members.
namespace Bentley.ECObjects.Schema
{
    public class ECArrayType : ECType, IECArrayType
    {
        private readonly IECType m_memberType;

        public ECArrayType (IECType memberType)
        {
            m_memberType = memberType;
        }

        public IECType MemberType
        {
            get { return m_memberType; }
        }

        /// <summary>Types have no label of their own: the name.</summary>
        public string DisplayLabel
        {
            get { return Name; }
        }

        public string Name
        {
            get { return m_memberType.Name + "[]"; }
        }

        public IECType ElementType
        {
            get { return m_memberType; }
        }

        public int MinOccurs { get; set; }

        /// <summary>int.MaxValue: unbounded.</summary>
        public int MaxOccurs { get; set; } = int.MaxValue;
    }
}
