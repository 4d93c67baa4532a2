using Nokia.Noa.Sdk.Common;

namespace Nokia.Noa.Sdk.Utilities
{
    //The enum represents the level of storage access permission. AllUsers has access to application data files in all user profiles. CurrentUser has access to application data files in your user profile.
    internal enum NoaStorageType
    {
        /// <summary>
        /// This enum value is thrown where ApplicationData is used
        /// </summary>
        CurrentUser,
        /// <summary>
        /// CurrentUser is 0 here, whereas Permissions puts AllUsers at 0, so mapping between the
        /// two by casting swaps them.
        /// </summary>
        AllUsers,
        Shared
    }
}
