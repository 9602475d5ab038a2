// Stand-in for the host program: a saved view element: its name and its level-mask tree.
namespace Bentley.Internal.MicroStation.Elements
{
    public class View : Element, ILevelMaskHost
    {
        private LevelMaskTreeHandle m_levelMask;

        public View (ModelReference model, ElementType type, string name) : base (model, type)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>The name of the icon the view shows with (the saved view icon unless one was set).</summary>
        public string ViewIcon { get; set; } = "SavedView";

        /// <summary>The model the view looks at.</summary>
        public ModelReference RootModelRef
        {
            get { return GetModelReference (); }
        }

        public LevelMaskTreeHandle GetLevelMask ()
        {
            return m_levelMask;
        }

        public void SetLevelMask (LevelMaskTreeHandle levelMask)
        {
            m_levelMask = levelMask;
        }
    }
}
