using System;

/// <summary>
/// Marker only; tags types for coverage tools to skip (each part keeps its own internal copy).
/// </summary>
internal class CoverageExcludeAttribute : Attribute
{
}
