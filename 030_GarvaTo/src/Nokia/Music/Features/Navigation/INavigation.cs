/*
 * Declares page navigation by generic page type or by Type with optional parameters, plus going
 * back or home and reading the current context, parameters and page.
 */
using System;

namespace Nokia.Music.Features.Navigation
{
    public interface INavigation : INavigating
    {
        string CurrentNavigationContext { get; }
        void NavigateTo<TPage>();
        void NavigateTo<TPage>(INavigationParameters parameters);
        void NavigateTo(Type type, INavigationParameters parameters);
        void NavigateBack();
        void NavigateHome(string mode);
        INavigationParameters CurrentNavigationParameters();
        bool IsCurrentPage<TPage>();
    }
}
