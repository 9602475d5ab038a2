// Stand-in for the host program's C API: the batch converter's progress record, a native block read by offset.
public struct BatchConvert_Info
{
}
