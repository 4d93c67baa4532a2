/*
 * Memberless marker attribute placed on properties that receive injected services.
 */
using System;

internal class InjectAttribute : Attribute
{
}
