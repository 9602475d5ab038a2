// Stand-in for the host program: a level of a model, with the symbology elements "by level" take from it.
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation
{
    public class Level
    {
        private readonly ModelReference m_model;
        private readonly LevelID m_number;
        private string m_name;
        private static readonly System.Collections.Generic.HashSet<System.Tuple<ModelReference, int>> s_locked = new System.Collections.Generic.HashSet<System.Tuple<ModelReference, int>> ();

        /// <summary>Elements on a locked level cannot be changed.</summary>
        public bool IsLocked
        {
            get { lock (s_locked) return s_locked.Contains (System.Tuple.Create (m_model, (int)m_number)); }
            set { lock (s_locked) { if (value) s_locked.Add (System.Tuple.Create (m_model, (int)m_number)); else s_locked.Remove (System.Tuple.Create (m_model, (int)m_number)); } }
        }

        internal Level (ModelReference model, LevelID number, string name)
        {
            m_model = model;
            m_number = number;
            m_name = name;
            ElementColor = new ElementColor (0);
        }

        /// <summary>The level of that number in the model; its name is empty when the model has none.</summary>
        /// <summary>A level of the model not yet numbered: the default level's number until set.</summary>
        public Level (ModelReference model) : this (model, LevelID.Default)
        {
        }

        public Level (ModelReference model, LevelID number)
        {
            m_model = model;
            m_number = number;
            Level found = null == model ? null : model.FindLevel (number);
            m_name = null == found ? "" : found.m_name;
            ElementColor = null == found ? new ElementColor (0) : found.ElementColor;
            ElementWeight = null == found ? 0 : found.ElementWeight;
            ElementLineStyle = null == found ? LineStyleID.Solid : found.ElementLineStyle;
        }

        public ModelReference Model
        {
            get { return m_model; }
        }

        public LevelID Number
        {
            get { return m_number; }
        }

        public string DisplayName
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>The level's name; a new name is given to the model's own level of that number too.</summary>
        public string Name
        {
            get { return m_name; }
            set
            {
                m_name = value;
                Level own = null == m_model ? null : m_model.FindLevel (m_number);
                if (null != own)
                    own.m_name = value;
            }
        }

        /// <summary>The native model reference (DgnModelRef*) of the level's model.</summary>
        public System.IntPtr DgnModelRefPtr
        {
            get { return null == m_model ? System.IntPtr.Zero : m_model.Handle; }
        }

        public enum ViewDisplayType
        {
            VisibleInView = 0,
        }

        /// <summary>Views whose display of the level is turned off; every other view shows it.</summary>
        private readonly System.Collections.Generic.HashSet<int> m_hiddenInViews = new System.Collections.Generic.HashSet<int> ();

        public bool GetViewDisplay (int viewNumber, ViewDisplayType type)
        {
            Level own = null == m_model ? null : m_model.FindLevel (m_number);
            return !(own ?? this).m_hiddenInViews.Contains (viewNumber);
        }

        public void SetViewDisplay (int viewNumber, ViewDisplayType type, bool on)
        {
            Level own = null == m_model ? null : m_model.FindLevel (m_number);
            if (on)
                (own ?? this).m_hiddenInViews.Remove (viewNumber);
            else
                (own ?? this).m_hiddenInViews.Add (viewNumber);
        }

        /// <summary>The level's display (LEVEL SET DISPLAY); off, its elements are not shown.</summary>
        public bool IsDisplayed { get; set; } = true;

        public ElementColor ElementColor { get; set; }

        /// <summary>How transparent the level's elements are drawn, 0 (opaque) to 1.</summary>
        public double Transparency { get; set; }

        public int ElementWeight { get; set; }

        public LineStyleID ElementLineStyle { get; set; }
    }
}
