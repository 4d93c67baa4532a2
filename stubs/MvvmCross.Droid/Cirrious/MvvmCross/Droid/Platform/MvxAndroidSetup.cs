// Stand-in for Cirrious.MvvmCross.Droid.Platform.MvxAndroidSetup (MvvmCross): the set-up sequence of an Android app —
// IoC, platform services, plugin bootstrap actions, the application, views container, view dispatcher, view lookup,
// bindings (target factories, value converters, view namespaces), last chance.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Binding.Bindings;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using Cirrious.MvvmCross.Binding.Bindings.Target.Construction;
using Cirrious.MvvmCross.Binding.Droid;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Platform;
using Cirrious.MvvmCross.Plugins.Json;
using Cirrious.MvvmCross.Plugins.Visibility;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Cirrious.MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup : IMvxAndroidGlobals
    {
        private readonly Context _applicationContext;
        private IMvxApplication _app;

        protected MvxAndroidSetup(Context applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public Context ApplicationContext
        {
            get { return _applicationContext; }
        }

        public virtual string ExecutableNamespace
        {
            get { return GetType().Namespace; }
        }

        public virtual Assembly ExecutableAssembly
        {
            get { return GetType().Assembly; }
        }

        public bool IsInitialized { get; private set; }

        public virtual void Initialize()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        public virtual void InitializePrimary()
        {
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IMvxTrace>(CreateDebugTrace());
            InitializePlatformServices();
        }

        public virtual void InitializeSecondary()
        {
            InitializeFirstChance();
            PerformBootstrapActions();
            _app = CreateApp();
            Mvx.RegisterSingleton<IMvxApplication>(_app);
            _app.Initialize();
            var container = CreateViewsContainer();
            Mvx.RegisterSingleton<IMvxViewsContainer>(container);
            Mvx.RegisterSingleton<IMvxAndroidViewModelRequestTranslator>(container);
            Mvx.RegisterSingleton<IMvxAndroidViewModelLoader>(container);
            var dispatcher = CreateViewDispatcher();
            Mvx.RegisterSingleton<IMvxViewDispatcher>(dispatcher);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
            InitializeViewLookup();
            InitializeBindingBuilder();
            InitializeLastChance();
            IsInitialized = true;
        }

        protected virtual void InitializePlatformServices()
        {
            Mvx.RegisterSingleton<IMvxAndroidGlobals>(this);
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            var sink = new MvxIntentResultSink();
            Mvx.RegisterSingleton<IMvxIntentResultSink>(sink);
            Mvx.RegisterSingleton<IMvxIntentResultSource>(sink);
            var json = new MvxJsonConverter();
            Mvx.RegisterSingleton<IMvxJsonConverter>(json);
            Mvx.RegisterSingleton<IMvxTextSerializer>(json);
            Mvx.RegisterSingleton<IMvxNavigationSerializer>(new MvxNavigationSerializer(json));
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            Mvx.RegisterSingleton<IMvxNativeVisibility>(new MvxDroidVisibility());
            Mvx.RegisterSingleton<IMvxWebBrowserTask>(new MvxAndroidWebBrowserTask());
            Mvx.RegisterSingleton<IMvxMultipleViewModelCache>(new MvxMultipleViewModelCache());
            Mvx.LazyConstructAndRegisterSingleton<Cirrious.MvvmCross.Binding.Droid.ResourceHelpers.IMvxAndroidBindingResource, Cirrious.MvvmCross.Binding.Droid.ResourceHelpers.MvxAndroidBindingResource>();
        }

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeLastChance()
        {
        }

        protected virtual IMvxTrace CreateDebugTrace()
        {
            return new MvxDebugTrace();
        }

        protected abstract IMvxApplication CreateApp();

        /// <summary>Runs every IMvxBootstrapAction of the app's assembly (plugin loaders), as MvvmCross does.</summary>
        protected virtual void PerformBootstrapActions()
        {
            foreach (var type in SafeTypes(ExecutableAssembly))
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition || !typeof(IMvxBootstrapAction).IsAssignableFrom(type)) continue;
                if (type.GetConstructor(Type.EmptyTypes) == null) continue;
                ((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();
            }
        }

        protected virtual Assembly[] GetViewAssemblies()
        {
            return new[] { ExecutableAssembly };
        }

        protected virtual Assembly[] GetViewModelAssemblies()
        {
            return new[] { _app?.GetType().Assembly ?? ExecutableAssembly };
        }

        protected virtual MvxAndroidViewsContainer CreateViewsContainer()
        {
            return new MvxAndroidViewsContainer(_applicationContext);
        }

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxAndroidViewPresenter();
        }

        protected virtual IMvxViewDispatcher CreateViewDispatcher()
        {
            var presenter = CreateViewPresenter();
            Mvx.RegisterSingleton(presenter);
            return new MvxAndroidViewDispatcher(presenter);
        }

        protected virtual void InitializeViewLookup()
        {
            var container = (MvxViewsContainer)Mvx.Resolve<IMvxViewsContainer>();
            container.AddByConvention(GetViewAssemblies(), GetViewModelAssemblies(), IsViewType);
        }

        private static bool IsViewType(Type type)
        {
            return typeof(IMvxView).IsAssignableFrom(type)
                || typeof(Android.App.Activity).IsAssignableFrom(type)
                || typeof(Android.Support.V4.App.Fragment).IsAssignableFrom(type);
        }

        protected virtual IDictionary<string, string> ViewNamespaceAbbreviations
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Mvx", "Cirrious.MvvmCross.Binding.Droid.Views" },
                };
            }
        }

        protected virtual IList<Assembly> AndroidViewAssemblies
        {
            get
            {
                return new List<Assembly>
                {
                    typeof(Android.Views.View).Assembly,
                    typeof(Cirrious.MvvmCross.Binding.Droid.Views.MvxListView).Assembly,
                    ExecutableAssembly,
                };
            }
        }

        protected virtual IEnumerable<Assembly> ValueConverterAssemblies
        {
            get { return GetViewModelAssemblies().Concat(new[] { ExecutableAssembly }).Distinct(); }
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        protected virtual void FillValueConverters()
        {
            foreach (var assembly in ValueConverterAssemblies) MvxValueConverterRegistry.AddFrom(assembly);
            MvxValueConverterRegistry.AddOrOverwrite("Visibility", new MvxVisibilityValueConverter());
            MvxValueConverterRegistry.AddOrOverwrite("InvertedVisibility", new MvxInvertedVisibilityValueConverter());
        }

        protected virtual void InitializeBindingBuilder()
        {
            var registry = new MvxTargetBindingFactoryRegistry { PlatformBindings = MvxAndroidBindings.Create };
            Mvx.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);
            Mvx.RegisterSingleton<IMvxTargetBindingFactory>(registry);
            MvxAndroidBindings.RegisterDefaults();
            MvxValueCoercion.PlatformCoercion = MvxAndroidBindings.Coerce;
            MvxFullBinding.UiThread = action => StandIn.Android.AndroidHost.RunOnUiThread(() => StandIn.Android.AndroidHost.RunGuarded(action));
            FillTargetFactories(registry);
            FillValueConverters();
            var abbreviations = ViewNamespaceAbbreviations;
            var viewAssemblies = AndroidViewAssemblies;
            StandIn.Android.LayoutReader.ExtraTypeResolver = name => ResolveViewName(name, abbreviations, viewAssemblies);
        }

        private static Type ResolveViewName(string name, IDictionary<string, string> abbreviations, IList<Assembly> assemblies)
        {
            int dot = name.IndexOf('.');
            if (dot > 0 && abbreviations.TryGetValue(name.Substring(0, dot), out var ns)) name = ns + name.Substring(dot);
            if (!name.Contains(".")) return null;
            foreach (var assembly in assemblies)
            {
                var type = assembly.GetType(name, false, true);
                if (type != null) return type;
            }
            return null;
        }

        private static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }
    }
}
