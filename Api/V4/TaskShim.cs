/*
 * Holds a Task in a marshal-by-reference object, so a remoting caller holding only a proxy can run
 * it through Execute.
 */
using System;
using System.Runtime.Remoting;

namespace OblaLio.Api.V4
{
    class TaskShim : MarshalByRefObject
    {
        private readonly Task task;

        public TaskShim(Task task)
        {
            this.task = task;
        }

        public void Execute()
        {
            task.Invoke();
        }

        public override object InitializeLifetimeService()
        {
            // prevents the object from expiring
            return null;
        }
    }
}
