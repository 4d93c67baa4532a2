// Stand-in for the support library's SearchView: `type NAME TEXT` changes the query, `enter NAME` submits it.
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class SearchView : LinearLayoutCompat, StandIn.Android.ITypeable
    {
        private string _query = string.Empty;
        private IOnQueryTextListener _queryListener;
        private IOnSuggestionListener _suggestionListener;
        private IOnCloseListener _closeListener;

        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SearchView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Query
        {
            get { return _query; }
        }

        public string QueryHint { get; set; }

        public Java.Lang.ICharSequence QueryHintFormatted
        {
            get { return QueryHint == null ? null : new Java.Lang.String(QueryHint); }
            set { QueryHint = value?.ToString(); }
        }

        public bool Iconified { get; set; } = true;

        public bool SubmitButtonEnabled { get; set; }

        public int MaxWidth { get; set; }

        public Android.Support.V4.Widget.CursorAdapter SuggestionsAdapter { get; set; }

        public SearchableInfo SearchableInfo { get; private set; }

        public void SetSearchableInfo(SearchableInfo searchable)
        {
            SearchableInfo = searchable;
        }

        public void SetIconifiedByDefault(bool iconified)
        {
            Iconified = iconified;
        }

        public void SetSubmitButtonEnabled(bool enabled)
        {
            SubmitButtonEnabled = enabled;
        }

        public void SetOnQueryTextListener(IOnQueryTextListener listener)
        {
            _queryListener = listener;
        }

        public void SetOnSuggestionListener(IOnSuggestionListener listener)
        {
            _suggestionListener = listener;
        }

        public void SetOnCloseListener(IOnCloseListener listener)
        {
            _closeListener = listener;
        }

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;

        public event EventHandler<SuggestionClickEventArgs> SuggestionClick;

        public void SetQuery(string query, bool submit)
        {
            _query = query ?? string.Empty;
            var changeArgs = new QueryTextChangeEventArgs(false, _query);
            QueryTextChange?.Invoke(this, changeArgs);
            _queryListener?.OnQueryTextChange(_query);
            if (submit) Submit();
        }

        public void SetQuery(Java.Lang.ICharSequence query, bool submit)
        {
            SetQuery(query?.ToString(), submit);
        }

        /// <summary>The keyboard's search key.</summary>
        public void Submit()
        {
            var args = new QueryTextSubmitEventArgs(false, _query);
            QueryTextSubmit?.Invoke(this, args);
            bool handled = args.Handled;
            if (_queryListener != null) handled |= _queryListener.OnQueryTextSubmit(_query);
            if (!handled && SearchableInfo != null)
            {
                var activity = StandIn.Android.ContextUtil.ActivityOf(Context);
                var intent = new Intent(Intent.ActionSearch);
                intent.PutExtra(SearchManager.Query, _query);
                if (activity != null) intent.SetComponent(activity.ComponentName);
                activity?.StartActivity(intent);
            }
        }

        /// <summary>The user taps suggestion <paramref name="position"/>.</summary>
        public void ChooseSuggestion(int position)
        {
            var args = new SuggestionClickEventArgs(false, position);
            SuggestionClick?.Invoke(this, args);
            if (args.Handled) return;
            _suggestionListener?.OnSuggestionClick(position);
        }

        void StandIn.Android.ITypeable.Type(string text)
        {
            Iconified = false;
            SetQuery(text, false);
        }

        void StandIn.Android.ITypeable.Enter()
        {
            Submit();
        }

        public interface IOnQueryTextListener : IJavaObject
        {
            bool OnQueryTextChange(string newText);

            bool OnQueryTextSubmit(string query);
        }

        public interface IOnSuggestionListener : IJavaObject
        {
            bool OnSuggestionClick(int position);

            bool OnSuggestionSelect(int position);
        }

        public interface IOnCloseListener : IJavaObject
        {
            bool OnClose();
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText)
            {
                Handled = handled;
                NewText = newText;
            }

            public bool Handled { get; set; }

            public string NewText { get; private set; }
        }

        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query)
            {
                Handled = handled;
                Query = query;
            }

            public bool Handled { get; set; }

            public string Query { get; private set; }
        }

        public class SuggestionClickEventArgs : EventArgs
        {
            public SuggestionClickEventArgs(bool handled, int position)
            {
                Handled = handled;
                Position = position;
            }

            public bool Handled { get; set; }

            public int Position { get; private set; }
        }
    }
}
