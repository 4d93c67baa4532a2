// Stand-in support: observes a property path of a data context ("Track.Title", "Items[0]", "." for the context itself),
// following INotifyPropertyChanged on every step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Cirrious.MvvmCross.Binding.Bindings
{
    public sealed class MvxSourcePath : IDisposable
    {
        private readonly string[] _steps;
        private readonly List<INotifyPropertyChanged> _subscribed = new List<INotifyPropertyChanged>();
        private object _root;

        public MvxSourcePath(string path)
        {
            path = (path ?? string.Empty).Trim();
            _steps = path.Length == 0 || path == "." ? new string[0] : Split(path);
        }

        private static string[] Split(string path)
        {
            var steps = new List<string>();
            foreach (var part in path.Split('.'))
            {
                var rest = part;
                int bracket = rest.IndexOf('[');
                if (bracket > 0)
                {
                    steps.Add(rest.Substring(0, bracket));
                    rest = rest.Substring(bracket);
                }
                while (rest.StartsWith("[", StringComparison.Ordinal))
                {
                    int close = rest.IndexOf(']');
                    steps.Add(rest.Substring(0, close + 1));
                    rest = rest.Substring(close + 1);
                }
                if (rest.Length > 0) steps.Add(rest);
            }
            return steps.ToArray();
        }

        public event EventHandler Changed;

        public object Root
        {
            get { return _root; }
            set
            {
                _root = value;
                Resubscribe();
            }
        }

        public bool TryGetValue(out object value)
        {
            value = _root;
            foreach (var step in _steps)
            {
                if (value == null) return false;
                if (!TryStep(value, step, out value)) return false;
            }
            return true;
        }

        public bool TrySetValue(object newValue)
        {
            if (_steps.Length == 0) return false;
            object owner = _root;
            for (int i = 0; i < _steps.Length - 1; i++)
            {
                if (owner == null || !TryStep(owner, _steps[i], out owner)) return false;
            }
            if (owner == null) return false;
            var last = _steps[_steps.Length - 1];
            var property = owner.GetType().GetProperty(last, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite) return false;
            property.SetValue(owner, Target.MvxValueCoercion.Coerce(newValue, property.PropertyType));
            return true;
        }

        public Type ValueType
        {
            get
            {
                object owner = _root;
                for (int i = 0; i < _steps.Length - 1; i++)
                {
                    if (owner == null || !TryStep(owner, _steps[i], out owner)) return typeof(object);
                }
                if (owner == null || _steps.Length == 0) return _root?.GetType() ?? typeof(object);
                return owner.GetType().GetProperty(_steps[_steps.Length - 1], BindingFlags.Public | BindingFlags.Instance)?.PropertyType ?? typeof(object);
            }
        }

        private static bool TryStep(object value, string step, out object result)
        {
            result = null;
            if (step.StartsWith("[", StringComparison.Ordinal))
            {
                var key = step.Substring(1, step.Length - 2).Trim('\'', '"');
                if (value is IList list && int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index))
                {
                    if (index < 0 || index >= list.Count) return false;
                    result = list[index];
                    return true;
                }
                if (value is IDictionary dictionary)
                {
                    if (!dictionary.Contains(key)) return false;
                    result = dictionary[key];
                    return true;
                }
                var indexer = value.GetType().GetProperty("Item");
                if (indexer == null) return false;
                var parameterType = indexer.GetIndexParameters()[0].ParameterType;
                result = indexer.GetValue(value, new[] { Convert.ChangeType(key, parameterType, CultureInfo.InvariantCulture) });
                return true;
            }
            var property = value.GetType().GetProperty(step, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || property.GetIndexParameters().Length > 0)
            {
                var field = value.GetType().GetField(step, BindingFlags.Public | BindingFlags.Instance);
                if (field == null) return false;
                result = field.GetValue(value);
                return true;
            }
            try
            {
                result = property.GetValue(value);
            }
            catch (TargetInvocationException)
            {
                return false;
            }
            return true;
        }

        // Sources may raise their changes from several threads at once (downloads' progress): the subscriptions are
        // changed under a lock.
        private void Resubscribe()
        {
            lock (_subscribed)
            {
                Unsubscribe();
                object value = _root;
                for (int i = 0; i < _steps.Length && value != null; i++)
                {
                    if (value is INotifyPropertyChanged notifying)
                    {
                        notifying.PropertyChanged += OnPropertyChanged;
                        _subscribed.Add(notifying);
                    }
                    if (!TryStep(value, _steps[i], out value)) break;
                }
            }
        }

        private void Unsubscribe()
        {
            lock (_subscribed)
            {
                foreach (var notifying in _subscribed) notifying.PropertyChanged -= OnPropertyChanged;
                _subscribed.Clear();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            int index;
            lock (_subscribed) index = _subscribed.IndexOf(sender as INotifyPropertyChanged);
            if (index < 0) return;
            if (!string.IsNullOrEmpty(e.PropertyName))
            {
                var step = _steps[index];
                var stepName = step.StartsWith("[", StringComparison.Ordinal) ? "Item[]" : step;
                if (e.PropertyName != stepName && e.PropertyName != "Item[]") return;
            }
            Resubscribe();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Unsubscribe();
            _root = null;
        }
    }
}
