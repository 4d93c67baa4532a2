// Stand-in for Cirrious.MvvmCross.Binding.BindingContext.MvxFluentBindingDescription (MvvmCross): one fluent binding.
using System;
using System.Linq.Expressions;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Binding.Bindings;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxApplicable where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private readonly MvxBindingDescription _description = new MvxBindingDescription();
        private string _described;

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            _description.TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            _description.TargetName = MvxPropertyPath.Of(targetPropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            _description.SourcePath = sourcePropertyPath;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _description.SourcePath = MvxPropertyPath.Of(sourceProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To<TSourceProperty>(Expression<Func<TSource, TSourceProperty>> sourceProperty)
        {
            _description.SourcePath = MvxPropertyPath.Of(sourceProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            _description.Converter = MvxValueConverterRegistry.Find(converterName) ?? throw new InvalidOperationException("no value converter named " + converterName);
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            _description.Converter = converter;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object converterParameter = null) where TValueConverter : IMvxValueConverter
        {
            _description.Converter = Activator.CreateInstance<TValueConverter>();
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithFallback(object fallback)
        {
            _description.FallbackValue = fallback;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            _description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() { return Mode(MvxBindingMode.OneWay); }

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() { return Mode(MvxBindingMode.TwoWay); }

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() { return Mode(MvxBindingMode.OneTime); }

        public MvxFluentBindingDescription<TTarget, TSource> OneWayToSource() { return Mode(MvxBindingMode.OneWayToSource); }

        public MvxFluentBindingDescription<TTarget, TSource> SourceDescribed(string bindingDescription)
        {
            _described = bindingDescription;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Described(string bindingDescription)
        {
            _described = bindingDescription;
            return this;
        }

        public void Apply()
        {
            var context = _owner.BindingContext;
            if (context == null) throw new InvalidOperationException("the binding context owner " + _owner + " has no BindingContext");
            if (_described != null)
            {
                var descriptions = _description.TargetName == null
                    ? MvxBindingDescriptionParser.Parse(_described)
                    : new[] { MvxBindingDescriptionParser.ParseSource(_description.TargetName, _described) };
                foreach (var parsed in descriptions)
                {
                    context.RegisterBinding(_target, new MvxBinder().Bind(context.DataContext, _target, parsed));
                }
                return;
            }
            if (_description.TargetName == null) _description.TargetName = MvxDefaultBindingNames.For(_target);
            if (_description.SourcePath == null) _description.SourcePath = ".";
            context.RegisterBinding(_target, new MvxBinder().Bind(context.DataContext, _target, _description));
        }
    }
}
