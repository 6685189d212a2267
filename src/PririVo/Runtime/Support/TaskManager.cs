using System;
using System.Collections.Concurrent;
using System.Threading;

namespace PririVo.Runtime.Support
{
    /// <summary>
    /// Runs queued tasks in order on one background thread. What a task throws goes to its
    /// TaskComplete, and the worker goes on with the next task.
    /// </summary>
    public class TaskManager
    {
        readonly BlockingCollection<Task> Queue = new BlockingCollection<Task>();

        public TaskManager()
        {
            // A background thread does not keep the process alive once the game exits.
            var worker = new Thread(Run);
            worker.IsBackground = true;
            worker.Start();
        }

        public void AddTask(TaskFunction function, TaskComplete complete, object state)
        {
            Queue.Add(new Task(function, complete, state));
        }

        private void Run()
        {
            foreach (Task task in Queue.GetConsumingEnumerable())
            {
                Exception error = null;
                try
                {
                    task.Function();
                }
                catch (Exception e)
                {
                    error = e;
                }
                if (task.Complete != null)
                    task.Complete(task, error);
            }
        }
    }
}
