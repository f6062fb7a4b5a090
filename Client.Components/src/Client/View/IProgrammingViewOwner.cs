namespace Client.View
{
    /// <summary>
    /// The programming pane as its editor view sees it: whether the editor asks before it shows
    /// that a search found nothing.
    /// </summary>
    public interface IProgrammingViewOwner
    {
        bool IsShowNoFindResultsConfirmationDialog { get; set; }
    }
}
