namespace Nokia.Entertainment.Music.Client.Models
{
    using DependencyInjection;
    using System;

    /// <summary>
    ///   Encapsulates the logic for determining whether explicit content can be downloaded or viewed
    ///   by the user.
    /// </summary>
    internal static class ParentalAdvisoryUtility
    {
        /// <summary>
        ///   Determine whether the ParentalAdvisory flag copied from the treatment result should be true or 
        ///   not by considering the current user's territory.
        /// </summary>
        /// <param name = "serviceParentalAdvisory">If true, the content is explicit.</param>
        public static bool ParentalAdvisory(bool serviceParentalAdvisory)
        {
            // Explicit flags survive only in the "us" territory, matched without regard to case;
            // in every other territory this returns false.
            return serviceParentalAdvisory && string.Equals(Kernel_Culture.Get().Territory, "us", StringComparison.OrdinalIgnoreCase);
        }
    }
}
