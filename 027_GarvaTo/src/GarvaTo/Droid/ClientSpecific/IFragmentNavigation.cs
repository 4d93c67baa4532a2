/*
 * Contract for showing a fragment chosen by its view model type.
 */
using System;

namespace GarvaTo.Droid.ClientSpecific
{
    interface IFragmentNavigation
    {
        void ShowFragment(Type viewModelType);
    }
}
