// Stand-in for the host program's C API: the kind of a model reference.
public enum DgnModelRefType
{
    Standard = 0,
    ReferenceAttachment = 1,
    NonModel = 2,
    FILE = 0,
    EDITOR = 3,
    DIALOGITEM = 4,
    MULTITHREADED_REFERENCE = 5,
}
