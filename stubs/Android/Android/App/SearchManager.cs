// Stand-in for android.app.SearchManager (the searchable configuration of the app's search activity).
using Android.Content;

namespace Android.App
{
    [StandIn.Android.SystemService(Context.SearchService)]
    public class SearchManager : Java.Lang.Object
    {
        public const string Query = "query";
        public const string UserQuery = "user_query";
        public const string SuggestMimeType = "vnd.android.cursor.dir/vnd.android.search.suggest";
        public const string ShortcutMimeType = "vnd.android.cursor.item/vnd.android.search.suggest";
        public const string SuggestColumnText1 = "suggest_text_1";
        public const string SuggestColumnText2 = "suggest_text_2";
        public const string SuggestColumnIcon1 = "suggest_icon_1";
        public const string SuggestColumnIntentData = "suggest_intent_data";
        public const string SuggestColumnIntentDataId = "suggest_intent_data_id";
        public const string SuggestColumnIntentExtraData = "suggest_intent_extra_data";
        public const string SuggestColumnQuery = "suggest_intent_query";
        public const string SuggestUriPathQuery = "search_suggest_query";
        public const string ActionMsg = "action_msg";
        public const string ExtraDataKey = "intent_extra_data_key";

        public SearchableInfo GetSearchableInfo(ComponentName componentName)
        {
            return new SearchableInfo { SearchActivity = componentName };
        }
    }
}
