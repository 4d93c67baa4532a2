/*
 * Event payload wrapping a Task<T> that handlers may read or replace through the public setter;
 * the task defaults to null.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Playback
{
    public class TaskEventArgs<T> : EventArgs
    {
        public Task<T> Task { get; set; }

        public TaskEventArgs(Task<T> task = null)
        {
            Task = task;
        }
    }
}
