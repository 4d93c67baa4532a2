namespace Nokia.Media.MusicClient.Models.DeeplinkRedirect
{
    /// <summary>
    /// Query-string key that marks a launch to be redirected to the radio mixes page.
    /// </summary>
    public static class DeeplinkRedirectKeys
    {
        /// <summary>
        /// Key for mapping radio mix deeping page redirect - e.g. used with Voice Command 'Browse' activity launch
        /// </summary>
        public const string RedirectToRadioMixes = "DeeplinkRedirect";
    }
}
