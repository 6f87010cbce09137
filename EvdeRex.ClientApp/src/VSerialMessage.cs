using EvdeRex.Core;

namespace EvdeRex.ClientApp
{
    /// <summary>
    /// Byte positions in a message, in this order: a marker, two address bytes, a length byte, then
    /// up to 8 data bytes.
    /// </summary>
    enum Enum_TCPMessageComposition
    {
        ADDRESS_MARKER,
        ADDRESS_1,
        ADDRESS_2,
        DLC_DATA,
        DATA_1,
        DATA_2,
        DATA_3,
        DATA_4,
        DATA_5,
        DATA_6,
        DATA_7,
        DATA_8,
    }

    enum Enum_clientMode
    {
        /// <summary>
        /// The explicit values tie each member to a fixed number, so renumbering changes the
        /// meaning of any stored or transmitted value.
        /// </summary>
        TEST = 0,                   //Client not Communicating
        BRIDGED = 1,              //Client both Communicates in BUS and with P2P client using the backend bridge

        P2P = 2,
        BUS = 3,                     //Gateway mode
        BUS_LISTENER = 4,        //Listener client's message are multiplied on each client
        BUS_SPEAKER = 5,          //Client's message are broadcasted to all Listeners clients

        CALLED = 6,
        INCOMING_TCP_DIRECT = 7,
        OUTCOMING_TCP_DIRECT = 8,

        /// <summary>
        /// Sentinel for the member count; it is not a valid mode.
        /// </summary>
        __ENUM_MAX
    }

    enum Enum_clientState 
    {
        DISCONNECTED = 0,
        TRYING_CONNECTION_IN = 1,
        TRYING_CONNECTION_OUT = 2,
        WAITING = 3,
        CONNECTED_IN = 4,
        CONNECTING_REMOTE = 5,
        CONNECTED_OUT = 6,
        ONLINE = 7,
        __ENUM_MAX
    }

    /// <summary>
    /// Unlike the layout above, this one puts separate markers before the length byte and before
    /// the data bytes.
    /// </summary>
    enum Enum_serialMessageComposition
    {
        ADDRESS_MARKER,
        ADDRESS_1,
        ADDRESS_2,
        DLC_MARKER,
        DLC_DATA,
        DATA_MARKER,
        DATA_1,
        DATA_2,
        DATA_3,
        DATA_4,
        DATA_5,
        DATA_6,
        DATA_7,
        DATA_8,
        /// <summary>
        /// Equals the number of positions, which is 14.
        /// </summary>
        __ENUM_MAX
    }
}
