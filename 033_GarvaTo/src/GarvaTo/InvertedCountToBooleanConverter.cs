/*
 * Turns a count into true when it differs from the Int32 given as binding parameter, false when
 * equal.
 */
using System;
using System.Globalization;
using Cirrious.MvvmCross.Plugins.Visibility;
using Cirrious.CrossCore.Converters;

namespace GarvaTo
{
	public sealed class InvertedCountToBooleanConverter : MvxValueConverter<Int32, Boolean>
	{
		protected override Boolean Convert(Int32 value, Type targetType, Object parameter, CultureInfo culture)
		{
			return value != ((Int32) parameter);
		}
	}
}
