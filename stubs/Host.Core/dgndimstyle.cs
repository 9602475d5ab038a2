// Stand-in for the host program: the native dgndimstyle record: the style's name, its id and the model it lives in.
public unsafe struct dgndimstyle
{
    public const int NameLength = 512;

    public fixed char name[NameLength];
    public long id;
    public void* modelInfo;
}
