using System;

    /// <summary>
    /// This indicates that a test coverage tool (like OpenCover) should exclude the associated method or class from it's coverage calculation.
    /// This is present in order to exclude things that are too difficult to cover such as extension methods using in LINQ expressions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Delegate)]
    public class CoverageExcludeAttribute : Attribute
    {
    }
