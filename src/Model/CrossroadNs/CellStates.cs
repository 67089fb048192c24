namespace Road3App.Model.CrossroadNs
{
    /// <summary>
    /// In the order Cell.SwitchState cycles them.
    /// </summary>
    public enum CellStates
    {
        None,
        Start,
        Finish,
        Inaccessible
    }
}
