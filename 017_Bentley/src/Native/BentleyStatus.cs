// The host's status codes as the glue returns them.
internal enum BentleyStatus
{
    Success = 0,
    Error = 32768,
}
