namespace std
{
    /// <summary>
    /// This structure specifies the implementation from Visual C++.
    /// </summary>
    internal struct VcStdImplementation
    {
    }
}
