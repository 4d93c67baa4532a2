// Stand-in for MvvmCross's multiple view model cache (view models kept while their fragments are recreated).
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    public class MvxMultipleViewModelCache : IMvxMultipleViewModelCache
    {
        private readonly Dictionary<Type, IMvxViewModel> _cache = new Dictionary<Type, IMvxViewModel>();

        public void Cache(IMvxViewModel toCache)
        {
            if (toCache == null) return;
            _cache[toCache.GetType()] = toCache;
        }

        public IMvxViewModel GetAndClear(Type viewModelType)
        {
            if (viewModelType == null || !_cache.TryGetValue(viewModelType, out var cached)) return null;
            _cache.Remove(viewModelType);
            return cached;
        }
    }
}
