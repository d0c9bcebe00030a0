// Stand-in for Valbeto.Glow's TaskProcess: runs a task on a pool thread, then its completion;
// an exception goes to the error handler (one that throws is traced).
using System;
using System.Threading;

namespace Valbeto.Glow
{
    public class TaskProcess
    {
        readonly Func<object> task;
        readonly Func<object> completed;
        readonly Action<object, Exception> failed;

        public TaskProcess(Func<object> task, Func<object> completed, Action<object, Exception> failed)
        {
            this.task = task;
            this.completed = completed;
            this.failed = failed;
        }

        public void BeginExecute()
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                object data = null;
                try
                {
                    data = task();
                    completed();
                }
                catch (Exception ex)
                {
                    try { failed(data, ex); }
                    catch (Exception handlerException) { Tracing.Log(handlerException.Message, handlerException); }
                }
            });
        }
    }
}
