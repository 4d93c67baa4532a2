/*
 * Plain property bag describing one tab: its texts, optional normal and selected icons, its
 * navigation page and the view model request and view type behind it.
 */
namespace Nokia.Music.Client.Droid.Views.Fragments
{
    using System;
    using Nokia.Music.Features.UserHistory.Schema;
    using Cirrious.MvvmCross.ViewModels;


    public class TabInfo
    {
        public string Description { get; set; }

        public int? Icon { get; set; }

        public int? SelectIcon { get; set; }

        public NavigationPage NavigationPage { get; set; }

        public string Title { get; set; }

        public MvxViewModelRequest ViewModelRequest { get; set; }

        public Type ViewType { get; set; }
    }
}
