/*
 * Holds the notification hub's name as a shared string constant.
 */
namespace CydeTec.Model.Constants
{
    public class Hub
    {
        public const string NotificationHub = "NotificationHub";
    }
}
