/*
 * Exposes a busy flag that callers can both read and set.
 */
using System;

namespace GarvaTo.Features.Progress
{
    public interface IApplicationProgressControl
    {
        bool IsBusy { get; set; }
    }
}
