namespace Nokia.Music.Private.Types.FTU
{
    public enum SigninExperienceEnum
    {
        /// <summary>
        /// Unknown is 0 and therefore the default when nothing is assigned.
        /// </summary>
        Unknown = 0,
        Signin = 1,
        Anonymous = 2,
        NoStore = 3,
        // Members the callers name that this enum lacked, added after the existing ones.
        anonymous = Anonymous,
        Sso = 4,
        Classic = 5,
        none = 6,
        None = none,
        AnonymousOrSso = 7,
        DownloadPath = 8,
        Username = 9,
        LogInAsAnonymous = 10
    }
}
