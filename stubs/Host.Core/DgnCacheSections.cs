// Stand-in for the host program's C API: the sections of a model's cache that can be loaded.
public enum DgnCacheSections
{
    Control = 1,
    Graphic = 2,
    Dictionary = 4,
    BasicModelData = 8,
}
