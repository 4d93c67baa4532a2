/*
 * Holds where a navigation came from and went to, and copies the source details onto a user event.
 */
using Nokia.Music.Types;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.Features.UserHistory;

public class NavigationFields
{
    public string SourceUri { get; set; }

    public NavigationPage SourcePage { get; set; }

    public NavigationSubPage SourceSubPage { get; set; }

    public NavigationControl SourceControl { get; set; }

    public string SourceTag { get; set; }

    public int? SourceIndex { get; set; }

    public string NavigateUri { get; set; }

    public NavigationPage NavigatePage { get; set; }

    public NavigationSubPage NavigateSubPage { get; set; }

    /// <summary>
    /// Only fields that are set get copied: NotSet enums and null or empty strings leave the
    /// event's existing values. SourceIndex and the Navigate fields are not copied. The ref
    /// parameter lets the caller see the changes even if UserEvent is a value type.
    /// </summary>
    public void SetUserEventSourceFields(ref UserEvent userEvent)
    {
        if (SourceControl != NavigationControl.NotSet)
        {
            userEvent.SourceControl = SourceControl.ToString();
        }

        if (SourcePage != NavigationPage.NotSet)
        {
            userEvent.SourcePage = SourcePage.ToString();
        }

        if (SourceSubPage != NavigationSubPage.NotSet)
        {
            userEvent.SourceSubPage = SourceSubPage.ToString();
        }

        if (!string.IsNullOrEmpty(SourceUri))
        {
            userEvent.SourceUri = SourceUri.ToString();
        }

        if (!string.IsNullOrEmpty(SourceTag))
        {
            userEvent.SourceTag = SourceTag.ToString();
        }
    }
}
