// Stand-in for the host program's C API: an element handler's part that takes part in transactions, a native block managed code only points at.
public struct ITransactionHandler
{
}
