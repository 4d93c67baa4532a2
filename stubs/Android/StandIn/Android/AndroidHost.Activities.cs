// Stand-in support: the activity stack (start, results, flags, launch modes, back, finish) with Android's life-cycle order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace StandIn.Android
{
    public sealed partial class AndroidHost
    {
        public IReadOnlyList<Activity> Activities
        {
            get { return _activities.ToList(); }
        }

        public Activity TopActivity
        {
            get { return _activities.LastOrDefault(); }
        }

        public event Action<Activity> ActivityResumed;

        public void StartActivity(Context from, Intent intent, Bundle options, int requestCode)
        {
            var type = Manifest.Resolve<ActivityAttribute>(intent);
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                RecordLaunch(Describe(intent));
                return;
            }
            var caller = from as Activity;
            var copy = new Intent(intent);
            UiQueue.Post(() => LaunchActivity(type, copy, caller, requestCode), TimeSpan.Zero);
        }

        private static string Describe(Intent intent)
        {
            if (intent.Action == "android.intent.action.CHOOSER")
            {
                var target = intent.GetParcelableExtra("android.intent.extra.INTENT") as Intent;
                return "chooser " + (intent.GetStringExtra(Intent.ExtraTitle) ?? "") + ": " + (target != null ? Describe(target) : "");
            }
            if (intent.Action == Intent.ActionView && intent.Data != null) return "view " + intent.Data;
            if (intent.Action == Intent.ActionSend) return "send " + intent.Type + " subject=\"" + intent.GetStringExtra(Intent.ExtraSubject) + "\" text=\"" + intent.GetStringExtra(Intent.ExtraText) + "\"";
            return intent.ToString();
        }

        private void LaunchActivity(Type type, Intent intent, Activity caller, int requestCode)
        {
            var attribute = type.GetCustomAttribute<ActivityAttribute>(false);
            var launchMode = attribute?.LaunchMode ?? LaunchMode.Multiple;
            var flags = intent.Flags;
            var top = TopActivity;

            // Single top / clear top / single task: an existing instance gets the intent.
            Activity existing = _activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            bool reuse = false;
            if (existing != null)
            {
                if (existing == top && ((flags & ActivityFlags.SingleTop) != 0 || launchMode == LaunchMode.SingleTop)) reuse = true;
                else if (launchMode == LaunchMode.SingleTask || launchMode == LaunchMode.SingleInstance) reuse = true;
                else if ((flags & ActivityFlags.ClearTop) != 0 && (flags & ActivityFlags.SingleTop) != 0) reuse = true;
                else if ((flags & ActivityFlags.ReorderToFront) != 0) reuse = true;
            }
            if ((flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0) reuse = false;

            if (reuse)
            {
                int index = _activities.IndexOf(existing);
                var above = _activities.Skip(index + 1).ToList();
                if (top != null && top != existing && top.State == ActivityState.Resumed) top.PerformPause();
                if ((flags & ActivityFlags.ReorderToFront) != 0)
                {
                    _activities.Remove(existing);
                    _activities.Add(existing);
                }
                else
                {
                    foreach (var activity in above) RemoveAndDestroy(activity);
                }
                if (existing.State == ActivityState.Resumed) existing.PerformPause();
                existing.PerformNewIntent(intent);
                ResumeActivity(existing);
                return;
            }

            if ((flags & ActivityFlags.ClearTop) != 0 && existing != null)
            {
                int index = _activities.IndexOf(existing);
                foreach (var activity in _activities.Skip(index).ToList())
                {
                    if (activity != top) RemoveAndDestroy(activity);
                }
            }

            if (top != null && top.State == ActivityState.Resumed) top.PerformPause();

            Activity created;
            try
            {
                created = (Activity)Activator.CreateInstance(MapToProcess(type), true);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException ?? ex;
            }
            created.Attach(Application, intent, caller, requestCode, attribute);
            _activities.Add(created);
            try
            {
                created.PerformCreate(null);
                if (!created.IsFinishing)
                {
                    created.PerformStart();
                    created.PerformPostCreate(null);
                }
            }
            finally
            {
                if (created.IsFinishing)
                {
                    RemoveAndDestroy(created);
                    if (TopActivity != null && TopActivity.State != ActivityState.Resumed) ResumeActivity(TopActivity);
                }
            }
            if (!created.IsFinishing && _activities.Contains(created)) ResumeActivity(created);

            if ((flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0)
            {
                foreach (var activity in _activities.Where(a => a != created).ToList()) RemoveAndDestroy(activity);
            }
            else if (top != null && _activities.Contains(top) && top != created)
            {
                if (top.NoHistory || (flags & ActivityFlags.ClearTop) != 0 && top.GetType() == type) RemoveAndDestroy(top);
                else if (top.State != ActivityState.Stopped && top.State != ActivityState.Destroyed) top.PerformStop();
            }
        }

        private void ResumeActivity(Activity activity)
        {
            if (activity.State == ActivityState.Stopped)
            {
                activity.PerformRestart();
                activity.PerformStart();
            }
            if (activity.State != ActivityState.Resumed)
            {
                activity.PerformResume();
                ActivityResumed?.Invoke(activity);
            }
        }

        /// <summary>Activity.Finish: leaves the stack; the one below comes back (with its result, if it asked for one).</summary>
        internal void FinishActivity(Activity activity)
        {
            UiQueue.Post(() =>
            {
                if (!_activities.Contains(activity)) return;
                bool wasTop = activity == TopActivity;
                if (activity.State == ActivityState.Resumed) activity.PerformPause();
                _activities.Remove(activity);
                if (wasTop)
                {
                    var below = TopActivity;
                    if (below != null)
                    {
                        if (activity.ResultTo == below && activity.RequestCode >= 0) below.PerformActivityResult(activity.RequestCode, activity.ResultCodeValue, activity.ResultData);
                        ResumeActivity(below);
                    }
                }
                DestroyActivity(activity);
                DropDialogsOf(activity);
                if (_activities.Count == 0) Write("[app] no activity left");
            }, TimeSpan.Zero);
        }

        private void RemoveAndDestroy(Activity activity)
        {
            _activities.Remove(activity);
            DestroyActivity(activity);
            DropDialogsOf(activity);
        }

        private static void DestroyActivity(Activity activity)
        {
            if (activity.State == ActivityState.Destroyed) return;
            if (activity.State == ActivityState.Resumed) activity.PerformPause();
            if (activity.State != ActivityState.Stopped) activity.PerformStop();
            activity.PerformDestroy();
        }

        /// <summary>The back key: an open dialog is cancelled, else the top activity handles it.</summary>
        /// <summary>The action bar's home/up button (android.R.id.home) of the top activity: up, or the navigation drawer.</summary>
        public void Up()
        {
            var top = TopActivity;
            if (top == null) return;
            // A toolbar whose navigation button has a handler (e.g. a drawer toggle) takes the press itself.
            var toolbar = FindToolbar(top.Window?.DecorView);
            if (toolbar != null && toolbar.HasNavigationClick)
            {
                toolbar.PerformNavigationClick();
                return;
            }

            top.OnMenuItemSelected(0, new MenuItem(new Menu(top), 0, global::Android.Resource.Id.Home, 0, "home"));
        }

        private static global::Android.Support.V7.Widget.Toolbar FindToolbar(global::Android.Views.View view)
        {
            if (view is global::Android.Support.V7.Widget.Toolbar toolbar) return toolbar;
            if (view is global::Android.Views.ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    var found = FindToolbar(group.GetChildAt(i));
                    if (found != null) return found;
                }
            }

            return null;
        }

        public void Back()
        {
            var dialog = OpenDialogs.LastOrDefault();
            if (dialog != null)
            {
                dialog.OnBackPressed();
                return;
            }
            var top = TopActivity;
            if (top == null) return;
            top.OnBackPressed();
        }

        /// <summary>The user switches away from the app and back (the activity is paused and stopped, then restarted).</summary>
        public void Background()
        {
            var top = TopActivity;
            if (top == null) return;
            if (top.State == ActivityState.Resumed) top.PerformPause();
            var state = new Bundle();
            top.PerformSaveInstanceState(state);
            top.PerformStop();
        }

        public void Foreground()
        {
            var top = TopActivity;
            if (top != null) ResumeActivity(top);
        }
    }
}
