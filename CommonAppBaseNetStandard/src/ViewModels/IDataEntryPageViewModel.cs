namespace CommonAppBaseNetStandard.ViewModels
{
    /// <summary>
    /// Marks the view models of the data-entry pages (comment editor with a characters-left counter and a save command).
    /// </summary>
    public interface IDataEntryPageViewModel
    {
    }
}
