// Stand-in for android.content.IntentFilter.
using System.Collections.Generic;

namespace Android.Content
{
    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();
        private readonly List<string> _categories = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            _actions.Add(action);
        }

        public int Priority { get; set; }

        public void AddAction(string action)
        {
            _actions.Add(action);
        }

        public void AddCategory(string category)
        {
            _categories.Add(category);
        }

        public bool HasAction(string action)
        {
            return _actions.Contains(action);
        }

        public bool Matches(Intent intent)
        {
            if (!_actions.Contains(intent.Action)) return false;
            foreach (var category in intent.Categories)
            {
                if (!_categories.Contains(category)) return false;
            }
            return true;
        }
    }
}
