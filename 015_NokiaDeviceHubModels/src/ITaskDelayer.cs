/*
 * An awaitable delay of a given number of milliseconds, placed behind an interface.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Models
{
    public interface ITaskDelayer
    {
        Task Delay(Int32 ms);
    }
}
