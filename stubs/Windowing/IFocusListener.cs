// Stand-in for the windowing/docking framework: a panel's content that hears when its zone becomes active or not.
namespace Bentley.Windowing
{
    public interface IFocusListener
    {
        void SetFocus ();

        void RemoveFocus ();
    }
}
