// Stand-in for the Sipek SIP softphone SDK (over pjsip), which no package registry serves. It has
// only the members the VoIP ringer calls. There is no SIP network here: a created call goes
// straight to ALERTING (the callee's phone rings), every state change raises CallStateRefresh, a
// released call leaves CallList, and registering an account reports trying (100) then OK (200),
// or not found (404) when no host is configured.
using System.Collections.Generic;
using System.Linq;
using Sipek.Common.CallControl;

namespace Sipek.Common
{
    public delegate void DCallStateRefresh(int sessionId);
    public delegate void DIncomingCallNotification(int sessionId, string number, string info);
    public delegate void DAccountStateChanged(int accountId, int accState);

    public enum EStateId
    {
        NULL,
        IDLE,
        CONNECTING,
        ALERTING,
        ACTIVE,
        RELEASED,
        INCOMING,
        HOLDING,
        TERMINATED
    }

    public class AccountConfig
    {
        public string AccountName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public string HostName { get; set; }
        public string Id { get; set; }
        public string DomainName { get; set; }
        public int Index { get; set; }
        public string ProxyAddress { get; set; }
        public int RegState { get; set; }
    }

    public class PhoneConfig
    {
        public AccountConfig Account { get; private set; }

        public PhoneConfig(AccountConfig account)
        {
            Account = account;
        }
    }
}

namespace Sipek.Common.CallControl
{
    /// <summary>
    /// One call: its number and state; a new state is announced by CallStateRefresh.
    /// </summary>
    public class IStateMachine
    {
        private readonly CCallManager manager;
        private EStateId state;

        internal IStateMachine(CCallManager manager, int session, string number, EStateId state)
        {
            this.manager = manager;
            Session = session;
            CallingNumber = number;
            this.state = state;
        }

        public int Session { get; private set; }
        public string CallingNumber { get; private set; }

        public EStateId StateId
        {
            get { return state; }
            set
            {
                state = value;
                manager.RaiseCallStateRefresh(Session);
            }
        }
    }

    public class CCallManager
    {
        private static readonly CCallManager instance = new CCallManager();
        private readonly Dictionary<int, IStateMachine> calls = new Dictionary<int, IStateMachine>();
        private int nextSession;
        private bool initialized;

        public static CCallManager Instance { get { return instance; } }

        public event DCallStateRefresh CallStateRefresh;
        public event DIncomingCallNotification IncomingCallNotification;

        /// <summary>
        /// A copy of the calls in progress, by session id.
        /// </summary>
        public Dictionary<int, IStateMachine> CallList
        {
            get { lock (calls) return new Dictionary<int, IStateMachine>(calls); }
        }

        public Sipek.Sip.pjsipStackProxy StackProxy { get; set; }
        public PhoneConfig Config { get; set; }

        public void Initialize(Sipek.Sip.pjsipStackProxy stackProxy)
        {
            StackProxy = stackProxy;
            initialized = true;
        }

        /// <summary>
        /// Calls number; the session id, or -1 when the manager is not initialized.
        /// </summary>
        public int CreateSimpleOutboundCall(string number)
        {
            if (!initialized)
                return -1;
            IStateMachine call;
            lock (calls)
            {
                call = new IStateMachine(this, nextSession++, number, EStateId.CONNECTING);
                calls.Add(call.Session, call);
            }
            call.StateId = EStateId.ALERTING;
            return call.Session;
        }

        /// <summary>
        /// The network side: an incoming call from number enters the INCOMING state, then is
        /// announced if nobody released it.
        /// </summary>
        public int OnIncomingCall(string number, string info)
        {
            IStateMachine call;
            lock (calls)
            {
                call = new IStateMachine(this, nextSession++, number, EStateId.NULL);
                calls.Add(call.Session, call);
            }
            call.StateId = EStateId.INCOMING;
            if (CallList.ContainsKey(call.Session))
                IncomingCallNotification?.Invoke(call.Session, number, info);
            return call.Session;
        }

        public void OnUserRelease(int session)
        {
            IStateMachine call;
            lock (calls)
            {
                if (!calls.TryGetValue(session, out call))
                    return;
                calls.Remove(session);
            }
            call.StateId = EStateId.RELEASED;
        }

        /// <summary>
        /// Releases every call; the manager must be initialized again before calling.
        /// </summary>
        public void Shutdown()
        {
            foreach (var session in CallList.Keys.ToList())
                OnUserRelease(session);
            initialized = false;
        }

        internal void RaiseCallStateRefresh(int session)
        {
            CallStateRefresh?.Invoke(session);
        }
    }
}

namespace Sipek.Sip
{
    public class pjsipStackProxy
    {
        private static readonly pjsipStackProxy instance = new pjsipStackProxy();
        public static pjsipStackProxy Instance { get { return instance; } }
        public Sipek.Common.PhoneConfig Config { get; set; }
    }

    public class pjsipRegistrar
    {
        private static readonly pjsipRegistrar instance = new pjsipRegistrar();
        public static pjsipRegistrar Instance { get { return instance; } }
        public Sipek.Common.PhoneConfig Config { get; set; }
        public event Sipek.Common.DAccountStateChanged AccountStateChanged;

        /// <summary>
        /// Registers the configured account: 100 (trying), then 200 (OK); 404 without a host.
        /// </summary>
        public void registerAccounts()
        {
            var account = Config.Account;
            if (string.IsNullOrEmpty(account.HostName))
            {
                account.RegState = 404;
                AccountStateChanged?.Invoke(account.Index, account.RegState);
                return;
            }
            account.RegState = 100;
            AccountStateChanged?.Invoke(account.Index, account.RegState);
            account.RegState = 200;
            AccountStateChanged?.Invoke(account.Index, account.RegState);
        }
    }
}
