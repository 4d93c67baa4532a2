/*
 * Base for MvvmCross fragments that manages its own view model. On create, it builds a request
 * from the saved view model type name or the type associated with the fragment. It then reuses a
 * view model parked in the multiple view model cache or loads a new one. On save, it writes the
 * type name into the bundle and parks the current view model, so a recreated fragment picks up the
 * same instance. The view is inflated with bindings, OnCreateBindings runs once the view exists,
 * and resume and pause are forwarded to the view model's hooks.
 */
using System;
using Android.OS;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Features;
using GarvaTo.Navigation;
using GarvaTo.ViewModels;

namespace GarvaTo.Droid.Views
{
  public abstract class FragmentBase : MvxFragment
  {
    private const string RequestKey = "Request";
    private readonly int _layoutResId;
    private IHeroTransitionModel _transitionModel;
    private IDispatcher _dispatcher;
    private IMvxMultipleViewModelCache _cache;
    private IMvxViewModelLoader _loader;

    public MvxViewModelRequest Request { get; set; }

    protected BaseViewModel BaseViewModel
    {
      get { return (BaseViewModel) ViewModel; }
    }

    /// <summary>
    /// Dispatcher, TransitonModel, Loader and Cache each resolve their service from Mvx on first
    /// read and keep it in the field.
    /// </summary>
    internal IDispatcher Dispatcher
    {
      get
      {
        if (_dispatcher == null)
        {
          _dispatcher = Mvx.Resolve<IDispatcher>();
        }

        return _dispatcher;
      }
    }

    protected FragmentBase(int layoutResId)
    {
      _layoutResId = layoutResId;
    }

    protected IHeroTransitionModel TransitonModel
    {
      get
      {
        if (_transitionModel == null)
        {
          _transitionModel = Mvx.Resolve<IHeroTransitionModel>();
        }

        return _transitionModel;
      }
    }

    private IMvxViewModelLoader Loader
    {
      get
      {
        if (_loader == null)
        {
          _loader = Mvx.Resolve<IMvxViewModelLoader>();
        }

        return _loader;
      }
    }

    private IMvxMultipleViewModelCache Cache
    {
      get
      {
        if (_cache == null)
        {
          _cache = Mvx.Resolve<IMvxMultipleViewModelCache>();
        }

        return _cache;
      }
    }

    public override void OnPause()
    {
      base.OnPause();

      var viewModel = (BaseViewModel) ViewModel;
      if (viewModel != null)
      {
        viewModel.PauseHook();
      }
      else
      {
        // With no view model set, execution stops here only when a debugger is attached; otherwise
        // the pause passes silently.
        if (System.Diagnostics.Debugger.IsAttached)
        {
          System.Diagnostics.Debugger.Break();
        }
      }
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      OnCreateFragment(savedInstanceState);
    }

    protected virtual void OnCreateFragment(Bundle savedInstanceState)
    {
      // A Request set before creation is kept. Otherwise the saved assembly-qualified type name
      // wins over the fragment's associated type.
      if (Request == null)
      {
        var typeName = savedInstanceState?.GetString(RequestKey);
        var type = string.IsNullOrEmpty(typeName) ? this.FindAssociatedViewModelTypeOrNull() : Type.GetType(typeName);
        Request = MvxViewModelRequest.GetDefaultRequest(type);
      }

      // Takes a view model parked by OnSaveInstanceState for this type, and falls back to the
      // loader when none is there.
      var cachedViewModel = Cache.GetAndClear(Request.ViewModelType);

      ViewModel = cachedViewModel ?? Loader.LoadViewModel(Request, null);
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
      if (Request != null)
      {
        outState.PutString(RequestKey, Request.ViewModelType.AssemblyQualifiedName);
      }

      base.OnSaveInstanceState(outState);
      // Parking the view model here is what lets OnCreateFragment hand the same instance to the
      // recreated fragment.
      Cache.Cache(ViewModel);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      base.OnCreateView(inflater, container, savedInstanceState);
      return this.BindingInflate(_layoutResId, null);
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
      base.OnViewCreated(view, savedInstanceState);
      OnCreateBindings();
    }

    protected virtual void OnCreateBindings()
    {
    }

    public override async void OnResume()
    {
      // base.OnResume runs before the first await, so the framework call completes synchronously
      // even though this method is async void.
      base.OnResume();

      var viewModel = (BaseViewModel) ViewModel;
      var requestParametersListener = viewModel as IRequestParametersListener;
      if (requestParametersListener != null)
      {
        // Parameters are pushed before ResumeHookAsync so the hook can see them.
        requestParametersListener.RequestParameters = this.Request.ParameterValues;
      }

      if (viewModel != null)
      {
        await viewModel.ResumeHookAsync(false);
      }
      else
      {
        if (System.Diagnostics.Debugger.IsAttached)
        {
          System.Diagnostics.Debugger.Break();
        }
      }
    }
  }
}
