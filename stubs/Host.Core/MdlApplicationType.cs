// Stand-in for the host program: the kinds of application the host runs.
namespace Bentley.MicroStation
{
    public enum MdlApplicationType
    {
        Addin = 0,
        Required = 1,
        KeyinEntry = 2,
        Auxiliary = 3,
        DialogAddin = 4,
    }
}
