// The host's design file formats (dgnFileObj_getTargetFormat), as far as the glue reads them.
internal enum DgnFileFormatType
{
    Current = 0,
    Print = 7,
}
