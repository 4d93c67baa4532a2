// Stand-in for Windows.UI.Xaml.Data.Binding (Windows Runtime) (the description a BindingExpression carries out).
using System;
using System.Globalization;
using StandIn.Xaml.Core;

namespace Windows.UI.Xaml.Data
{
    public class Binding : BindingBase
    {
        public Binding()
        {
            Path = new PropertyPath("");
        }

        public Binding(string path)
        {
            Path = new PropertyPath(path ?? "");
        }

        public PropertyPath Path { get; set; }

        public BindingMode Mode { get; set; } = BindingMode.OneWay;

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public string ConverterLanguage { get; set; }

        public string ElementName { get; set; }

        public RelativeSource RelativeSource { get; set; }

        public object Source { get; set; }

        public UpdateSourceTrigger UpdateSourceTrigger { get; set; }

        public bool ValidatesOnExceptions { get; set; }

        public bool ValidatesOnDataErrors { get; set; }

        public bool ValidatesOnNotifyDataErrors { get; set; }

        public bool NotifyOnValidationError { get; set; }

        public bool BindsDirectlyToSource { get; set; }

        internal override string PathText => Path?.Path;

        internal override BindingFlow Flow => Mode == BindingMode.TwoWay ? BindingFlow.TwoWay : Mode == BindingMode.OneTime ? BindingFlow.OneTime : BindingFlow.OneWay;

        internal override bool UpdatesExplicitly => UpdateSourceTrigger == UpdateSourceTrigger.Explicit;

        internal override object SourceObject => Source;

        internal override string SourceElementName => ElementName;

        internal override BindingRelativeSource RelativeSourceKind =>
            RelativeSource == null ? BindingRelativeSource.None : RelativeSource.Mode == RelativeSourceMode.Self ? BindingRelativeSource.Self : BindingRelativeSource.TemplatedParent;

        /// <summary>StringFormat formats in ConverterLanguage when it names a culture.</summary>
        internal override IFormatProvider FormatCulture
        {
            get
            {
                try
                {
                    return ConverterLanguage != null ? CultureInfo.GetCultureInfo(ConverterLanguage) : CultureInfo.CurrentCulture;
                }
                catch (CultureNotFoundException)
                {
                    return CultureInfo.CurrentCulture;
                }
            }
        }

        internal override bool HasConverter => Converter != null;

        internal override object ConvertValue(object value, Type targetType) => Converter.Convert(value, targetType, ConverterParameter, ConverterLanguage ?? CultureInfo.CurrentCulture.Name);

        internal override object ConvertValueBack(object value, Type targetType) => Converter.ConvertBack(value, targetType, ConverterParameter, ConverterLanguage ?? CultureInfo.CurrentCulture.Name);

        internal override bool CatchesSourceErrors => ValidatesOnExceptions;
    }
}
