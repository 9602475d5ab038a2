/*
 * Declares void delegate types taking zero, one or two generic arguments.
 */
namespace Bentley.topoGRAPH.Support
{
  public delegate void GenericNoArgumentDelegate();
  public delegate void GenericOneArgumentDelegate<TArg>(TArg arg);
  public delegate void GenericTwoArgumentDelegate<TArg1, TArg2>(TArg1 arg1, TArg2 arg2);
}
