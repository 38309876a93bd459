namespace RalbeTo.ViewModel
{
    /// <summary>
    /// Kind of message shown through App.ShowMessage.
    /// </summary>
    public enum AlertTypes
    {
        Alert
    }
}
