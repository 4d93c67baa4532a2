// Stand-in support: what both hosts' Binding (through BindingBase) tell the shared binding engine: path, mode, source, converter,
// fallback and formatting; the members whose types are the same on both hosts are kept here.
using System;

namespace StandIn.Xaml.Core
{
    public abstract class BindingSpec
    {
        public object FallbackValue { get; set; }

        public string StringFormat { get; set; }

        public object TargetNullValue { get; set; }

        internal abstract string PathText { get; }

        internal abstract BindingFlow Flow { get; }

        /// <summary>UpdateSourceTrigger=Explicit: two-way values reach the source only through UpdateSource().</summary>
        internal abstract bool UpdatesExplicitly { get; }

        internal abstract object SourceObject { get; }

        internal abstract string SourceElementName { get; }

        internal abstract BindingRelativeSource RelativeSourceKind { get; }

        /// <summary>The culture StringFormat formats in.</summary>
        internal abstract IFormatProvider FormatCulture { get; }

        internal abstract bool HasConverter { get; }

        internal abstract object ConvertValue(object value, Type targetType);

        internal abstract object ConvertValueBack(object value, Type targetType);

        /// <summary>ValidatesOnExceptions: a source that throws on update is reported, not thrown.</summary>
        internal abstract bool CatchesSourceErrors { get; }
    }
}
