// Stand-in for Windows.UI.Xaml.Data.Binding (Windows Runtime) (the description a BindingExpression carries out).
using System;
using System.Globalization;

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
    }
}
