/*
 * Lets UI code subscribe to logged messages: AnLogging calls RaiseMessageLoggedEvent for each
 * message logged with showUser set.
 */
using System;

namespace CydeTec.Core.Logging
{
    public class MessageLoggedEventArgs : EventArgs
    {
        public MessageLoggedEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public static class LogObserver
    {
        // Occurs when a message is logged
        public static event EventHandler<MessageLoggedEventArgs> MessageLoggedEvent;

        public static void RaiseMessageLoggedEvent(string message)
        {
            if (MessageLoggedEvent != null)
            {
                // The sender is null because the event is static.
                MessageLoggedEvent(null, new MessageLoggedEventArgs(message));
            }
        }
    }
}
