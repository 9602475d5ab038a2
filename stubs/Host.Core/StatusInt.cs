// Stand-in for the host program's C API: the status its functions return.
public enum StatusInt
{
    SUCCESS = 0,
    ERROR = 32768,
}
