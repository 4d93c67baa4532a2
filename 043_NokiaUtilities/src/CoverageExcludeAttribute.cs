/*
 * Declares a member-less marker attribute; code checking for it can only test whether it is
 * present.
 */
using System;

internal class CoverageExcludeAttribute : Attribute
{
    public CoverageExcludeAttribute()
    {
    }
}
