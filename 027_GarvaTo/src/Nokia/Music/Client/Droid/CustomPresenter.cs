/*
 * Customises MvvmCross Android navigation so that some view models appear as fragments inside the
 * MainContainerViewModel activity. Show looks up the requested type in a fixed mapping. When the
 * current activity already hosts the destination, it swaps fragments in place. Otherwise it stores
 * the requested type's name under a fragment parameter and retargets the request to the container.
 * CreateIntentForRequest then moves that parameter into an intent extra and adds task-clearing
 * flags around sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Cirrious.MvvmCross.Droid.Fragging;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Client.Droid.ClientSpecific;
using Nokia.Music.Client.Droid.Views;
using Nokia.Music.Droid.Backgroundaudio.Extensions;
using Nokia.Music.ViewModels;
using Nokia.Music.ViewModels.Radio;

namespace Nokia.Music.Client.Droid
{
    public class CustomPresenter : MvxAndroidViewPresenter
    {
        private readonly List<NavigationMapping> _fragmentMappings;

        public override void Show(MvxViewModelRequest request)
        {
            // Types are matched exactly, so a subclass of a listed view model takes standard
            // navigation.
            var mapping = _fragmentMappings.FirstOrDefault(item => item.RequestedViewModelType == request.ViewModelType);
            if (mapping != null)
            {
                // Example: a request for PlayMeViewModel, while the current MvxFragmentActivity's
                // DataContext is a MainContainerViewModel that implements IFragmentNavigation,
                // calls ShowFragment and creates no activity. Without IFragmentNavigation, the
                // request is retargeted below.
                if (!IsNavigationNeeded(mapping.DestinationViewModelType))
                {
                    // If we know about this view model, and are currently in the correct context, then use the native fragment stack (if available) since its a faster transition.
                    var fragmentNavigation = Activity as IFragmentNavigation;
                    if (fragmentNavigation != null)
                    {
                        fragmentNavigation.ShowFragment(request.ViewModelType);
                        return;
                    }
                }

                // Tell the container fragment which fragment to present when it's first created
                if (request.ParameterValues == null)
                {
                    request.ParameterValues = new Dictionary<string, string>();
                }
                // Add throws if the request already carries a fragment key, so a request can pass
                // through here only once.
                request.ParameterValues.Add("fragment", request.ViewModelType.AssemblyQualifiedName);
                request.ViewModelType = mapping.DestinationViewModelType;
            }

            // Standard navigation
            base.Show(request);
        }

        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            Intent intent = base.CreateIntentForRequest(request);
            if (request.ViewModelType == typeof(SignInRequiredViewModel))
            {   
                // Opening sign-in clears the back stack and starts a new task, so pressing back
                // cannot return to earlier screens.
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.ClearTask | ActivityFlags.NewTask);
            }

            // Moving from the sign-in screen to the container also clears the task, dropping the
            // sign-in activity.
            if (request.ViewModelType == typeof(MainContainerViewModel) && Activity is SignInRequiredView)
            {
                intent.AddFlags(ActivityFlags.ClearTask);
            }

            // The parameter is removed from the request only after the base intent is built, and
            // is passed instead as an intent extra through PutExtraFragmentInfo.
            if (request.ParameterValues != null && request.ParameterValues.ContainsKey("fragment"))
            {
                string fragmentName = request.ParameterValues["fragment"];
                request.ParameterValues.Remove("fragment");
                intent.PutExtraFragmentInfo(fragmentName);
            }

            return intent;
        }

        // Checks whether we're currently in a specific view model (even if its hosted within a container) to avoid creating unneccesary Activities/Fragments
        private bool IsNavigationNeeded(Type viewModelType)
        {
            // Returns true unless the current activity is an MvxFragmentActivity whose DataContext
            // has exactly the given type.
            var fragmentBase = Activity as MvxFragmentActivity;
            if (fragmentBase == null || fragmentBase.DataContext.GetType() != viewModelType)
            {
                return true;
            }
            return false;
        }

        public CustomPresenter()
        {
            // All four entries target the same container view model.
            _fragmentMappings = new List<NavigationMapping>
            {
                new NavigationMapping { RequestedViewModelType = typeof(OfflineRadioViewModel), DestinationViewModelType = typeof(MainContainerViewModel) },
                new NavigationMapping { RequestedViewModelType = typeof(CreateAMixHomeViewModel), DestinationViewModelType = typeof(MainContainerViewModel) },
                new NavigationMapping { RequestedViewModelType = typeof(MixesContainerViewModel), DestinationViewModelType = typeof(MainContainerViewModel) },
                new NavigationMapping { RequestedViewModelType = typeof(PlayMeViewModel), DestinationViewModelType = typeof(MainContainerViewModel) }
            };
        }

        private class NavigationMapping
        {
            public Type DestinationViewModelType { get; set; }

            public Type RequestedViewModelType { get; set; }
        }
    }
}
