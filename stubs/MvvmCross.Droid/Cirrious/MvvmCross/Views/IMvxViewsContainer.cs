// Stand-in for Cirrious.MvvmCross.Views.IMvxViewsContainer (MvvmCross): which view shows which view model.
using System;
using System.Collections.Generic;

namespace Cirrious.MvvmCross.Views
{
    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);

        void Add<TViewModel, TView>();

        void AddAll(IDictionary<Type, Type> viewModelViewLookup);

        Type GetViewType(Type viewModelType);

        Type GetViewModelType(Type viewType);
    }
}
