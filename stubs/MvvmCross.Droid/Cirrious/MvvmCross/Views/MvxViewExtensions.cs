// Stand-in for Cirrious.MvvmCross.Views.MvxViewExtensions (MvvmCross): the view model type a view shows.
using System;
using Cirrious.CrossCore;

namespace Cirrious.MvvmCross.Views
{
    public static class MvxViewExtensions
    {
        public static Type FindAssociatedViewModelTypeOrNull(this object view)
        {
            if (view == null) return null;
            IMvxViewsContainer container;
            if (Mvx.TryResolve(out container) && container != null)
            {
                var type = container.GetViewModelType(view.GetType());
                if (type != null) return type;
            }
            for (var type = view.GetType(); type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericArguments().Length == 1 && typeof(Cirrious.MvvmCross.ViewModels.IMvxViewModel).IsAssignableFrom(type.GetGenericArguments()[0])) return type.GetGenericArguments()[0];
            }
            return null;
        }

        public static bool IsViewOf(this object view, Type viewModelType)
        {
            return view.FindAssociatedViewModelTypeOrNull() == viewModelType;
        }
    }
}
