/*
 * Broadcast event marking the start of a user session, optionally carrying the user name; the
 * one-argument constructor leaves Username null.
 */
using System;
using CydeTec.Core.Events;

namespace CydeTec.Model.Events
{
    public class UserSessionStartedEvent : AggregatedEvent
    {
        public UserSessionStartedEvent(Object sender) : base(sender)
        {
        }

        public UserSessionStartedEvent(Object sender, string username) : this(sender)
        {
            Username = username;
        }

        public string Username { get; }
    }
}
