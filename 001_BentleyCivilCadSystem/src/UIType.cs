namespace Bentley.Civil.CadSystem
{
}
