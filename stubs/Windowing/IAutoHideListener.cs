// Stand-in for the windowing/docking framework: a panel's content that hears of auto-hide changes and may refuse one.
namespace Bentley.Windowing
{
    public interface IAutoHideListener
    {
        void OnAutoHideChanging (AutoHideState autoHideState);

        void OnAutoHideChanged (AutoHideState autoHideState);

        bool IsAutoHideAllowedToExpand ();

        bool IsAutoHideAllowedToCollapse ();
    }
}
