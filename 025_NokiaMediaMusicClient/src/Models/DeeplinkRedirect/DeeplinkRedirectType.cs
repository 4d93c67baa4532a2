namespace Nokia.Media.MusicClient.Models.DeeplinkRedirect
{
    /// <summary>
    /// None means no redirect is applied.
    /// </summary>
    public enum DeeplinkRedirectType
    {
        None,
        RadioMix,

        // The launch value DeeplinkRedirectNavigationModel.ShowRadioMixes: the radio mixes redirect.
        ShowRadioMixes = RadioMix
    }
}
