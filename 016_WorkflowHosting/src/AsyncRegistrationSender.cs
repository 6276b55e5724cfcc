/*
 * Adapts the notification sender base to workflow environments by passing each environment given
 * to SendNotification to a delegate, so the owner supplies the work itself.
 */
using System;
using ProjectBase.Notification;

namespace Workflow.Hosting
{
    internal class AsyncRegistrationSender : NotificationSender<WorkflowEnvironment, INotificationService>
    {
        public const string NotificationName = "Workflow.Hosting.RegistrationSender";

        private readonly Action<WorkflowEnvironment> _send;

        /// <summary>
        /// The delegate is stored as given and called for every environment.
        /// </summary>
        public AsyncRegistrationSender(INotificationService service, Action<WorkflowEnvironment> send)
            : base(service, NotificationName)
        {
            _send = send;
        }

        protected override void SendNotification(WorkflowEnvironment notification)
        {
            _send(notification);
        }
    }
}
