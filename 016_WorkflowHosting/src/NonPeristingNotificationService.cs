/*
 * Creates notifications that exist only in memory. Each one gets a new id from a counter. Saving
 * and removing do nothing, and lookups by name return nothing, so no notification outlives the
 * process.
 */
using System.Collections.Generic;
using System.Threading;
using ProjectBase.Notification;

namespace Workflow.Hosting
{
    internal class NonPeristingNotificationService : INotificationService
    {
        private long _notificationCounter;

        public INotification CreateNotification(string name)
        {
            // Interlocked.Increment keeps ids unique across threads; the counter starts at 0, so
            // the first id is 1.
            var id = Interlocked.Increment(ref _notificationCounter);
            return new Notification(name, id);
        }

        public IEnumerable<INotification> GetNotifications(string name)
        {
            // This is always empty because nothing is stored.
            yield break;
        }

        public void RemoveNotification(INotification notification)
        {
        }

        public void SaveNotification(INotification notification)
        {
        }

        #region Nested type: Notification

        private class Notification : INotification
        {
            private object _notifObject;

            public Notification(string name, long id)
            {
                ID = id;
                Name = name;
            }

            #region INotification Members

            public long ID { get; private set; }
            public string Name { get; set; }
            public object NotificationObject
            {
                get { return _notifObject; }
                set { _notifObject = value; }
            }

            #endregion
        }

        #endregion
    }
}
