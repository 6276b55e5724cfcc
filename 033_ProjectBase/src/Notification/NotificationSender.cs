using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ProjectBase.Notification
{
    /// <summary>
    /// Sends posted notifications one after another on a background task. Each notification is
    /// kept by the service until it is sent; a failed send raises <see cref="ExceptionRaised"/> and,
    /// unless a handler returns true (handled), is tried again after <see cref="RetryDelay"/>.
    /// </summary>
    public abstract class NotificationSender<TNotification, TService> where TService : INotificationService
    {
        private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(2);

        private readonly TService _service;
        private readonly string _notificationName;
        private readonly BlockingCollection<INotification> _queue = new BlockingCollection<INotification>();
        private CancellationTokenSource _cancellation;
        private Task _worker;

        protected NotificationSender(TService service, string notificationName)
        {
            _service = service;
            _notificationName = notificationName;
        }

        /// <summary>
        /// Raised when a send fails; a handler returns true when the failure is handled (the
        /// notification is dropped), false to have it sent again later.
        /// </summary>
        public event Func<Exception, bool> ExceptionRaised;

        /// <summary>
        /// Queues again the notifications the service kept, then starts sending.
        /// </summary>
        public void Start()
        {
            foreach (var notification in _service.GetNotifications(_notificationName))
            {
                _queue.Add(notification);
            }
            _cancellation = new CancellationTokenSource();
            var token = _cancellation.Token;
            _worker = Task.Factory.StartNew(() => Run(token), token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Stops sending and waits for the notification being sent; the others stay with the service.
        /// </summary>
        public void Stop()
        {
            if (_cancellation == null)
            {
                return;
            }
            _cancellation.Cancel();
            try
            {
                _worker.Wait();
            }
            catch (AggregateException)
            {
            }
            _cancellation = null;
        }

        public void Post(TNotification notification)
        {
            var item = _service.CreateNotification(_notificationName);
            item.NotificationObject = notification;
            _service.SaveNotification(item);
            _queue.Add(item);
        }

        protected abstract void SendNotification(TNotification notification);

        private void Run(CancellationToken token)
        {
            foreach (var item in _queue.GetConsumingEnumerable(token))
            {
                while (!TrySend(item))
                {
                    if (token.WaitHandle.WaitOne(RetryDelay))
                    {
                        return;
                    }
                }
                _service.RemoveNotification(item);
            }
        }

        /// <summary>
        /// Returns false when the send failed and is to be tried again.
        /// </summary>
        private bool TrySend(INotification item)
        {
            try
            {
                SendNotification((TNotification)item.NotificationObject);
                return true;
            }
            catch (Exception exception)
            {
                var handlers = ExceptionRaised;
                return handlers != null && handlers.GetInvocationList().Cast<Func<Exception, bool>>()
                    .Aggregate(false, (handled, handler) => handler(exception) | handled);
            }
        }
    }
}
