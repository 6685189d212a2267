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


}
