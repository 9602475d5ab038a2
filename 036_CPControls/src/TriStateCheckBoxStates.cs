namespace CPControls
{
    /// <summary>
    /// State image index of a CPTriStateTreeView node.
    /// </summary>
    public enum TriStateCheckBoxStates : int
    {
        UnChecked = 0,
        Checked = 1,
        PartialChecked = 2
    }
}
