// Stand-in for Cirrious.CrossCore.Converters.MvxValueConverter<TFrom, TTo> (MvvmCross): a typed converter; values of
// another type are left unset.
using System;
using System.Globalization;

namespace Cirrious.CrossCore.Converters
{
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TFrom || (value == null && default(TFrom) == null))
            {
                return Convert((TFrom)value, targetType, parameter, culture);
            }

            return MvxBindingConstant.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TTo || (value == null && default(TTo) == null))
            {
                return ConvertBack((TTo)value, targetType, parameter, culture);
            }

            return MvxBindingConstant.UnsetValue;
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(GetType().Name + " does not convert " + typeof(TFrom).Name);
        }

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(GetType().Name + " does not convert back to " + typeof(TFrom).Name);
        }
    }
}
