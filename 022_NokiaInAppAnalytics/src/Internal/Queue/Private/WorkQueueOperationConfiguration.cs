/*
 * Describes where QueueWorkerInternal inserts a new operation. It can hold an optional position
 * before or after the queued singleton of RelativeTask, plus a default end of the list. The
 * default end is used when no relative rule is set or the referenced singleton is not queued.
 * Constructors fill unset parts with Last, NotApplicable and TaskType.None, and values never
 * change after construction.
 */
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Private
{
    internal class WorkQueueOperationConfiguration {

        public WorkQueueOperationConfiguration()
            : this(DefaultQueuePosition.Last) {
        }

        public WorkQueueOperationConfiguration(DefaultQueuePosition defaultPos)
            : this (defaultPos, RelativeQueuePosition.NotApplicable, TaskType.None)
        {}

        public WorkQueueOperationConfiguration(DefaultQueuePosition defaultPos, RelativeQueuePosition relativePos, TaskType relativeTask) {
            DefaultPosition = defaultPos;
            RelativePosition = relativePos;
            RelativeTask = relativeTask;
        }

        /// <summary>
        /// A relative rule built this way falls back to appending at the end.
        /// </summary>
        public WorkQueueOperationConfiguration(RelativeQueuePosition relativePos, TaskType relativeTask)
            : this (DefaultQueuePosition.Last, relativePos, relativeTask) {}

        public DefaultQueuePosition DefaultPosition { get; private set; }

        public RelativeQueuePosition RelativePosition { get; private set; }

        public TaskType RelativeTask { get; private set; }
    }
}
