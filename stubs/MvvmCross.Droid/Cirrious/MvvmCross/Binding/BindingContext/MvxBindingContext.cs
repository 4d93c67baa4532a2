// Stand-in for Cirrious.MvvmCross.Binding.BindingContext.MvxBindingContext (MvvmCross): holds the bindings made for a
// view and re-points them when its DataContext changes; delayed bindings run once a DataContext is set.
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.Binding.Bindings;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
        private readonly List<Action> _delayed = new List<Action>();
        private readonly Dictionary<object, List<KeyValuePair<object, IMvxUpdateableBinding>>> _byClearKey = new Dictionary<object, List<KeyValuePair<object, IMvxUpdateableBinding>>>();
        private object _dataContext;

        public MvxBindingContext()
        {
        }

        public MvxBindingContext(object dataContext)
        {
            _dataContext = dataContext;
        }

        public object DataContext
        {
            get { return _dataContext; }
            set
            {
                if (ReferenceEquals(_dataContext, value)) return;
                _dataContext = value;
                foreach (var binding in _bindings.ToList()) binding.Value.DataContext = value;
                if (value != null && _delayed.Count > 0)
                {
                    var delayed = _delayed.ToList();
                    _delayed.Clear();
                    foreach (var action in delayed) action();
                }
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler DataContextChanged;

        public IReadOnlyList<KeyValuePair<object, IMvxUpdateableBinding>> Bindings
        {
            get { return _bindings.ToList(); }
        }

        public void DelayBind(Action action)
        {
            if (_dataContext != null) action();
            else _delayed.Add(action);
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
        }

        public void RegisterBindingsWithClearKey(object clearKey, IEnumerable<KeyValuePair<object, IMvxUpdateableBinding>> bindings)
        {
            var list = bindings.ToList();
            _bindings.AddRange(list);
            if (!_byClearKey.TryGetValue(clearKey, out var existing)) _byClearKey[clearKey] = existing = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
            existing.AddRange(list);
        }

        public void ClearBindings(object clearKey)
        {
            if (!_byClearKey.TryGetValue(clearKey, out var list)) return;
            _byClearKey.Remove(clearKey);
            foreach (var binding in list)
            {
                _bindings.Remove(binding);
                binding.Value.Dispose();
            }
        }

        public void ClearAllBindings()
        {
            foreach (var binding in _bindings) binding.Value.Dispose();
            _bindings.Clear();
            _byClearKey.Clear();
            _delayed.Clear();
        }

        public IMvxBindingContext Init(object dataContext, object firstBindingKey, IEnumerable<MvxBindingDescription> firstBindingValue)
        {
            var binder = new MvxBinder();
            foreach (var description in firstBindingValue)
            {
                RegisterBinding(firstBindingKey, binder.Bind(dataContext, firstBindingKey, description));
            }
            DataContext = dataContext;
            return this;
        }
    }
}
