// Stand-in for the host program's C API: the kind of a model.
public enum DgnModelType
{
    Normal = 0,
    Sheet = 1,
}
