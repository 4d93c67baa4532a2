// Stand-in for Windows.UI.Xaml.Controls.SearchBox (Windows Runtime). The launcher's `type NAME TEXT`
// sets the query (asking the app for suggestions, which `show` lists as the box's items), `tap NAME`
// submits it, and `pick NAME INDEX` chooses a suggestion (a query suggestion is submitted; a result
// suggestion raises ResultSuggestionChosen with its tag).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel.Search;
using Windows.ApplicationModel.Search.Core;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
    public class SearchBox : Control, StandIn.WinRT.IListLike
    {
        public static readonly DependencyProperty QueryTextProperty =
            DependencyProperty.Register("QueryText", typeof(string), typeof(SearchBox), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty PlaceholderTextProperty =
            DependencyProperty.Register("PlaceholderText", typeof(string), typeof(SearchBox), null);

        public static readonly DependencyProperty FocusOnKeyboardInputProperty =
            DependencyProperty.Register("FocusOnKeyboardInput", typeof(bool), typeof(SearchBox), null);

        public static readonly DependencyProperty SearchHistoryEnabledProperty =
            DependencyProperty.Register("SearchHistoryEnabled", typeof(bool), typeof(SearchBox), new PropertyMetadata(true));

        private readonly List<string> _suggestions = new List<string>();
        private readonly List<string> _resultTags = new List<string>();

        public event TypedEventHandler<SearchBox, SearchBoxQuerySubmittedEventArgs> QuerySubmitted;

        public event TypedEventHandler<SearchBox, SearchBoxSuggestionsRequestedEventArgs> SuggestionsRequested;

        public event TypedEventHandler<SearchBox, SearchBoxResultSuggestionChosenEventArgs> ResultSuggestionChosen;

        public string QueryText
        {
            get => (string)GetValue(QueryTextProperty);
            set
            {
                SetValue(QueryTextProperty, value ?? string.Empty);
                RequestSuggestions();
            }
        }

        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        public bool FocusOnKeyboardInput
        {
            get => (bool)GetValue(FocusOnKeyboardInputProperty);
            set => SetValue(FocusOnKeyboardInputProperty, value);
        }

        public bool SearchHistoryEnabled
        {
            get => (bool)GetValue(SearchHistoryEnabledProperty);
            set => SetValue(SearchHistoryEnabledProperty, value);
        }

        IList StandIn.WinRT.IListLike.ItemsForHost => _suggestions;

        IReadOnlyList<UIElement> StandIn.WinRT.IListLike.ContainersForHost => Array.Empty<UIElement>();

        int StandIn.WinRT.IListLike.SelectedIndexForHost => -1;

        void StandIn.WinRT.IListLike.PickForHost(int index)
        {
            string suggestion = _suggestions[index];
            string tag = _resultTags[index];
            if (tag != null)
            {
                ResultSuggestionChosen?.Invoke(this, new SearchBoxResultSuggestionChosenEventArgs(tag));
                return;
            }

            SetValue(QueryTextProperty, suggestion);
            Submit();
        }

        internal override void OnTapInternal(Windows.UI.Xaml.Input.TappedRoutedEventArgs args)
        {
            base.OnTapInternal(args);
            Submit();
        }

        private void Submit()
        {
            if (SearchHistoryEnabled && !string.IsNullOrEmpty(QueryText)) SearchSuggestionManager.AddToHistory(QueryText);
            _suggestions.Clear();
            _resultTags.Clear();
            QuerySubmitted?.Invoke(this, new SearchBoxQuerySubmittedEventArgs(QueryText));
        }

        /// <summary>Asks the app for suggestions; they are shown once it has answered (after the host lets the app run).</summary>
        private void RequestSuggestions()
        {
            _suggestions.Clear();
            _resultTags.Clear();
            var handler = SuggestionsRequested;
            if (handler == null) return;
            var request = new SearchSuggestionsRequest();
            try
            {
                handler(this, new SearchBoxSuggestionsRequestedEventArgs(QueryText, request));
            }
            finally
            {
                request.Release();
            }

            request.Answered.ContinueWith(t => Dispatcher.BeginInvoke(() =>
            {
                _suggestions.Clear();
                _resultTags.Clear();
                foreach (var item in request.SearchSuggestionCollection.Items.Where(i => !i.StartsWith("--- ", StringComparison.Ordinal)))
                {
                    bool result = item.StartsWith("result: ", StringComparison.Ordinal);
                    _suggestions.Add(item);
                    _resultTags.Add(result ? request.SearchSuggestionCollection.TagOf(item) : null);
                }
            }));
        }
    }
}
