// Stand-in for the host program: the model-reference tool functions; a DgnModelRef* is the model's handle.
namespace Bentley.Ustn.Elements
{
    public static class Tools_ModelRef
    {
        public static unsafe DgnModelRef* GetActive ()
        {
            return (DgnModelRef*) Bentley.Internal.MicroStation.ModelReference.Active.Handle;
        }
    }
}
