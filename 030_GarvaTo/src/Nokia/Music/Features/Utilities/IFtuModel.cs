using System.Collections.Generic;
using Nokia.Music.Features.Player;
using Nokia.Music.Private.Types.FTU;

namespace Nokia.Music.Features.Utilities
{
    /// <summary>
    /// Holds the first time use settings: variants, timestamps and geo values looked up by key. It
    /// is usable only after IInitialisable.InitialiseAsync has completed.
    /// </summary>
    public interface IFtuModel: IInitialisable
    {
        /// <summary>
        /// This property is used to get the individual value using the key
        /// - variants
        /// - timestamp (remember this is any different from the FTU endtimestamp each variant may have different timestamps)
        /// - geo info (in case of section language and location change)
        /// </summary>
        /// <param name="key"> value input required</param>
        /// <returns>Coresponding string</returns>
        string Value(string key);
        /// <summary>
        /// This property is used to return Error state
        /// - List of all settings click and play mix
        /// - Not supported country
        /// - Configuration parameters Error
        /// -TnCs not agreed
        /// </summary>
        ErrorState ErrorState { get; }
        /// <summary>
        /// This method is returns the available variants in the FTU File.
        /// </summary>
        /// <returns>Dictionary consisting of a list of all the ABtest variants in the FTU file, along with its key</returns>
        Dictionary<string, string> VariantList { get; }
        /// <summary>
        /// This property is used to find if direct signin is enabled or not.
        /// </summary>
        SigninExperienceEnum SignInExperience {get;}
    }
}
