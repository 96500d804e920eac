using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UICore
{
    /// <summary>
    /// A fixed pool of background threads of one priority that take tasks from one blocking queue,
    /// first in, first out. Tasks never run inline, so each runs on one of the pool threads.
    /// </summary>
    public sealed class UICoreScheduler : TaskScheduler
    {
        public static UICoreScheduler Create(int threads, ThreadPriority priority)
        {
            return new UICoreScheduler(threads, priority);
        }

        private BlockingCollection<Task> tasksCollection = new BlockingCollection<Task>();

        private UICoreScheduler(int threads, ThreadPriority priority)
        {
            for (int i = 0; i < threads; i++)
            {
                new Thread(TaskExecute)
                {
                    IsBackground = true,
                    Priority = priority
                }.Start();
            }
        }

        private void TaskExecute()
        {
            Task t = null;
            while (this.tasksCollection.TryTake(out t, -1))
            {
                base.TryExecuteTask(t);
            }
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return this.tasksCollection;
        }

        protected override void QueueTask(Task task)
        {
            this.tasksCollection.Add(task);
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return false;
        }
    }
}
