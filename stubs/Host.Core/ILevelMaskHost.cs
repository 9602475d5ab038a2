// Stand-in for the host program: an element that holds a level-mask tree (a saved view).
namespace Bentley.Internal.MicroStation
{
    public interface ILevelMaskHost
    {
        LevelMaskTreeHandle GetLevelMask ();
        void SetLevelMask (LevelMaskTreeHandle levelMask);
    }
}
