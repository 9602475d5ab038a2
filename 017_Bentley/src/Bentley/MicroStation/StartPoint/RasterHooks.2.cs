namespace Bentley.MicroStation.StartPoint
{
    public partial class RasterHooks
    {
        // Set while a multiple select/attach has just run, so the single attach event that follows does not open
        // the single-file dialog again.
        private static bool s_FromMultiSelect = false;

        // Set between the two phases of a multiple detach, so the single detach events in between leave the work
        // to DetachMulti.
        private static bool s_DetachMulti = false;
    }
}
