// Stand-in for the host program's C API: the flags of a model asked by mdlModelRef_getModelFlag.
public enum ModelProperty
{
    ISOLATED = 8,
}
