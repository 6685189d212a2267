/*
 * TaskManager.AddTask takes work, a callback given the task and any exception, and a state object.
 * The tests check that work runs off the calling thread, that the callback sees a null error and
 * the state, and that a throwing task hands its exception on while later tasks still run.
 */
using System;
using System.Threading;
using PririVo.Runtime.Support;
using Xunit;

namespace Tests
{
    public class TaskTests
    {
        [Fact]
        public void TaskRunsOffTheCallingThreadAndCompletesWithNoError()
        {
            var runner = new TaskManager();
            int worker = -1;
            // error starts non-null, so Assert.Null proves that the callback wrote null.
            Exception error = new Exception();
            object state = null;
            using (var done = new ManualResetEventSlim())
            {
                runner.AddTask(() => worker = Thread.CurrentThread.ManagedThreadId,
                    (task, e) => { error = e; state = task.State; done.Set(); }, "state");
                Assert.True(done.Wait(5000));
            }
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, worker);
            Assert.Null(error);
            Assert.Equal("state", state);
        }

        [Fact]
        public void ThrowingTaskHandsOnItsErrorAndTheNextTaskRuns()
        {
            var runner = new TaskManager();
            var thrown = new InvalidOperationException();
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                runner.AddTask(() => { throw thrown; }, (task, e) => error = e, null);
                // A null callback is accepted here, and done is set only by the third task, so a
                // finished wait shows that the queue kept going past the throw.
                runner.AddTask(() => { }, null, null);
                runner.AddTask(done.Set, null, null);
                Assert.True(done.Wait(5000));
            }
            Assert.Same(thrown, error);
        }
    }
}
