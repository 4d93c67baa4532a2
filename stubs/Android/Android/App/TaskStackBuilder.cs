// Stand-in for android.app.TaskStackBuilder.
using System.Collections.Generic;
using Android.Content;

namespace Android.App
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

        public TaskStackBuilder AddParentStack(Java.Lang.Class sourceActivityClass)
        {
            return this;
        }

        public TaskStackBuilder AddParentStack(System.Type sourceActivityClass)
        {
            return this;
        }

        /// <summary>The intent after its parent activities (the manifest's ParentActivity chain of its component).</summary>
        public TaskStackBuilder AddNextIntentWithParentStack(Intent nextIntent)
        {
            var parents = new List<Intent>();
            var type = nextIntent.Component != null ? StandIn.Android.Manifest.FindTypeByJavaName(nextIntent.Component.ClassName) : null;
            while (type != null)
            {
                var attribute = (ActivityAttribute)System.Attribute.GetCustomAttribute(type, typeof(ActivityAttribute), false);
                type = attribute != null ? attribute.ParentActivity : null;
                if (type != null) parents.Insert(0, new Intent(_context, type));
            }
            _intents.AddRange(parents);
            _intents.Add(nextIntent);
            return this;
        }

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            _intents.Add(nextIntent);
            return this;
        }

        public PendingIntent GetPendingIntent(int requestCode, PendingIntentFlags flags)
        {
            return _intents.Count == 0 ? null : PendingIntent.GetActivity(_context, requestCode, _intents[_intents.Count - 1], flags);
        }

        public void StartActivities()
        {
            foreach (var intent in _intents) _context.StartActivity(intent);
        }
    }
}
