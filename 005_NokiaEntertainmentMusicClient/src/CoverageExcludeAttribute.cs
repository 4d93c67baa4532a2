/*
 * Empty marker attribute that carries no data or behaviour of its own.
 */
using System;

public class CoverageExcludeAttribute : Attribute
{
}
