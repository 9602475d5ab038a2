// Stand-in for the host program's C API: the kind of a model, drawings told apart from design models.
public enum dgnModelTypeExtended
{
    Normal = 0,
    Sheet = 1,
    Drawing = 3,
}
