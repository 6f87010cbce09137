/*
 * Defines the status messages an update check reports and the update channel kinds: none, stable
 * and prerelease.
 */
using System.Security.Cryptography;

namespace EvdeRex.Core.Update
{
    public enum Enum_updateMessage
    {
        SEARCHING = 0,
        ERROR,
        DOWNLOADING,
        DONE,
        ABORTED,
        NETWORK_ERROR,
        UPDATE_FOUND,
        NO_UPDATE_AVAILABLE,
    }

    public enum Enum_updateType
    {
        NO_UPDATE = 0,
        STABLE,
        PRERELEASE,
    }
}
