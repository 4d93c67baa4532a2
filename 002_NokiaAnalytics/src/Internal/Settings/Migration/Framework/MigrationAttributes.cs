/*
 * Declares two marker attributes with no data, usable only on classes and inherited by subclasses;
 * the concrete one derives from the abstract base, so a lookup by the base type finds either.
 */
using System;

namespace Nokia.Analytics.Internal.Settings.Migration.Framework
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    internal abstract class MigrationAttributeBase : Attribute
    {
        protected MigrationAttributeBase()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    internal class MigrationDefaultHandlerAttribute : MigrationAttributeBase
    {
        public MigrationDefaultHandlerAttribute()
        {
        }
    }
}
