// Stand-in for the host program's C API: the batch processor's state.
public enum BatchProcessing_States
{
    Starting = 0,
    Processing = 1,
    Done = 2,
}
