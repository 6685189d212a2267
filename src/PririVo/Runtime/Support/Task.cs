using System;


namespace PririVo.Runtime.Support
{
    /// <summary>
    /// Delegate for the TaskComplete event
    /// </summary>
    public delegate void TaskComplete(Task task, System.Exception error);


    /// <summary>
    /// Work to be run as a task, taking no arguments and returning nothing.
    /// </summary>
    public delegate void TaskFunction();


    /// <summary>
    /// One queued piece of work: what to run, what to call when it is done (may be null), and a
    /// state object (may be null).
    /// </summary>
    public class Task
    {
        public TaskFunction Function;
        public TaskComplete Complete;
        public object State;

        public Task(TaskFunction function, TaskComplete complete, object state)
        {
            Function = function;
            Complete = complete;
            State = state;
        }
    }

}
