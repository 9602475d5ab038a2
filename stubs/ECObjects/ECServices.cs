// Stand-in for the EC object framework: its services entry point; the parts only name it (as an alias).
namespace Bentley.ECSystem
{
    public static class ECServices
    {
    }
}
