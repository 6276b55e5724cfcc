/*
 * Shared constants, including the entry key that Info reads to find a notification's type.
 */
namespace Advise.JobNotification
{
    public class ConstantEnum
    {
        public const int CANCEL_BY_RESTART_STATUS_ID = 20;
        public const string CANCEL_JOB_TYPE_INTERNAL = "5";
        public const string NOTIFICATION_TYPE_KEY = "notification_type";
    }
}
