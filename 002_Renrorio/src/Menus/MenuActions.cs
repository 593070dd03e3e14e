namespace Renrorio.Menus
{
    /// <summary>
    /// OK items raise Selected, Cancel items go back, Select items are purchases.
    /// </summary>
    public enum MenuActions
    {
        OK,
        Cancel,
        Select
    }
}
