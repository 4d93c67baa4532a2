// Stand-in for Xamarin.Auth's Authenticator: completion/error events and the activity that shows its UI (the
// authenticator travels to that activity through a key in the intent).
using System;
using System.Collections.Generic;
using Android.Content;

namespace Xamarin.Auth
{
    public abstract class Authenticator
    {
        internal const string StateKey = "StateKey";
        private static readonly Dictionary<string, Authenticator> Pending = new Dictionary<string, Authenticator>();

        public string Title { get; set; }

        public bool AllowCancel { get; set; } = true;

        public bool ShowUIErrors { get; set; } = true;

        public bool HasCompleted { get; private set; }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        public Intent GetUI(Context context)
        {
            return GetUI(context, typeof(WebAuthenticatorActivity));
        }

        public Intent GetUI(Context context, Type activityType)
        {
            var key = Guid.NewGuid().ToString("N");
            lock (Pending)
            {
                Pending[key] = this;
            }
            var intent = new Intent(context, activityType);
            intent.PutExtra(StateKey, key);
            return intent;
        }

        internal static Authenticator Take(string key)
        {
            lock (Pending)
            {
                if (key == null || !Pending.TryGetValue(key, out var authenticator)) return null;
                return authenticator;
            }
        }

        public void OnSucceeded(Account account)
        {
            if (HasCompleted) return;
            HasCompleted = true;
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
        }

        public void OnSucceeded(string username, IDictionary<string, string> accountProperties)
        {
            OnSucceeded(new Account(username, accountProperties));
        }

        public void OnCancelled()
        {
            if (HasCompleted) return;
            HasCompleted = true;
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(null));
        }

        public void OnError(string message)
        {
            Error?.Invoke(this, new AuthenticatorErrorEventArgs(message));
        }

        public void OnError(Exception ex)
        {
            Error?.Invoke(this, new AuthenticatorErrorEventArgs(ex));
        }
    }
}
