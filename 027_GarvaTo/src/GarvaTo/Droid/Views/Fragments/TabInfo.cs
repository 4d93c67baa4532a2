/*
 * Plain property bag for one tab: its description and title, optional icons for normal and
 * selected states, optional navigation page and sub-page, and the view-model request and view type
 * to show.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.Droid.Views.Fragments
{
    public class TabInfo
    {
        public string Description { get; set; }

        public int? Icon { get; set; }

        public int? SelectIcon { get; set; }

        public NavigationPage? NavigationPage { get; set; }

        public NavigationSubPage? NavigationSubPage { get; set; }

        public string Title { get; set; }

        public MvxViewModelRequest ViewModelRequest { get; set; }

        public Type ViewType { get; set; }
    }
}
