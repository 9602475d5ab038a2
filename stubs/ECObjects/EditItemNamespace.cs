// Stand-in for the EC framework: part 100 imports the namespace Bentley.EC.Controls.EditItem and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.EC.Controls.EditItem
{
    public static class EditItemNamespace
    {
    }
}
