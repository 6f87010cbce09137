/*
 * Status and error codes for a remote session: values 0 to 3 are connection states and values 4 to
 * 7 are errors.
 */
using EvdeRex.Core;
using Talribex.T_Tools;
using Talribex.T_Controls;
using EvdeRex.ClientApp;


namespace EvdeRex.ClientApp.Remote
{
    enum EvdeRex_RemoteResponse
    {
        STATUS_CONNECTING_SERVER=0,
        STATUS_WAITING_REMOTE=1,
        STATUS_ONLINE=2,
        STATUS_DISCONNECTED=3,
        ERROR_GENERIC=4,
        ERROR_WRONG_PARAMETERS=5,
        ERROR_SERVER_CONNECTION=6,
        ERROR_SERIAL=7,
    }
}
