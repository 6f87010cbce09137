/*
 * Makes a phone number ring with an outbound SIP call through the shared CCallManager singleton,
 * then hangs the call up when it is answered, times out, or arrives inbound. The constructor
 * subscribes to the EventDispatcher ringer event and to the SIP account and call events, builds
 * one PhoneConfig from the general settings and registers the account. Requests then arrive as
 * CALL_A_NUMBER or CLOSE_CALL_BY_NUMBER ringer messages, and outcomes leave as service messages. A
 * dictionary holds one timer per number and is locked because Elapsed runs on pool threads.
 * Dispose undoes the subscriptions, clears the timers and shuts the call manager down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sipek.Common.CallControl;
using Sipek.Common;
using Talribex.T_Tools;
using System.Timers;
using EvdeRex.Core;
using System.Threading;
using EvdeRex.Log;
using Sipek.Sip;

namespace EvdeRex.Server.VoIP
{
    /// <summary>
    /// Manage the ringing phone
    /// </summary>
    public class RingerVoip : IDisposable
    {

        /// <summary>
        /// Once the constructor has run, the same PhoneConfig object is also held by the call
        /// manager, the stack proxy and the registrar.
        /// </summary>
        private PhoneConfig _config;

        /// <summary>
        /// Keyed by the dialled number string. An entry exists from the moment a call session is
        /// created until the call is closed or its timeout fires.
        /// </summary>
        private Dictionary<string, System.Timers.Timer> timers = new Dictionary<string, System.Timers.Timer>();

        /// <summary>
        /// Always returns the process-wide singleton, so every RingerVoip instance drives, and on
        /// Dispose shuts down, the same manager.
        /// </summary>
        private static CCallManager CallManager { get { return CCallManager.Instance; } }

        internal PhoneConfig Config
        {
            get { return _config; }
            set { _config = value; }
        }

        /// <summary>
        /// Add a countdown for the specified ringer.
        /// If countdown reach 0 without reset, the connecti is closed.
        /// </summary>
        /// <param name="number"></param>
        private void AddTimer(String number)
        {
            // just one timer per number... Elapsed removes timers from a pool thread, hence the lock.
            lock (timers)
            {
                // A second request for a number already timed keeps the running countdown and does
                // not restart it.
                if (!timers.ContainsKey(number))
                {
                    // System.Timers.Timer takes its interval in milliseconds. AutoReset stays
                    // true, but the Elapsed handler removes the timer the first time it fires.
                    timers.Add(number, new System.Timers.Timer(Constants.c_VOIP_CALL_TIMEOUT));
                    // The lambda captures the number, so one shared handler knows which call the
                    // timer belongs to.
                    timers[number].Elapsed += (_, __) => RingerVoip_Elapsed(number);
                    timers[number].Start();
                }
            }
        }

        private void RingerVoip_Elapsed(string number)
        {
            // remove the timer if it's elapsed
            TLogger.Info("Call timeout for number {0}", number);
            // A close is requested only while some session still has this calling number. It is
            // posted as a ringer message, which comes back through EventDispatcher_ringerEvent and
            // closeSessionByNumber.
            if (CallManager.CallList.Where(x => x.Value.CallingNumber == number).Count() > 0)
            {
                EventDispatcher.LoadMessageForRinger(this, EventDispatcher.Enum_RingerCrossThreadMessage.CLOSE_CALL_BY_NUMBER, number);
            }
            // The timer is removed whether or not a call was still open.
            RemoveTimer(number);
        }

        /// <summary>
        /// Remove timer for the specified ringer
        /// </summary>
        /// <param name="number"></param>
        private void RemoveTimer(String number)
        {
            // Dispose calls this while it already holds the same lock. C# lock is reentrant on one
            // thread, so the nested lock does not block.
            lock (timers)
            {
                if (timers.ContainsKey(number))
                {
                    timers[number].Stop();
                    timers[number].Dispose();
                    timers[number] = null;
                    timers.Remove(number);
                }
            }
        }

        /// <summary>
        /// VoIP ringer
        /// </summary>
        public RingerVoip()
        {
            // Any failure during setup is only logged and the object is still built. If the
            // failure comes before the PhoneConfig is created, _config stays null.
            try
            {
                TLogger.Info("Voip client started");
                Thread.Sleep(1000);
                // The handlers are attached before the account is registered, so state changes
                // raised while registering reach this object.
                EventDispatcher.ringerEvent += new EventHandler<GenericDataArgs<EventDispatcher.Message<EventDispatcher.Enum_RingerCrossThreadMessage>>>(EventDispatcher_ringerEvent);
                pjsipRegistrar.Instance.AccountStateChanged += new DAccountStateChanged(Instance_AccountStateChanged);

                CallManager.CallStateRefresh += new DCallStateRefresh(CallManager_CallStateRefresh);
                CallManager.IncomingCallNotification += new DIncomingCallNotification(CallManager_IncomingCallNotification);

                // Set before Initialize, which is passed CallManager.StackProxy.
                CallManager.StackProxy = pjsipStackProxy.Instance;

                var accInfo = new AccountConfig();
                accInfo.AccountName    = "EvdeRex server";
                accInfo.UserName       = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_USERNAME);
                accInfo.Password       = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_PASSWORD);
                accInfo.DisplayName    = "EvdeRex server";
                accInfo.HostName       = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_HOSTNAME);
                accInfo.Id = "MyID";
                accInfo.DomainName     = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_DOMAINNAME);
                accInfo.Index = 0;
                accInfo.ProxyAddress   = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_PROXY);
                accInfo.RegState = 0;
                TLogger.Info("Connecting {0}@{1}", accInfo.UserName, accInfo.HostName);

                _config = new PhoneConfig(accInfo);

                // The call manager, stack proxy and registrar all receive the config before
                // Initialize and registerAccounts run.
                CallManager.Config = _config;
                pjsipStackProxy.Instance.Config = _config;
                pjsipRegistrar.Instance.Config = _config;

                CallManager.Initialize(CallManager.StackProxy);

                pjsipRegistrar.Instance.registerAccounts();
                TLogger.Info("End of register procedure");
            }
            catch (Exception ex)
            {
                TLogger.Error("VOIP: {0}", ex.Message);
            }
        }

        void EventDispatcher_ringerEvent(object sender, GenericDataArgs<EventDispatcher.Message<EventDispatcher.Enum_RingerCrossThreadMessage>> e)
        {
            var _number = e.Data.Argument as String;
            // Any other ringer message type is ignored.
            switch (e.Data.MessageType)
            {
                case EventDispatcher.Enum_RingerCrossThreadMessage.CALL_A_NUMBER:
                    TLogger.Info("Requested ring for {0}", _number);
                    MakeACall(_number);
                    break;
                case EventDispatcher.Enum_RingerCrossThreadMessage.CLOSE_CALL_BY_NUMBER:
                    TLogger.Info("Requested ring STOP for number {0}",e.Data.Argument);
                    closeSessionByNumber(_number);
                    break;
            }
        }

        private void MakeACall(String number)
        {
            // check for number validity
            if (number.Any(x => x <'0' || x > '9'))
            {
                TLogger.Warn("Ring not usable because {0} is not a phone number", number);
                return;
            }

            // The limit counts every session in CallList, including incoming ones not yet
            // released.
            if (CallManager.CallList.Count < Constants.c_VOIP_MAX_CALLS)
            {
                TLogger.Info("Ring request for {0}", number);

                // Only one call per number. A duplicate request is reported to the service as
                // VOIP__CALL_ALREADY_EXISTENT and dropped.
                var session = SearchExistentSessionByNumber(number);
                if (session != null)
                {
                    // already in progress for this number
                    TLogger.Warn("Call to {0} already exists - request aborted", number);
                    EventDispatcher.LoadMessageForService(this, EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__CALL_ALREADY_EXISTENT, number);
                    return;
                }

                Int32 _tmpSession= CallManager.CreateSimpleOutboundCall(number);
                TLogger.Info("Call session for {0}: {1}", number, _tmpSession);

                // A negative session id is treated as no call created, so no timeout is started
                // for it.
                if (_tmpSession >= 0)
                {
                    AddTimer(number);
                }


                EventDispatcher.LoadMessageForService(this, EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__CALL_RING_REQUESTED, number);
            }
            else
            {
                // no VoIP seats...retry again to process this call
                TLogger.Info("No VoIP slot avaiable, waiting next turn");
                // When the call limit is reached, the same number is posted again as a new
                // CALL_A_NUMBER message and retried when it is delivered. No delay or retry limit
                // is applied here.
                EventDispatcher.LoadMessageForRinger(this, EventDispatcher.Enum_RingerCrossThreadMessage.CALL_A_NUMBER, number);

            }
        }

        void Instance_AccountStateChanged(int accountId, int accState)
        {
            TLogger.Info("Voip account state changed to {0}", accState);
            // Every branch below overwrites this initial value.
            EventDispatcher.Enum_ServiceCrossThreadMessage _msg = EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__ACCOUNT_OK;
            // accState is read as a SIP status code. For example, 200 gives OK, 408 gives ERROR,
            // and 100, 302 or the initial RegState of 0 give REGISTERING.
            if (accState >= 400)
                _msg = EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__ACCOUNT_ERROR;        // error
            else if (accState >= 300 || accState < 200)
                _msg = EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__ACCOUNT_REGISTERING;  // trying to be okay
            else
                _msg = EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__ACCOUNT_OK;           // clear as crystal

            EventDispatcher.LoadMessageForService(this, _msg, null);
        }

        private void CallManager_CallStateRefresh(int sessionId)
        {
            // Refreshes for sessions no longer in CallList are ignored.
            if (CallManager.CallList.ContainsKey(sessionId))
            {
                var session = CallManager.CallList[sessionId];
                TLogger.Info("Call state for {0}: {1}", sessionId, session.StateId);
                switch (session.StateId)
                {
                    case EStateId.NULL:
                        break;
                    // Ringing is only reported here. The hang-up is left to the timer started in
                    // MakeACall.
                    case EStateId.ALERTING:
                        TLogger.Info("{0} ringing... Close it in 10 seconds.", session.CallingNumber);
                        EventDispatcher.LoadMessageForService(this, EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__CALL_RING_OK, session.CallingNumber);
                        break;
                    case EStateId.IDLE:
                        break;
                    case EStateId.CONNECTING:
                        break;
                    // An answered call, whether active or on hold, is reported as an unattended
                    // answer and released at once.
                    case EStateId.ACTIVE:
                    case EStateId.HOLDING:
                        TLogger.Info("Closing active call with {0}", session.CallingNumber);
                        EventDispatcher.LoadMessageForService(this, EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__CALL_UNATTENDED_ANSWER, session.CallingNumber);
                        closeSessionByNumber(session.CallingNumber);
                        break;
                    case EStateId.INCOMING:
                        TLogger.Info("Closing incoming call from {0}", session.CallingNumber);
                        EventDispatcher.LoadMessageForService(this, EventDispatcher.Enum_ServiceCrossThreadMessage.VOIP__CALL_INCOMING_REJECTED, CallManager.CallList[sessionId].CallingNumber);
                        // The close looks the session up by number, so it releases the first
                        // session found with that calling number.
                        closeSessionByNumber(session.CallingNumber);
                        break;
                    case EStateId.RELEASED:
                        break;
                    case EStateId.TERMINATED:
                        TLogger.Info("Terminating call with {0}", session.CallingNumber);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Releases the first session with this number, if there is one, and always removes the
        /// number's timer, even when no session was found.
        /// </summary>
        private void closeSessionByNumber(String number)
        {
            TLogger.Info("Close session for number {0}", number);
            var sessionId = SearchExistentSessionByNumber(number);
            if (sessionId != null)
            {
                CallManager.OnUserRelease(sessionId.Value);
            }

            RemoveTimer(number);
        }

        /// <summary>
        /// Search by number if a dialog isn't already in progress.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private Int32? SearchExistentSessionByNumber(String number)
        {
            foreach (var callsession in CallManager.CallList)
            {
                if (callsession.Value.CallingNumber == number)
                    return callsession.Key;
            }
            return null;
        }

        void CallManager_IncomingCallNotification(int sessionId, string number, string info)
        {
            OnIncomingCall(sessionId, number, info);
        }

        #region private methods

        /// <summary>
        /// Every incoming call notification is released immediately, so the ringer never accepts
        /// inbound calls.
        /// </summary>
        private void OnIncomingCall(int sessionId, string number, string info)
        {
            TLogger.Info("Releasing incoming call from {0}", number);
            CallManager.OnUserRelease(sessionId);
        }

        #endregion

        /// <summary>
        /// Always reports true and does not depend on registration state or free call slots.
        /// </summary>
        public bool IsAvailable
        {
            get { return true; }
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                // Detaches from the static dispatcher and manager events and stops the pending
                // timers, then shuts down the shared CCallManager instance, which affects every
                // user of it. This runs only once.
                EventDispatcher.ringerEvent -= EventDispatcher_ringerEvent;
                pjsipRegistrar.Instance.AccountStateChanged -= Instance_AccountStateChanged;
                CallManager.CallStateRefresh -= CallManager_CallStateRefresh;
                CallManager.IncomingCallNotification -= CallManager_IncomingCallNotification;
                // The keys are copied with ToList because RemoveTimer removes entries, and
                // changing a Dictionary while enumerating it would throw.
                lock (timers)
                    foreach (var number in timers.Keys.ToList())
                        RemoveTimer(number);
                CallManager.Shutdown();
                isDisposed = true;
                GC.SuppressFinalize(this);
            }
        }

        private bool isDisposed = false;

        public void Dispose()
        {
            this.Dispose(true);
        }
        #endregion
    }
}
