// Stand-in for Cirrious.MvvmCross.Views.MvxViewsContainer (MvvmCross): explicit pairs, then the naming convention
// (XxxView / Xxx shows XxxViewModel) over the view assemblies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cirrious.CrossCore.Exceptions;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Views
{
    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _bindingMap = new Dictionary<Type, Type>();

        public void Add(Type viewModelType, Type viewType)
        {
            _bindingMap[viewModelType] = viewType;
        }

        public void Add<TViewModel, TView>()
        {
            Add(typeof(TViewModel), typeof(TView));
        }

        public void AddAll(IDictionary<Type, Type> viewModelViewLookup)
        {
            foreach (var pair in viewModelViewLookup) Add(pair.Key, pair.Value);
        }

        public Type GetViewType(Type viewModelType)
        {
            if (viewModelType != null && _bindingMap.TryGetValue(viewModelType, out var viewType)) return viewType;
            throw new MvxException("View Type not found for " + viewModelType);
        }

        public Type GetViewModelType(Type viewType)
        {
            foreach (var pair in _bindingMap)
            {
                if (pair.Value == viewType) return pair.Key;
            }
            return null;
        }

        /// <summary>Pairs every view type (an activity or fragment that is a view) with its view model by name.</summary>
        public void AddByConvention(IEnumerable<Assembly> viewAssemblies, IEnumerable<Assembly> viewModelAssemblies, Func<Type, bool> isView)
        {
            var viewModels = new Dictionary<string, Type>(StringComparer.Ordinal);
            foreach (var assembly in viewModelAssemblies)
            {
                foreach (var type in SafeTypes(assembly))
                {
                    if (type.IsAbstract || !typeof(IMvxViewModel).IsAssignableFrom(type)) continue;
                    viewModels[type.Name] = type;
                }
            }
            foreach (var assembly in viewAssemblies)
            {
                foreach (var type in SafeTypes(assembly))
                {
                    if (type.IsAbstract || !isView(type)) continue;
                    var name = type.Name;
                    var baseName = name.EndsWith("View", StringComparison.Ordinal) ? name.Substring(0, name.Length - 4) : name;
                    if (viewModels.TryGetValue(baseName + "ViewModel", out var viewModel) && !_bindingMap.ContainsKey(viewModel))
                    {
                        _bindingMap[viewModel] = type;
                    }
                }
            }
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
