/*
 * Keeps one process-wide table of settings, keyed by Enum_EvdeRex_settings, and backs it with
 * values under HKEY_LOCAL_MACHINE\SOFTWARE\VALTATRO\VnD. The static constructor first fills every
 * slot with an empty string. Init then overwrites only the group of settings that suits the chosen
 * mode, reading each value through LoadFromRegistry and Read. Callers read values back through
 * GetVal_int, GetVal_bool and GetVal<T>, which convert the stored object, often a registry string,
 * on every call. Save updates the table and can also write the value's string form back through
 * SaveOnRegistry and Write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO.Ports;

namespace EvdeRex.Core
{
    public static class GeneralSettings
    {
        #region Settings
        /// <summary>
        /// Init loads a different group of settings for each mode. SERVER and MANAGER load the same
        /// group, and __ENUM_MAX matches no case, so it loads nothing.
        /// </summary>
        public enum Enum_EvdeRex_settingsInitMode
        {
            SERVER = 0,
            MONITOR = 1,
            PC_CLIENT = 2,
            MANAGER = 3,
            __ENUM_MAX
        }

        /// <summary>
        /// The static constructor walks from SERVER_SETTINGS__URI up to __ENUM_MAX by incrementing,
        /// so members must stay contiguous from 0 with __ENUM_MAX last. Each member's ToString() is
        /// also its registry value name, so renaming a member changes which registry value it reads
        /// and writes.
        /// </summary>
        public enum Enum_EvdeRex_settings
        {
            // SERVER
            SERVER_SETTINGS__URI = 0,
            SERVER_SETTINGS__CLIENT_PORT,
            SERVER_SETTINGS__CONSOLE_PORT,
            SERVER_SETTINGS__CLIENT_PASSWORD,
            SERVER_SETTINGS__CONSOLE_PASSWORD,
            SERVER_SETTINGS__WELCOME_MSG,
            SERVER_SETTINGS__P2P_LIFETIME,
            SERVER_SETTINGS__USE_CONNECTION_DEATH_TIMER,
            SERVER_SETTINGS__DATA_CONNECTTION_DEATH_TIMEOUT,

            SERVER_SETTINGS__VOIP_PHONE_NUMBER,
            SERVER_SETTINGS__VOIP_USERNAME,
            SERVER_SETTINGS__VOIP_PASSWORD,
            SERVER_SETTINGS__VOIP_HOSTNAME,
            SERVER_SETTINGS__VOIP_DOMAINNAME,
            SERVER_SETTINGS__VOIP_PROXY,

            SERVER_SETTINGS__SECURITY_FILTER_1__USE_GLOBAL_AUTHENTICATION,
            SERVER_SETTINGS__SECURITY_FILTER_2__USE_24BYTE_CODE_CHECK,
            SERVER_SETTINGS__SECURITY_FILTER_3__USE_CUSTOM_CLIENT_FILTER,
            SERVER_SETTINGS__SECURITY_FILTER_4__USE_CUSTOM_CLIENT_FILTER_MODE_AS_BLOCK,
            SERVER_SETTINGS__SECURITY_FILTER_5__GRANT_CONNECTION_TO_AUTOWHITELIST_DEVICE_ONLY,

            SERVER_SETTINGS__MYSQL_SERVER,
            SERVER_SETTINGS__MYSQL_USERNAME,
            SERVER_SETTINGS__MYSQL_PASSWORD,
            SERVER_SETTINGS__GSM_PORT,
            SERVER_SETTINGS__GSM_SPEED,
            // MONITOR
            MONITOR__SERVER_URI,
            MONITOR__CONSOLE_PORT,
            MONITOR__CONSOLE_PASSWORD,
            MONITOR__CUSTOMER_CODE,
            // CLIENT
            CLIENT__SERVER_URI,
            CLIENT__SERVER_DATA_PORT,
            CLIENT__SERVER_DATA_PASSWORD,
            CLIENT__LOCAL_IP,
            CLIENT__LOCAL_ID,
            CLIENT__LOCAL_PASSWORD,
            CLIENT__CUSTOMER_CODE,
            CLIENT__COM__NAME,
            CLIENT__COM__SPEED,
            CLIENT__COM__STOPBIT,
            CLIENT__COM__DATABITS,
            CLIENT__COM__HANDSHAKE,
            CLIENT__COM__PARITY,
            CLIENT__COM__WRITETIMEOUT,
            CLIENT__INTERFACE_MODE,
            CLIENT__ACTUAL_CUSTOMER,
            CLIENT__TCP_MONITOR_PASSWORD,
            __ENUM_MAX
        }

        /// <summary>
        /// CLIENT__INTERFACE_MODE gets the int 1 (RS232) as its default.
        /// GetVal&lt;Enum_InterfaceMode&gt; parses its string form, and Enum.Parse accepts either
        /// "1" or "RS232".
        /// </summary>
        public enum Enum_InterfaceMode
        {
            CAN = 0,
            RS232 = 1,
            RS485 = 2,
            __ENUM_MAX
        }

        public enum Enum_EvdeRex_IpFilterMode
        {
            BLOCK_LISTED = 0, // black list, permit all except those recorded in the black list
            ALLOW_LISTED = 1, // white list, block all except those recorded in the white list
            __ENUM_MAX
        }
        #endregion /////////////////////////////////////////////////////////////////////

        #region Binary conversion
        /// <summary>
        /// Accepts anything Convert.ToInt32 can handle: zero gives false and any other value gives
        /// true, so 5 gives true. A string such as "True" throws FormatException, because
        /// Convert.ToInt32 parses only numeric strings.
        /// </summary>
        public static bool ToBool<T>(T value)
        {
            return (Convert.ToInt32(value) == 0 ? false : true);
        }
        #endregion ///////////////////////////////////////////////////////////////////////////

        #region Local parameters management

        /// <summary>
        /// One table slot. It pairs the expected type from TypeConversion with the raw value, which
        /// may still be a registry string.
        /// </summary>
        private class Info_setting
        {
            private Type _type = typeof(object);
            private object _value;
            public Type Type { get { return _type; } }
            public object Value { get { return _value; } set { _value = value; } }

            public Info_setting(Type t, object val)
            {
                _type = t;
                _value = val;
            }
        }

        /// <summary>
        /// Keyed by every Enum_EvdeRex_settings member. It is never shrunk, so indexing it cannot
        /// throw KeyNotFoundException.
        /// </summary>
        static Dictionary<Enum_EvdeRex_settings, Info_setting> SettingsDB;
        /// <summary>
        /// Holds the path segments below HKEY_LOCAL_MACHINE and stays null until Init runs. Read
        /// and Write loop over it, so calling Save with memoryOnly false before Init throws
        /// NullReferenceException.
        /// </summary>
        static string[] usingRegistry = null;

        //init locales params
        static GeneralSettings()
        {
            // init default types
            SettingsDB = new Dictionary<Enum_EvdeRex_settings, Info_setting>();
            // per ogni setting
            for (Enum_EvdeRex_settings i = Enum_EvdeRex_settings.SERVER_SETTINGS__URI; i < Enum_EvdeRex_settings.__ENUM_MAX; i++)
            {
                // Every slot starts as an empty string, whatever its declared type. Reading a
                // setting that Init did not load therefore fails on conversion: GetVal_int on a
                // monitor setting in SERVER mode calls Convert.ToInt32(String.Empty), which throws
                // FormatException, while GetVal<String> returns "".
                Type t = TypeConversion(i);
                SettingsDB.Add(i, new Info_setting(t, String.Empty));
            }
        }

        public static void Init(Enum_EvdeRex_settingsInitMode mode)
        {
            try
            {
                // Must come before any LoadFromRegistry call, because Read walks this array to
                // find the key.
                usingRegistry = Constants.c_REGISTRYLOCATION;

                switch (mode)
                {
                    case Enum_EvdeRex_settingsInitMode.SERVER:
                    case Enum_EvdeRex_settingsInitMode.MANAGER:
                        // MANAGER opens the key path in write mode, creating missing keys and
                        // storing the defaults given below. SERVER opens it read-only, and the
                        // read-only branch of Read ignores defaultValue, so on the server a value
                        // missing from the registry loads as null instead of its default;
                        // GetVal_int then yields 0 for it.
                        Enum_EvdeRex_registerAccessMode reg = ((mode == Enum_EvdeRex_settingsInitMode.MANAGER) ? Enum_EvdeRex_registerAccessMode.WRITE : Enum_EvdeRex_registerAccessMode.READONLY);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__URI, reg, "localhost");
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__CLIENT_PORT, reg, 55066);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__CONSOLE_PORT, reg, 55060);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__CLIENT_PASSWORD, reg, "1234");
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__CONSOLE_PASSWORD, reg, "admin");
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__WELCOME_MSG, reg, "Welcome to EvdeRex server");
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__P2P_LIFETIME, reg, 20);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__DATA_CONNECTTION_DEATH_TIMEOUT, reg, 60);

                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__SECURITY_FILTER_1__USE_GLOBAL_AUTHENTICATION, reg, true);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__SECURITY_FILTER_2__USE_24BYTE_CODE_CHECK, reg, false);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__SECURITY_FILTER_3__USE_CUSTOM_CLIENT_FILTER, reg, false);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__SECURITY_FILTER_4__USE_CUSTOM_CLIENT_FILTER_MODE_AS_BLOCK, reg, false);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__SECURITY_FILTER_5__GRANT_CONNECTION_TO_AUTOWHITELIST_DEVICE_ONLY, reg, true);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__USE_CONNECTION_DEATH_TIMER, reg, true);

                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_PHONE_NUMBER, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_USERNAME, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_PASSWORD, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_DOMAINNAME, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_HOSTNAME, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_PROXY, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__MYSQL_PASSWORD, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__MYSQL_SERVER, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__MYSQL_USERNAME, reg, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__GSM_PORT, reg, "COM1");
                        LoadFromRegistry(Enum_EvdeRex_settings.SERVER_SETTINGS__GSM_SPEED, reg, 115200);

                        break;

                    case Enum_EvdeRex_settingsInitMode.MONITOR:
                        LoadFromRegistry(Enum_EvdeRex_settings.MONITOR__SERVER_URI, Enum_EvdeRex_registerAccessMode.WRITE, "localhost");
                        LoadFromRegistry(Enum_EvdeRex_settings.MONITOR__CONSOLE_PORT, Enum_EvdeRex_registerAccessMode.WRITE, 55060);
                        LoadFromRegistry(Enum_EvdeRex_settings.MONITOR__CONSOLE_PASSWORD, Enum_EvdeRex_registerAccessMode.WRITE, "admin");
						LoadFromRegistry(Enum_EvdeRex_settings.MONITOR__CUSTOMER_CODE, Enum_EvdeRex_registerAccessMode.WRITE, "");
                        break;

                    case Enum_EvdeRex_settingsInitMode.PC_CLIENT:
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__SERVER_URI, Enum_EvdeRex_registerAccessMode.WRITE, Constants.SERVER_URL);
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT, Enum_EvdeRex_registerAccessMode.WRITE, 55066);
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PASSWORD, Enum_EvdeRex_registerAccessMode.WRITE, "1234");

                        // The random ID is only used when the registry has no stored value. Once
                        // written it persists, so later runs read back the stored ID, even though
                        // a new Random value is still built on each call.
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__LOCAL_ID, Enum_EvdeRex_registerAccessMode.WRITE, String.Format("RPC_{0}", new Random().Next()));
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__LOCAL_IP, Enum_EvdeRex_registerAccessMode.WRITE, "127.0.0.1");
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__LOCAL_PASSWORD, Enum_EvdeRex_registerAccessMode.WRITE, "12345678");

                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__CUSTOMER_CODE, Enum_EvdeRex_registerAccessMode.WRITE, "000000000000");

                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__COM__NAME, Enum_EvdeRex_registerAccessMode.WRITE, "COM1");
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__COM__SPEED, Enum_EvdeRex_registerAccessMode.WRITE, 115200);
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__COM__STOPBIT, Enum_EvdeRex_registerAccessMode.WRITE, 1);
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__COM__DATABITS, Enum_EvdeRex_registerAccessMode.WRITE, 8);
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__COM__HANDSHAKE, Enum_EvdeRex_registerAccessMode.WRITE, "None");
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__COM__PARITY, Enum_EvdeRex_registerAccessMode.WRITE, "None");
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__COM__WRITETIMEOUT, Enum_EvdeRex_registerAccessMode.WRITE, 250);
                        
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE, Enum_EvdeRex_registerAccessMode.WRITE, (int)Enum_InterfaceMode.RS232);
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__ACTUAL_CUSTOMER, Enum_EvdeRex_registerAccessMode.WRITE, String.Empty);
                        LoadFromRegistry(Enum_EvdeRex_settings.CLIENT__TCP_MONITOR_PASSWORD, Enum_EvdeRex_registerAccessMode.WRITE, "<TCP_MONITOR_PASSWORD>");
                        break;
                }
            }
            catch (Exception e)
            {
                // Any registry exception, for example UnauthorizedAccessException when creating
                // keys under HKEY_LOCAL_MACHINE without sufficient rights, is rethrown as a plain
                // Exception carrying only the original message.
                throw new Exception(String.Format("Settings error on registry: {0}", e.Message));
            }
        }

        // get object type
        private static Type TypeConversion(Enum_EvdeRex_settings type)
        {
            // The type returned here is stored in each Info_setting, but the getters below convert
            // by the caller's T and do not read it. Members not listed here, such as the five
            // security filter flags, CLIENT__COM__WRITETIMEOUT and CLIENT__TCP_MONITOR_PASSWORD,
            // fall to Object.
            switch (type)
            {
                case Enum_EvdeRex_settings.SERVER_SETTINGS__URI:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__CLIENT_PASSWORD:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__CONSOLE_PASSWORD:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__WELCOME_MSG:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_PHONE_NUMBER:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_USERNAME:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_PASSWORD:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_HOSTNAME:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_DOMAINNAME:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__VOIP_PROXY:
				case Enum_EvdeRex_settings.SERVER_SETTINGS__MYSQL_SERVER:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__MYSQL_USERNAME:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__MYSQL_PASSWORD:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__GSM_PORT:
                case Enum_EvdeRex_settings.MONITOR__SERVER_URI:
                case Enum_EvdeRex_settings.MONITOR__CONSOLE_PASSWORD:
				case Enum_EvdeRex_settings.MONITOR__CUSTOMER_CODE:
                case Enum_EvdeRex_settings.CLIENT__SERVER_URI:
                case Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PASSWORD:
                case Enum_EvdeRex_settings.CLIENT__LOCAL_IP:
                case Enum_EvdeRex_settings.CLIENT__LOCAL_ID:
                case Enum_EvdeRex_settings.CLIENT__LOCAL_PASSWORD:
                case Enum_EvdeRex_settings.CLIENT__CUSTOMER_CODE:
                case Enum_EvdeRex_settings.CLIENT__COM__NAME:
                case Enum_EvdeRex_settings.CLIENT__COM__SPEED:
                    return typeof(String);
                    
                case Enum_EvdeRex_settings.SERVER_SETTINGS__CLIENT_PORT:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__CONSOLE_PORT:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__P2P_LIFETIME:
				case Enum_EvdeRex_settings.SERVER_SETTINGS__DATA_CONNECTTION_DEATH_TIMEOUT:
                case Enum_EvdeRex_settings.MONITOR__CONSOLE_PORT:
                case Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT:
				case Enum_EvdeRex_settings.CLIENT__COM__DATABITS:
                    return typeof(Int32);

                case Enum_EvdeRex_settings.SERVER_SETTINGS__USE_CONNECTION_DEATH_TIMER:
                case Enum_EvdeRex_settings.SERVER_SETTINGS__GSM_SPEED:
                    return typeof(Boolean);

                case Enum_EvdeRex_settings.CLIENT__COM__STOPBIT:
                    return typeof(StopBits);

                case Enum_EvdeRex_settings.CLIENT__COM__HANDSHAKE:
                    return typeof(Handshake);

                case Enum_EvdeRex_settings.CLIENT__COM__PARITY:
                    return typeof(Parity);

                case Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE:
                    return typeof(Enum_InterfaceMode);

                default:
                    return typeof(Object);
            }
        }

        // save settings
        public static void Save(Enum_EvdeRex_settings id, object val, bool memoryOnly = false)
        {
            // save in the memory dictionary
            SaveInMemory(id, val);
            // With memoryOnly true the change lasts only for this process, because the next Init
            // reloads the slot from the registry. The object is kept as given in memory, but the
            // registry receives val.ToString(), so true is stored as "True".
            if (!memoryOnly)
            {
                SaveOnRegistry(id, val);
            }
        }

        // get settings int val
        public static int GetVal_int(Enum_EvdeRex_settings id)
        {
            // Works both for boxed ints and for numeric strings: a default of 55066 read back from
            // the registry is an int, while a value saved through Save reads back as "55066", and
            // Convert.ToInt32 parses it. A null slot, such as a value missing in read-only mode,
            // gives 0.
            return Convert.ToInt32(SettingsDB[id].Value);
        }
        // get settings bool val
        public static bool GetVal_bool(Enum_EvdeRex_settings id)
        {
            // Convert.ToBoolean accepts a bool, the strings "True" and "False" in any letter case,
            // and numbers, where any nonzero number is true. A numeric string such as "1" throws
            // FormatException. Bool defaults reach the registry through SetValue as the strings
            // "True" or "False", so they read back correctly here.
            return Convert.ToBoolean(SettingsDB[id].Value);
        }
        // get settings T val
        public static T GetVal<T>(Enum_EvdeRex_settings id)
        {
            // Only String and the listed enum types are converted from the stored text. Any other
            // T gets a direct unboxing cast, so GetVal<int> on a slot holding the string "55066"
            // throws InvalidCastException; use GetVal_int for such slots. The String branch calls
            // ToString on the value, so a null slot throws NullReferenceException.
            if (typeof(T) == typeof(String))
            {
                return (T)Convert.ChangeType(SettingsDB[id].Value.ToString(), typeof(T));
            }
            else if (typeof(T) == typeof(Enum_InterfaceMode))
            {
                // Enum.Parse accepts either a member name or a numeric string, so both "RS232" and
                // "1" give Enum_InterfaceMode.RS232.
                return (T)Enum.Parse(typeof(Enum_InterfaceMode), SettingsDB[id].Value.ToString());
            }
            else if (typeof(T) == typeof(Parity))
            {
                return (T)Enum.Parse(typeof(Parity), SettingsDB[id].Value.ToString());
            }
            else if (typeof(T) == typeof(Handshake))
            {
                return (T)Enum.Parse(typeof(Handshake), SettingsDB[id].Value.ToString());
            }
            else if (typeof(T) == typeof(StopBits))
            {
                // The client default of the int 1 becomes "1" here and parses to StopBits.One,
                // whose underlying value is 1.
                return (T)Enum.Parse(typeof(StopBits), SettingsDB[id].Value.ToString());
            }
            else if (typeof(T) == typeof(SerialData))
            {
                return (T)Enum.Parse(typeof(SerialData), SettingsDB[id].Value.ToString());
            }
            return (T)SettingsDB[id].Value;
        }

        // save in memory dictionary
        private static void SaveInMemory(Enum_EvdeRex_settings id, Object val)
        {
            // No key check is needed, because the static constructor added every member and
            // nothing removes entries.
            SettingsDB[id].Value = val;
        }

        private enum Enum_EvdeRex_registerAccessMode
        {
            READONLY = 0,
            WRITE = 1
        }

        // load settings from registry
        private static void LoadFromRegistry(Enum_EvdeRex_settings id, Enum_EvdeRex_registerAccessMode writePermission = Enum_EvdeRex_registerAccessMode.READONLY, Object defaultValue = null)
        {
            // Replaces the whole slot, recomputing its type from TypeConversion, instead of
            // changing only the value of the existing Info_setting.
            Object val = Read(writePermission, id.ToString(), defaultValue);
            Info_setting i = new Info_setting(TypeConversion(id), val);
            SettingsDB[id] = i;
        }

        private static void SaveOnRegistry(Enum_EvdeRex_settings type, Object val)
        {
            // Values always go to the registry as strings, so an int saved here reads back later
            // as text. A null val was already stored in memory by Save, but throws
            // NullReferenceException at ToString before the registry write.
            Write(
                type.ToString(),
                val.ToString()
            );
        }

        #region registry key managing

        // read value from any local registry key (if it doesn't exist, make it!!)
        private static Object Read(Enum_EvdeRex_registerAccessMode writePermission, String keyName, Object defaultValue)
        {
            // from root
            Microsoft.Win32.RegistryKey subKey = Registry.LocalMachine;

            // find or create recursively; each parent key is closed once its child is open
            foreach (String s in usingRegistry)
            {
                Microsoft.Win32.RegistryKey parent = subKey;
                // Write mode creates any missing segment. Read-only mode opens existing segments
                // only: after the first missing one, subKey becomes null and every later step is
                // skipped by the null-conditional operators.
                if (writePermission == Enum_EvdeRex_registerAccessMode.WRITE)
                {
                    subKey = subKey.CreateSubKey(s);
                }
                else
                {
                    // A missing key (first run) leaves null, so its values read as null.
                    subKey = subKey?.OpenSubKey(s);
                }
                // The parent is closed only after its child has been opened from it, which keeps
                // the child handle usable while each intermediate handle is released.
                parent?.Close();
            }
            // Every WRITE call in Init passes a non-null default, so all of them take this branch.
            // A WRITE call with a null default would fall to the read branch, which creates the
            // key path but no value.
            if (writePermission == Enum_EvdeRex_registerAccessMode.WRITE && defaultValue != null)
            {
                // GetValue returns the stored value if there is one, otherwise the default, and
                // SetValue writes it back. On a client's first run, for example,
                // CLIENT__SERVER_DATA_PORT is stored as 55066; on later runs the existing value is
                // rewritten unchanged.
                Object v = subKey.GetValue(keyName, defaultValue);
                subKey.SetValue(keyName, v);
                subKey.Close();
                return v;
            }
            else
            {
                // Returns null when the key path or the value is missing; in this branch
                // defaultValue is ignored.
                Object v = subKey?.GetValue(keyName);
                subKey?.Close();
                return v;
            }
        }
        // write value to local registry key (if it doesn't exist, make it!!)
        private static void Write(String keyName, String value)
        {
            // from root
            Microsoft.Win32.RegistryKey subKey = Registry.LocalMachine;
            // set or create recursively
            foreach (String s in usingRegistry)
            {
                Microsoft.Win32.RegistryKey parent = subKey;
                // Always uses CreateSubKey, so saving needs write access to HKEY_LOCAL_MACHINE in
                // every mode, even in SERVER mode where Init opened the keys read-only.
                subKey = subKey.CreateSubKey(s);
                parent.Close();
            }
            subKey.SetValue(keyName, value);
            subKey.Close();
        }

        #endregion /////////////////////////////////////////////////////////////////

        #endregion /////////////////////////////////////////////////////////////////////////////
    }
}
