// Stand-in for the print API: how a named expression of a print set is given.
namespace Bentley.MicroStation.Print
{
    public enum ExpressionType
    {
        Standard = 0,
        Custom = 1,
        Named = 2,
        StandardExpression = Standard,
        Specify = Custom,
        etNamed = Named,
    }
}
