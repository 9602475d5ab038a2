// Stand-in for the host program's C API: where a modified element comes from.
public enum ModifyElementSource
{
    Unknown = 0,
    DgnFile = 1,
    ElementDescr = 2,
}
