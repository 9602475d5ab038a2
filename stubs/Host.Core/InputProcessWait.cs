// Stand-in for the host program's C API: whether a sent keyin waits to be processed.
public enum InputProcessWait
{
    INPUT_DO_NOT_WAIT = 0,
    INPUT_WAIT_FOR_KEYIN = 1,
}
