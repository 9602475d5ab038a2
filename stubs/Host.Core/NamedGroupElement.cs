// Stand-in for the host program: a named group: a group element of the model that holds a name and its member
// elements (a member may itself be a group).
using System;
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class NamedGroup : Bentley.Internal.MicroStation.Elements.Element, IDisposable
    {
        public enum TraverseType
        {
            ALL = 0,
            ELEMENTS_ONLY = 1,
        }

        private readonly List<Bentley.Internal.MicroStation.Elements.Element> m_members = new List<Bentley.Internal.MicroStation.Elements.Element> ();

        public NamedGroup (ModelReference model, string name) : base (model, ElementType.Group)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>The native model reference (DgnModelRef*) of the group's model.</summary>
        public IntPtr DgnModelRef
        {
            get { return ModelRef; }
        }

        public void AddMember (Bentley.Internal.MicroStation.Elements.Element element)
        {
            if (!m_members.Contains (element))
                m_members.Add (element);
        }

        public void RemoveMember (Bentley.Internal.MicroStation.Elements.Element element)
        {
            m_members.Remove (element);
        }

        /// <summary>The direct members; null when the group is empty.</summary>
        public Bentley.Internal.MicroStation.Elements.List GetMembers ()
        {
            return 0 == m_members.Count ? null : new Bentley.Internal.MicroStation.Elements.List (m_members);
        }

        /// <summary>ELEMENTS_ONLY goes into member groups and gives their elements instead of the groups; null when there are none.</summary>
        public Bentley.Internal.MicroStation.Elements.List GetMembers (TraverseType traverseType)
        {
            if (TraverseType.ALL == traverseType)
                return GetMembers ();
            List<Bentley.Internal.MicroStation.Elements.Element> elements = new List<Bentley.Internal.MicroStation.Elements.Element> ();
            CollectElements (elements, new HashSet<NamedGroup> ());
            return 0 == elements.Count ? null : new Bentley.Internal.MicroStation.Elements.List (elements);
        }

        private void CollectElements (List<Bentley.Internal.MicroStation.Elements.Element> elements, HashSet<NamedGroup> visited)
        {
            if (!visited.Add (this))
                return;
            foreach (Bentley.Internal.MicroStation.Elements.Element member in m_members)
            {
                NamedGroup group = member as NamedGroup;
                if (null != group)
                    group.CollectElements (elements, visited);
                else if (!elements.Contains (member))
                    elements.Add (member);
            }
        }

        public void Dispose ()
        {
        }
    }
}
