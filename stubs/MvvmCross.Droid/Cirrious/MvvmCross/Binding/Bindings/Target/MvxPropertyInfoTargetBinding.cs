// Stand-in for Cirrious.MvvmCross.Binding.Bindings.Target.MvxPropertyInfoTargetBinding (MvvmCross): sets a property of
// the target by reflection; two-way when the target raises <Property>Changed or INotifyPropertyChanged.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Cirrious.MvvmCross.Binding.Bindings.Target
{
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        private readonly PropertyInfo _property;
        private EventInfo _changedEvent;
        private Delegate _changedHandler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target)
        {
            _property = targetPropertyInfo;
        }

        protected PropertyInfo TargetPropertyInfo
        {
            get { return _property; }
        }

        public override Type TargetType
        {
            get { return _property.PropertyType; }
        }

        public override MvxBindingMode DefaultMode
        {
            get { return _property.CanWrite ? MvxBindingMode.OneWay : MvxBindingMode.OneWayToSource; }
        }

        protected override void SetValueImpl(object target, object value)
        {
            if (!_property.CanWrite) return;
            var current = _property.CanRead ? _property.GetValue(target) : null;
            if (Equals(current, value)) return;
            _property.SetValue(target, value);
        }

        public override void SubscribeToEvents()
        {
            var target = Target;
            if (target == null) return;
            _changedEvent = target.GetType().GetEvent(_property.Name + "Changed");
            if (_changedEvent != null && _changedEvent.EventHandlerType == typeof(EventHandler))
            {
                _changedHandler = new EventHandler((s, e) => FireValueChanged(_property.GetValue(target)));
                _changedEvent.AddEventHandler(target, _changedHandler);
            }
            else if (target is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += OnTargetPropertyChanged;
            }
        }

        private void OnTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == _property.Name) FireValueChanged(_property.GetValue(sender));
        }

        protected override void Dispose(bool isDisposing)
        {
            var target = Target;
            if (target != null && _changedEvent != null && _changedHandler != null) _changedEvent.RemoveEventHandler(target, _changedHandler);
            if (target is INotifyPropertyChanged notifying) notifying.PropertyChanged -= OnTargetPropertyChanged;
            base.Dispose(isDisposing);
        }
    }
}
