// Stand-in support: a live binding — source path to target (through the converter), and back for two-way bindings.
// Source changes raised on other threads are applied on the UI thread.
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Bindings.Target;

namespace Cirrious.MvvmCross.Binding.Bindings
{
    public sealed class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _target;
        private readonly MvxSourcePath _source;
        private readonly MvxBindingMode _mode;
        private bool _updatingTarget;
        private object _dataContext;

        /// <summary>Runs an action on the UI thread (the platform sets it; inline when unset).</summary>
        public static Action<Action> UiThread { get; set; }

        public MvxFullBinding(object dataContext, IMvxTargetBinding target, MvxBindingDescription description)
        {
            _description = description;
            _target = target;
            _mode = description.Mode == MvxBindingMode.Default ? target.DefaultMode : description.Mode;
            if (!description.HasLiteral)
            {
                _source = new MvxSourcePath(description.SourcePath);
                _source.Changed += (s, e) => OnSourceChanged();
            }
            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                target.SubscribeToEvents();
                target.ValueChanged += OnTargetChanged;
            }
            DataContext = dataContext;
        }

        public MvxBindingDescription Description
        {
            get { return _description; }
        }

        public object DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                if (_source != null) _source.Root = _mode == MvxBindingMode.OneTime ? null : value;
                UpdateTarget(value);
            }
        }

        private void OnSourceChanged()
        {
            if (_mode == MvxBindingMode.OneWayToSource || _mode == MvxBindingMode.OneTime) return;
            var ui = UiThread;
            if (ui != null) ui(() => UpdateTarget(_dataContext));
            else UpdateTarget(_dataContext);
        }

        private void UpdateTarget(object dataContext)
        {
            if (_mode == MvxBindingMode.OneWayToSource) return;
            object value;
            if (_description.HasLiteral)
            {
                value = _description.Literal;
            }
            else
            {
                if (dataContext == null) return;
                var path = _source ?? new MvxSourcePath(_description.SourcePath);
                if (_mode == MvxBindingMode.OneTime) path.Root = dataContext;
                if (!path.TryGetValue(out value))
                {
                    if (_description.FallbackValue == null) return;
                    value = _description.FallbackValue;
                }
            }
            if (_description.Converter != null)
            {
                value = _description.Converter.Convert(value, _target.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing) return;
                if (value == MvxBindingConstant.UnsetValue) value = _description.FallbackValue;
            }
            _updatingTarget = true;
            try
            {
                _target.SetValue(value);
            }
            finally
            {
                _updatingTarget = false;
            }
        }

        private void OnTargetChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_updatingTarget || _source == null || _dataContext == null) return;
            var value = e.Value;
            if (_description.Converter != null)
            {
                value = _description.Converter.ConvertBack(value, _source.ValueType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing) return;
            }
            _source.TrySetValue(value);
        }

        public void Dispose()
        {
            _source?.Dispose();
            _target.ValueChanged -= OnTargetChanged;
            _target.Dispose();
        }
    }
}
