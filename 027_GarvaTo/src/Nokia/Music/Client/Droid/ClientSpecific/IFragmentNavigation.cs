using System;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    /// <summary>
    /// Contains methods that can be invoked by fragments to change fragment context. .
    /// </summary>
    interface IFragmentNavigation
    {
        /// <summary>
        /// Shows the fragment bound to the given view model type.
        /// </summary>
        void ShowFragment(Type viewModelType);
    }
}
