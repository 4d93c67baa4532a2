// Stand-in for Silverlight's System.Windows.Data.Binding (the description a BindingExpression carries out).
using System.Globalization;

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
    }
}
