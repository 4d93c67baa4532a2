// Stand-in for Silverlight's System.Windows.Data.Binding (the description a BindingExpression carries out).
using System.Globalization;
using StandIn.Xaml.Core;

namespace System.Windows.Data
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

        public CultureInfo ConverterCulture { get; set; }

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

        internal override IFormatProvider FormatCulture => ConverterCulture ?? CultureInfo.CurrentCulture;

        internal override bool HasConverter => Converter != null;

        internal override object ConvertValue(object value, Type targetType) => Converter.Convert(value, targetType, ConverterParameter, ConverterCulture ?? CultureInfo.CurrentCulture);

        internal override object ConvertValueBack(object value, Type targetType) => Converter.ConvertBack(value, targetType, ConverterParameter, ConverterCulture ?? CultureInfo.CurrentCulture);

        internal override bool CatchesSourceErrors => ValidatesOnExceptions;
    }
}
