using System;
using System.Collections.Generic;
using System.Linq;
using EvdeRex.Core;
using EvdeRex.Server;
using EvdeRex.Server.VoIP;
using Sipek.Common;
using Sipek.Common.CallControl;
using Sipek.Sip;
using Xunit;
using Service = EvdeRex.Server.EventDispatcher.Enum_ServiceCrossThreadMessage;
using Ringer = EvdeRex.Server.EventDispatcher.Enum_RingerCrossThreadMessage;

namespace EvdeRex.Tests
{
    /// <summary>
    /// Drives RingerVoip through the event dispatcher and records every service message it raises,
    /// so each step can wait for a message with its exact argument.
    /// </summary>
    public class RingerVoipTests
    {
        /// <summary>
        /// Filled from the dispatcher's event, which may fire on another thread, so every read and
        /// write takes the lock.
        /// </summary>
        private readonly List<Tuple<Service, object>> told = new List<Tuple<Service, object>>();
        private static CCallManager Calls { get { return CCallManager.Instance; } }

        private bool Told(Service message, object argument)
        {
            // The static Equals also matches null arguments, which the account messages carry.
            lock (told) return told.Any(t => t.Item1 == message && Equals(t.Item2, argument));
        }

        private void WaitTold(Service message, object argument)
        {
            // Waits up to 5000 ms. The assert repeats the check so that a timeout fails with the
            // message and the argument in its text.
            Ui.Pump(5000, () => Told(message, argument));
            Assert.True(Told(message, argument), message + " " + argument);
        }

        private static IStateMachine Call(string number)
        {
            // Null when no call has that number. SingleOrDefault throws on two matches, so the
            // test also relies on a duplicate number never being placed twice.
            return Calls.CallList.Values.SingleOrDefault(c => c.CallingNumber == number);
        }

        [Fact]
        public void RingsRefusesRejectsTimesOutQueuesAndShutsDownOnce()
        {
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_HOSTNAME, "sip.local", true);
            EventDispatcher.serviceEvent += (s, e) => { lock (told) told.Add(Tuple.Create(e.Data.MessageType, e.Data.Argument)); };
            var ringer = new RingerVoip();
            WaitTold(Service.VOIP__ACCOUNT_REGISTERING, null);
            WaitTold(Service.VOIP__ACCOUNT_OK, null);
            // An empty host name followed by a fresh registration must end in an account error.
            pjsipRegistrar.Instance.Config.Account.HostName = "";
            pjsipRegistrar.Instance.registerAccounts();
            WaitTold(Service.VOIP__ACCOUNT_ERROR, null);

            EventDispatcher.LoadMessageForRinger(this, Ringer.CALL_A_NUMBER, "0039111");
            WaitTold(Service.VOIP__CALL_RING_REQUESTED, "0039111");
            WaitTold(Service.VOIP__CALL_RING_OK, "0039111");
            Assert.Equal(EStateId.ALERTING, Call("0039111").StateId);
            Assert.Contains("0039111", Ui.Field<Dictionary<string, System.Timers.Timer>>(ringer, "timers").Keys);
            EventDispatcher.LoadMessageForRinger(this, Ringer.CALL_A_NUMBER, "0039111");
            WaitTold(Service.VOIP__CALL_ALREADY_EXISTENT, "0039111");
            // A number written with a plus sign and a space gets no ring request within 300 ms.
            EventDispatcher.LoadMessageForRinger(this, Ringer.CALL_A_NUMBER, "+39 111");
            Ui.Pump(300);
            Assert.False(Told(Service.VOIP__CALL_RING_REQUESTED, "+39 111"));

            // Runs the ring timer's handler at once instead of waiting for it. The call must then
            // go, and its timer entry must be removed.
            Ui.Call(ringer, "RingerVoip_Elapsed", "0039111");
            Ui.Pump(3000, () => Call("0039111") == null);
            Assert.Null(Call("0039111"));
            Assert.Empty(Ui.Field<Dictionary<string, System.Timers.Timer>>(ringer, "timers"));

            EventDispatcher.LoadMessageForRinger(this, Ringer.CALL_A_NUMBER, "0039222");
            Ui.Pump(3000, () => Call("0039222") != null);
            // Forcing the call to ACTIVE must make the ringer report an unattended answer and drop
            // the call.
            Call("0039222").StateId = EStateId.ACTIVE;
            WaitTold(Service.VOIP__CALL_UNATTENDED_ANSWER, "0039222");
            Assert.Null(Call("0039222"));

            // Incoming calls are rejected and never kept in the call list.
            Calls.OnIncomingCall("0039333", "");
            WaitTold(Service.VOIP__CALL_INCOMING_REJECTED, "0039333");
            Assert.Null(Call("0039333"));

            // Places 50 calls, "10000" to "100049". A 51st must wait until one of them is closed.
            for (int i = 0; i < 50; i++)
                EventDispatcher.LoadMessageForRinger(this, Ringer.CALL_A_NUMBER, "1000" + i);
            Ui.Pump(5000, () => Calls.CallList.Count == 50);
            EventDispatcher.LoadMessageForRinger(this, Ringer.CALL_A_NUMBER, "2000");
            Ui.Pump(500);
            Assert.Equal(50, Calls.CallList.Count);
            Assert.Null(Call("2000"));
            // "10000" is "1000" + 0, the first of the 50. Closing it frees the slot that "2000"
            // takes.
            EventDispatcher.LoadMessageForRinger(this, Ringer.CLOSE_CALL_BY_NUMBER, "10000");
            Ui.Pump(5000, () => Call("2000") != null);
            Assert.NotNull(Call("2000"));

            // Dispose clears every call. A second Dispose must leave calls made after the first
            // one untouched.
            ringer.Dispose();
            Assert.Empty(Calls.CallList);
            // The manager is initialized again so a new call can be placed after the first
            // Dispose.
            Calls.Initialize(pjsipStackProxy.Instance);
            Assert.True(Calls.CreateSimpleOutboundCall("3000") >= 0);
            ringer.Dispose();
            Assert.NotNull(Call("3000"));
            // The second Dispose did not end the manager, so it is shut down here.
            Calls.Shutdown();
        }
    }
}
