namespace JalsaNor.ViewModel
{
    /// <summary>
    /// Messages sent to the view models through the mediator.
    /// </summary>
    public enum ViewModelMessages
    {
        LanguageChanged
    }
}
