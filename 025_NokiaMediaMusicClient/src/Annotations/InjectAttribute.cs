using System;

namespace Nokia.Music.Annotations
{
    /// <summary>
    /// Marks a property the dependency set-up (the Kernel_* classes) fills after construction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class InjectAttribute : Attribute
    {
    }
}
