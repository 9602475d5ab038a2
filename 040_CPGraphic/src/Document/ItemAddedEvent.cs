namespace CPGraphic.Document
{
    /// <summary>
    /// Handler of Item Added Event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Argument of Added Event</param>
    public delegate void ItemAddedEventHandler(object sender, CPProjectItemAddedEventArgs e);
}
