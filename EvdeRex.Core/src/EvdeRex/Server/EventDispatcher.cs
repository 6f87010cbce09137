using System;
using System.Collections.Concurrent;
using System.Threading;
using Talribex.T_Tools;

namespace EvdeRex.Server
{
    /// <summary>
    /// The server's cross-thread mailbox: a message loaded for the ringer or for the service is
    /// queued and raised, in order, from that mailbox's own worker thread, so a handler may load
    /// further messages (even for itself) without recursion.
    /// </summary>
    public static class EventDispatcher
    {
        /// <summary>
        /// The payload of one queued message is its type plus an untyped argument, which each
        /// handler must cast for itself.
        /// </summary>
        public class Message<T>
        {
            public T MessageType { get; private set; }
            public object Argument { get; private set; }

            public Message(T messageType, object argument)
            {
                MessageType = messageType;
                Argument = argument;
            }
        }

        public enum Enum_RingerCrossThreadMessage
        {
            CALL_A_NUMBER,
            CLOSE_CALL_BY_NUMBER
        }

        public enum Enum_ServiceCrossThreadMessage
        {
            VOIP__ACCOUNT_OK,
            VOIP__ACCOUNT_REGISTERING,
            VOIP__ACCOUNT_ERROR,
            VOIP__CALL_RING_REQUESTED,
            VOIP__CALL_ALREADY_EXISTENT,
            VOIP__CALL_RING_OK,
            VOIP__CALL_UNATTENDED_ANSWER,
            VOIP__CALL_INCOMING_REJECTED
        }

        public static event EventHandler<GenericDataArgs<Message<Enum_RingerCrossThreadMessage>>> ringerEvent;
        public static event EventHandler<GenericDataArgs<Message<Enum_ServiceCrossThreadMessage>>> serviceEvent;

        /// <summary>
        /// Each mailbox starts its own background worker when the class is first used. The two
        /// queues run independently, so a ringer message and a service message are never ordered
        /// against each other.
        /// </summary>
        private static readonly BlockingCollection<Action> ringerQueue = Mailbox("Ringer mailbox");
        private static readonly BlockingCollection<Action> serviceQueue = Mailbox("Service mailbox");

        public static void LoadMessageForRinger(object sender, Enum_RingerCrossThreadMessage type, object argument)
        {
            var args = new GenericDataArgs<Message<Enum_RingerCrossThreadMessage>>(new Message<Enum_RingerCrossThreadMessage>(type, argument));
            // The event field is read when the worker delivers, not when the message is loaded. A
            // handler subscribed in between still receives the message.
            ringerQueue.Add(() => ringerEvent?.Invoke(sender, args));
        }

        public static void LoadMessageForService(object sender, Enum_ServiceCrossThreadMessage type, object argument)
        {
            var args = new GenericDataArgs<Message<Enum_ServiceCrossThreadMessage>>(new Message<Enum_ServiceCrossThreadMessage>(type, argument));
            serviceQueue.Add(() => serviceEvent?.Invoke(sender, args));
        }

        private static BlockingCollection<Action> Mailbox(string name)
        {
            var queue = new BlockingCollection<Action>();
            new Thread(() =>
            {
                foreach (var deliver in queue.GetConsumingEnumerable())
                {
                    // A throwing handler is logged and the worker goes on draining the queue.
                    // Handlers after it on the same event miss that message.
                    try { deliver(); }
                    catch (Exception ex) { Log.TLogger.Error("{0}: {1}", name, ex.Message); }
                }
            }) { IsBackground = true, Name = name }.Start();
            return queue;
        }
    }
}
