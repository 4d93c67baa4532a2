/*
 * Holds the data for one navigation drawer entry: the icon, the label, the view title, the target
 * view model type, the command, and the analytics sub-page and control. Every property has a
 * public setter, so callers can change an entry after it is created.
 */
using GarvaTo.Commands;
using GarvaTo.Features.UserHistory.Schema;
using System;

namespace GarvaTo
{
    public class NavigationDrawerItem
    {
        public NavigationDrawerIcon Icon
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }

        public string ViewTitle
        {
            get;
            set;
        }

        public Type ViewModelType
        {
            get;
            set;
        }

        public IMusicCommand Command
        {
            get;
            set;
        }

        /// <summary>
        /// This property is nullable, so an entry can have no analytics sub-page.
        /// </summary>
        public NavigationSubPage? AnalyticsSubPage
        {
            get;
            set;
        }

        public NavigationControl AnalyticsControl
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor does not set this property. It stays false until a caller marks the
        /// entry as selected.
        /// </summary>
        public bool IsSelected
        {
            get;
            set;
        }

        public NavigationDrawerItem(NavigationDrawerIcon icon, string text, string viewTitle, Type viewModelType, IMusicCommand command, NavigationSubPage? subPage, NavigationControl control)
        {
            Icon = icon;
            Text = text;
            ViewTitle = viewTitle;
            ViewModelType = viewModelType;
            Command = command;

            AnalyticsSubPage = subPage;
            AnalyticsControl = control;
        }
    }
}
