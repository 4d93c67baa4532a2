using System;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Fills the signed-in user's id into a path such as "users/{user}/history/".
    /// </summary>
    internal static class UserPath
    {
        internal static string Resolve(string path, string userId)
        {
            if (path.Contains(CatalogueListCommand<object>.UserPlaceholder))
            {
                if (string.IsNullOrEmpty(userId))
                {
                    throw new ApiCredentialsRequiredException("This call needs a signed-in user");
                }

                return path.Replace(CatalogueListCommand<object>.UserPlaceholder, Uri.EscapeDataString(userId));
            }

            return path;
        }
    }
}
