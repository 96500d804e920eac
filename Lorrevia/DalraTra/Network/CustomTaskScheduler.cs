/*
 * Runs queued tasks on a fixed set of dedicated background threads at below-normal priority
 * instead of the thread pool. QueueTask adds each task to a blocking collection, and every worker
 * thread started by the constructor takes tasks from it and runs them one at a time, ignoring any
 * exception. Inline execution is refused, so every task waits in the queue for a worker. With a
 * thread count of zero or less, no worker starts and queued tasks never run.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace DalraTra.Network
{
    public sealed class CustomTaskScheduler : TaskScheduler
    {
        public static CustomTaskScheduler Create(int theads)
        {
            return new CustomTaskScheduler(theads);
        }

        private BlockingCollection<Task> tasksCollection = new BlockingCollection<Task>();

        private CustomTaskScheduler(int threads)
        {
            for (int i = 0; i < threads; i++)
            {
                new Thread(TaskExecute)
                {
                    IsBackground = true,
                    Priority = ThreadPriority.BelowNormal
                }.Start();
            }
        }

        private void TaskExecute()
        {
            Task t = null;
            // A timeout of -1 waits without limit, so a worker sleeps here while the queue is
            // empty. TryTake returns false only once the collection is marked complete for adding
            // and is empty.
            while (this.tasksCollection.TryTake(out t, -1))
            {
                try
                {
                    if (t != null)
                    {
                        base.TryExecuteTask(t);
                    }
                }
                catch
                {
                }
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

        /// <summary>
        /// Returning false means a task is never run on the calling thread, even when that thread
        /// waits on it. It stays queued for a worker.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return false;
        }
    }
}
