/*
 * Checks two parts of UICore. ViewModelBase raises change notifications through both of its setter
 * helpers, and UICoreScheduler runs tasks on its own threads at a given priority.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UICore;
using Xunit;

namespace Voco.Tests
{
    public class UICoreTests
    {
        class Model : ViewModelBase
        {
            string _sNick;
            long _lUid;
            /// <summary>
            /// SetProperty is given no name, yet the event reports sNick, so it supplies the
            /// calling property's name. Set takes the name as a string.
            /// </summary>
            public string sNick { get => _sNick; set => SetProperty(ref _sNick, value); }
            public long lUid { get => _lUid; set => Set("lUid", ref _lUid, value); }
        }

        [Fact]
        public void ViewModelBase_RaisesPropertyChangedWithTheNameOnlyWhenTheValueChanges()
        {
            var model = new Model();
            var names = new List<string>();
            model.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            model.sNick = "a";
            // Each second assignment repeats the same value and must raise nothing, which leaves
            // one name per property.
            model.sNick = "a";
            model.lUid = 7;
            model.lUid = 7;

            Assert.Equal(new[] { "sNick", "lUid" }, names);
            Assert.Equal("a", model.sNick);
            Assert.Equal(7, model.lUid);
        }

        [Fact]
        public async Task UICoreScheduler_RunsQueuedTasksOnItsOwnThreadsOfThatPriority()
        {
            // The scheduler gets two threads at below-normal priority.
            var scheduler = UICoreScheduler.Create(2, ThreadPriority.BelowNormal);
            int testThread = Thread.CurrentThread.ManagedThreadId;

            var tasks = Enumerable.Range(0, 8).Select(_ => Task.Factory.StartNew(
                () => (Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.IsThreadPoolThread, Thread.CurrentThread.Priority),
                CancellationToken.None, TaskCreationOptions.None, scheduler)).ToArray();
            var runs = await Task.WhenAll(tasks);

            // No task runs inline on the test thread or on a pool thread. The eight tasks share at
            // most the two threads the scheduler was created with, all at BelowNormal.
            Assert.DoesNotContain(runs, r => r.ManagedThreadId == testThread || r.IsThreadPoolThread);
            Assert.InRange(runs.Select(r => r.ManagedThreadId).Distinct().Count(), 1, 2);
            Assert.All(runs, r => Assert.Equal(ThreadPriority.BelowNormal, r.Priority));
        }
    }
}
