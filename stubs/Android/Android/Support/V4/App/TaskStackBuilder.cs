// Stand-in for the support library's TaskStackBuilder: starts a new task made of an activity's parents and itself.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
    public sealed class TaskStackBuilder : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly List<Intent> _intents = new List<Intent>();

        private TaskStackBuilder(Context context)
        {
            _context = context;
        }

        public static TaskStackBuilder Create(Context context)
        {
            return new TaskStackBuilder(context);
        }

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            _intents.Add(nextIntent);
            return this;
        }

        public TaskStackBuilder AddNextIntentWithParentStack(Intent nextIntent)
        {
            var parents = new List<Intent>();
            var type = nextIntent.Component != null ? StandIn.Android.Manifest.FindTypeByJavaName(nextIntent.Component.ClassName) : null;
            while (type != null)
            {
                var attribute = (ActivityAttribute)System.Attribute.GetCustomAttribute(type, typeof(ActivityAttribute));
                type = attribute?.ParentActivity;
                if (type != null) parents.Insert(0, new Intent(_context, type));
            }
            _intents.AddRange(parents);
            _intents.Add(nextIntent);
            return this;
        }

        public TaskStackBuilder AddParentStack(Activity sourceActivity)
        {
            var type = sourceActivity.GetType();
            var parents = new List<Intent>();
            while (true)
            {
                var attribute = (ActivityAttribute)System.Attribute.GetCustomAttribute(type, typeof(ActivityAttribute));
                type = attribute?.ParentActivity;
                if (type == null) break;
                parents.Insert(0, new Intent(_context, type));
            }
            _intents.AddRange(parents);
            return this;
        }

        public void StartActivities()
        {
            if (_intents.Count == 0) return;
            _intents[0].AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            foreach (var intent in _intents) _context.StartActivity(intent);
        }
    }
}
