// Stand-in for the host program's C API: what a selection-set call does.
[System.Flags]
public enum SelectionSetAction
{
    Add = 1,
    Remove = 2,
    Noflash = 0x100,
}
