/*
 * MessageTask is a Task that also carries a message's model, operation, direction, integration id,
 * JSON payload and timing, plus optional success and error callbacks. TaskManager.QueueTask
 * attaches a continuation that sends the task's outcome to those callbacks, then starts the task,
 * so a MessageTask passed to it must not have been started already.
 */
using MelbeVio.ServiceBus.SDK.Engine.Handler;
using System;
using System.Threading;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using Newtonsoft.Json;
using MessageHandle = MelbeVio.ServiceBus.SDK.Engine.Handler.MessageHandler;


namespace MelbeVio.ServiceBus.SDK.Engine.TaskManager
{
    using MelbeVio.ServiceBus.Data.Model.Enumerator;
    using Data.Model.Enumerator;

    public class MessageTask : Task
    {
        TaskManager Tasks = new TaskManager();

        public MelbeVio.ServiceBus.Data.Model.Enumerator.CanonicalModel Model { get; set; }

        public MessageOperation Operation { get; set; }
        public MessageDirection Direction { get; set; }

        public int IntegrationId { get; set; }

        public string ItemJson { get; set; }

        public TimeSpan StartTime { get; set; }

        public TimeSpan? EndTime { get; set; }

        public string ItemException { get; set; }

        public Action Action { get; set; }

        public Action<MessageTask> OnSuccess { get; set; }


        public Action<AggregateException> OnError { get; set; }

        BeltaroIntegration item;
        MessageOperation messageUp;

        /// <summary>
        /// Only the base Task gets the action here, so Action, OnSuccess, OnError and the message
        /// properties keep their default values.
        /// </summary>
        public MessageTask(Action action) : base(action)
        { }

        public MessageTask(MelbeVio.ServiceBus.Data.Model.Enumerator.CanonicalModel model, MessageOperation operation, MessageDirection direction, int integrationId, string itemJson, Action action, Action<MessageTask> onSuccess = null, Action<AggregateException> onError = null) : base(action)
        {
            Model = model;
            Operation = operation;
            Direction = direction;
            IntegrationId = integrationId;

            ItemJson = itemJson;
            // StartTime holds the current local time's ticks as a TimeSpan, measured from
            // DateTime.MinValue, not the time of day.
            StartTime = new TimeSpan(DateTime.Now.Ticks);
            EndTime = null;

            // ItemException starts out as an empty string, not null.
            ItemException = string.Empty;

            Action = action;
            OnSuccess = onSuccess;
            OnError = onError;
        }

        /// <summary>
        /// The message properties and StartTime keep their defaults here; only the two private
        /// fields and the callbacks are set.
        /// </summary>
        public MessageTask(BeltaroIntegration item, MessageOperation messageUp, Action action, Action<MessageTask> onSuccess = null, Action<AggregateException> onError = null) : base(action)
        {
            this.item = item;
            this.messageUp = messageUp;
            Action = action;
            OnSuccess = onSuccess;
            OnError = onError;
        }

    }

    public class TaskManager
    {
        public static void QueueTask(MessageTask task)
        {
            // Cancellation is checked first, then fault, then completion, so exactly one branch
            // runs for each outcome.
            task.ContinueWith((x) =>
            {
                if (x.IsCanceled) { if (task.OnError != null) task.OnError(new AggregateException($" Task Canceled ::: ", x.Exception)); }
                else if (x.IsFaulted) { if (task.OnError != null) task.OnError(x.Exception); }
                else if (x.IsCompleted && task.OnSuccess != null) task.OnSuccess(task);
            },
                    CancellationToken.None, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);

            // The continuation is attached before Start, so the callbacks are in place before the
            // action can finish.
            task.Start();
        }
    }
}
