/*
 * Describes where a new operation goes in the queue: an optional position relative to a queued
 * singleton of RelativeTask, plus a default end of the queue used when no relative position is set
 * or its anchor is missing.
 */
using Nokia.Analytics.Internal.Queue.Framework;

namespace Nokia.Analytics.Internal.Queue.Private
{
    internal class WorkQueueOperationConfiguration
    {        
        /// <summary>
        /// Every constructor chains to the three-argument one; the defaults are Last, NotApplicable
        /// and TaskType.None.
        /// </summary>
        public WorkQueueOperationConfiguration() : this(DefaultQueuePosition.Last)
        {
        }

        public WorkQueueOperationConfiguration(DefaultQueuePosition defaultPos) : 
            this(defaultPos, RelativeQueuePosition.NotApplicable, TaskType.None)
        {
        }

        public WorkQueueOperationConfiguration(
            DefaultQueuePosition defaultPos,
            RelativeQueuePosition relativePos, TaskType relativeTask)
        {
            this.DefaultPosition = defaultPos;
            this.RelativePosition = relativePos;
            this.RelativeTask = relativeTask;
        }

        /// <summary>
        /// Relative placement falls back to the end of the queue when the anchor is not found.
        /// </summary>
        public WorkQueueOperationConfiguration(
            RelativeQueuePosition relativePos, TaskType relativeTask) : 
            this(DefaultQueuePosition.Last, relativePos, relativeTask)
        {
        }

        public DefaultQueuePosition DefaultPosition { get; private set; }
        public RelativeQueuePosition RelativePosition { get; private set; }
        public TaskType RelativeTask { get; private set; }
    }
}
