using System;
using System.Linq;
using EvdeRex.Core;
using EvdeRex.PhoneNumberValidator;
using Microsoft.Win32;
using Xunit;
using static EvdeRex.Core.GeneralSettings;
using Repo = EvdeRex.TalribexRepository.TalribexRepository;

namespace EvdeRex.Tests
{
    public class CommandCodeTests
    {
        [Fact]
        public void ConsoleCodesRoundTripAndUnknownDecodesToUnknown()
        {
            // The loop walks every integer value from CODE up to the __ENUM_MAX sentinel, so each
            // code added before the sentinel must encode to a string that decodes back to itself.
            for (var c = Enum_EvdeRex_CommandConsoleToServiceCode.CODE; c < Enum_EvdeRex_CommandConsoleToServiceCode.__ENUM_MAX; c++)
                Assert.Equal(c, EvdeRex_ConsoleCommands.EvdeRex_DecodeCommandToServiceString(EvdeRex_ConsoleCommands.EvdeRex_GetCommandToServiceString(c)));
            for (var c = Enum_EvdeRex_CommandServiceToConsoleCode.HELO; c < Enum_EvdeRex_CommandServiceToConsoleCode.__ENUM_MAX; c++)
                Assert.Equal(c, EvdeRex_ConsoleCommands.EvdeRex_DecodeCommandToConsoleString(EvdeRex_ConsoleCommands.EvdeRex_GetCommandToConsoleString(c)));
            // Text matching no code decodes to UNKNOWN instead of throwing.
            Assert.Equal(Enum_EvdeRex_CommandConsoleToServiceCode.UNKNOWN, EvdeRex_ConsoleCommands.EvdeRex_DecodeCommandToServiceString("nonsense"));
        }

        [Fact]
        public void SmsCodesRoundTrip()
        {
            for (var c = Enum_EvdeRex_CommandSMSClientToServiceCode.PASSWORD; c < Enum_EvdeRex_CommandSMSClientToServiceCode.__ENUM_MAX; c++)
                Assert.Equal(c, EvdeRex_SMSClientCommands.EvdeRex_DecodeCommandToServiceString(EvdeRex_SMSClientCommands.EvdeRex_GetCommandToServiceString(c)));
            for (var c = Enum_EvdeRex_CommandServiceToSMSClientCode.HELO; c < Enum_EvdeRex_CommandServiceToSMSClientCode.__ENUM_MAX; c++)
                Assert.Equal(c, EvdeRex_SMSClientCommands.EvdeRex_DecodeCommandToSMSClientString(EvdeRex_SMSClientCommands.EvdeRex_GetCommandToSMSClientString(c)));
        }

        [Fact]
        public void ConsoleParsersNeedExactlyOneSeparator()
        {
            var helo = EvdeRex_ConsoleCommands.EvdeRex_GetCommandToConsoleString(Enum_EvdeRex_CommandServiceToConsoleCode.HELO);
            // Console messages are the code, one '&' and the data; a second '&' makes the whole
            // message UNKNOWN with null Data.
            var ok = new ReceivedDataToConsoleArgs(helo + "&payload");
            Assert.Equal(Enum_EvdeRex_CommandServiceToConsoleCode.HELO, ok.Command);
            Assert.Equal("payload", ok.Data);
            var bad = new ReceivedDataToConsoleArgs(helo + "&a&b");
            Assert.Equal(Enum_EvdeRex_CommandServiceToConsoleCode.UNKNOWN, bad.Command);
            Assert.Null(bad.Data);

            var code = EvdeRex_ConsoleCommands.EvdeRex_GetCommandToServiceString(Enum_EvdeRex_CommandConsoleToServiceCode.PASSWORD);
            var sender = new object();
            var toService = new ReceivedDataConsoleToServiceArgs(sender, code + "&secret");
            Assert.Equal(Enum_EvdeRex_CommandConsoleToServiceCode.PASSWORD, toService.Command);
            Assert.Same(sender, toService.SenderConsole);
            // The code alone, with no '&', is not accepted either.
            Assert.Equal(Enum_EvdeRex_CommandConsoleToServiceCode.UNKNOWN, new ReceivedDataConsoleToServiceArgs(sender, code).Command);
        }

        [Fact]
        public void SmsParsersSplitCommandAndArguments()
        {
            var sent = EvdeRex_SMSClientCommands.EvdeRex_GetCommandToSMSClientString(Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_SENT);
            // 'û' separates the code from the arguments and 'ú' separates the arguments; a leading
            // 'û' is tolerated, and an empty argument between two 'ú' is kept as "".
            var args = new ReceivedDataToSMSClientArgs("û" + sent + "ûaúúb");
            Assert.Equal(Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_SENT, args.Command);
            Assert.Equal(new[] { "a", "", "b" }, args.Data);
            // A bare code is still a valid command, with null Data.
            var only = new ReceivedDataToSMSClientArgs(sent);
            Assert.Equal(Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_SENT, only.Command);
            Assert.Null(only.Data);
            // Two 'û' after the code make the message UNKNOWN.
            Assert.Equal(Enum_EvdeRex_CommandServiceToSMSClientCode.UNKNOWN, new ReceivedDataToSMSClientArgs(sent + "ûaûb").Command);

            var send = EvdeRex_SMSClientCommands.EvdeRex_GetCommandToServiceString(Enum_EvdeRex_CommandSMSClientToServiceCode.SEND_SMS);
            var toService = new ReceivedDataSMSClientToServiceArgs(this, send + "û123úhello");
            Assert.Equal(Enum_EvdeRex_CommandSMSClientToServiceCode.SEND_SMS, toService.Command);
            Assert.Equal(new[] { "123", "hello" }, toService.Data);
            Assert.Null(new ReceivedDataSMSClientToServiceArgs(this, send).Data);
            Assert.Equal(Enum_EvdeRex_CommandSMSClientToServiceCode.UNKNOWN, new ReceivedDataSMSClientToServiceArgs(this, "ûûx").Command);
        }
    }

    /// <summary>
    /// Tests in one collection never run in parallel; RemoteControlTests writes the same registry
    /// key and shares this collection.
    /// </summary>
    [Collection("registry")]
    public class GeneralSettingsTests
    {
        internal static void ClearRegistry()
        {
            // Passing false lets the delete succeed when the key does not exist yet.
            Registry.LocalMachine.DeleteSubKeyTree(string.Join("\\", Constants.c_REGISTRYLOCATION), false);
        }

        [Fact]
        public void ClientDefaultsAreWrittenOnFirstRunAndSavedValuesSurviveInit()
        {
            ClearRegistry();
            Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
            Assert.Equal(55066, GetVal_int(Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT));
            Assert.Equal(Enum_InterfaceMode.RS232, GetVal<Enum_InterfaceMode>(Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE));
            Assert.Equal(System.IO.Ports.StopBits.One, GetVal<System.IO.Ports.StopBits>(Enum_EvdeRex_settings.CLIENT__COM__STOPBIT));
            var id = GetVal<string>(Enum_EvdeRex_settings.CLIENT__LOCAL_ID);
            Assert.StartsWith("RPC_", id);

            Save(Enum_EvdeRex_settings.CLIENT__COM__PARITY, System.IO.Ports.Parity.Even);
            // The true flag keeps this value out of the registry, so the Init below reloads the
            // default relay.example.
            Save(Enum_EvdeRex_settings.CLIENT__SERVER_URI, "kept-only-in-memory", true);
            Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
            Assert.Equal(System.IO.Ports.Parity.Even, GetVal<System.IO.Ports.Parity>(Enum_EvdeRex_settings.CLIENT__COM__PARITY));
            // The generated id is stored on the first run and read back, not made anew by each
            // Init.
            Assert.Equal(id, GetVal<string>(Enum_EvdeRex_settings.CLIENT__LOCAL_ID));
            Assert.Equal("relay.example", GetVal<string>(Enum_EvdeRex_settings.CLIENT__SERVER_URI));
        }

        [Fact]
        public void ServerOnlyReadsWhileManagerAndMonitorWriteDefaults()
        {
            ClearRegistry();
            // With no key yet, the server's values load as null (0 as a number), not as defaults.
            Init(Enum_EvdeRex_settingsInitMode.SERVER);
            Assert.Equal(0, GetVal_int(Enum_EvdeRex_settings.SERVER_SETTINGS__CLIENT_PORT));
            // Manager and monitor write their defaults; the server then reads what they stored.
            Init(Enum_EvdeRex_settingsInitMode.MANAGER);
            Assert.Equal("localhost", GetVal<string>(Enum_EvdeRex_settings.SERVER_SETTINGS__URI));
            Assert.True(GetVal_bool(Enum_EvdeRex_settings.SERVER_SETTINGS__USE_CONNECTION_DEATH_TIMER));
            Init(Enum_EvdeRex_settingsInitMode.MONITOR);
            Assert.Equal(55060, GetVal_int(Enum_EvdeRex_settings.MONITOR__CONSOLE_PORT));
            Init(Enum_EvdeRex_settingsInitMode.SERVER);
            Assert.Equal("admin", GetVal<string>(Enum_EvdeRex_settings.SERVER_SETTINGS__CONSOLE_PASSWORD));
        }
    }

    public class SecurityAndUtilityTests
    {
        [Fact]
        public void MaskRoundTripsAndHasNoZeroByte()
        {
            // A generator that allowed zero would hit it with chance 1/256 per draw, so it would
            // get through 2000 draws only about 0.04% of the time ((255/256)^2000).
            for (int n = 0; n < 2000; n++)
                Assert.DoesNotContain((byte)0, Core.Security.Security.GenerateRandomArray(1));
            var data = new byte[] { 1, 2, 3, 0, 255 };
            var mask = Core.Security.Security.GenerateRandomArray(data.Length);
            var buff = (byte[])data.Clone();
            Core.Security.Security.Operate(ref buff, mask);
            // With no zero byte in the mask every position must change, and applying the same mask
            // twice must restore the data.
            Assert.All(Enumerable.Range(0, data.Length), i => Assert.NotEqual(data[i], buff[i]));
            Core.Security.Security.Operate(ref buff, mask);
            Assert.Equal(data, buff);
        }

        public string Name { get; set; }

        [Fact]
        public void ChecksumAndPropertyName()
        {
            // The last character is checked as the checksum of the rest: 'B' for "AB" makes "ABB"
            // pass and "ABC" fail.
            Assert.Equal('B', Utility.MyUtils.CalculateASCIIChecksum("AB"));
            Assert.True(Utility.MyUtils.EvaluateChecksum("ABB"));
            Assert.False(Utility.MyUtils.EvaluateChecksum("ABC"));
            Assert.Equal("Name", Utility.MyUtils.GetPropertyName(() => Name));
            // A lambda that calls a method instead of naming a property is refused.
            Assert.Throws<ArgumentException>(() => Utility.MyUtils.GetPropertyName(() => Name.Trim()));
        }
    }

    public class RepositoryAndPhoneTests
    {
        [Fact]
        public void RepositoryRecognisesDeviceCodes()
        {
            var name = "xxET-IG5102030000";
            // The name is passed by ref and loses the leading text before the code it contains.
            Assert.True(Repo.IsIt(ref name));
            Assert.Equal("ET-IG5102030000", name);
            var shortName = "ET-IG5";
            Assert.False(Repo.IsIt(ref shortName));
            Assert.Equal("Talribex GSM500.net§Ver. 1.02.03", Repo.GetFullName(name));
            Assert.Equal(string.Empty, Repo.GetFullName("ET-IG51"));
            Assert.Equal(new Version(1, 2, 3), Repo.GetVersion(name));
            // Another customer's code, and a non-digit where the version starts, both fall back to
            // 1.0.
            Assert.Equal(new Version(1, 0), Repo.GetVersion("RO-IG5102030000"));
            Assert.Equal(new Version(1, 0), Repo.GetVersion("ET-IG5x02030000"));
            Assert.Equal(new[] { "RO-IG5" }, Repo.GetTalribexDeviceCodesList(Repo.Enum_Customer.VALTATRO).Select(t => t.Item2));
            Assert.Equal(3, Repo.GetTalribexDeviceCodesList().Count);
        }

        [Fact]
        public void PhoneNumberValidForcedAndGarbage()
        {
            var valid = new PhoneNumberData("+39 347 123 4567");
            Assert.True(valid.IsValid);
            // The plus becomes 00 and spaces are dropped: +39 347 123 4567 gives 00393471234567.
            Assert.Equal("0039347123" + "4567", valid.FullNumber_with00);
            Assert.Equal("Mobile", valid.LineType);
            Assert.Equal("39", valid.CountryCode);

            // Forcing accepts any text as valid, with an empty LocalNumber and an Unknown country.
            var forced = new PhoneNumberData("not a number", true);
            Assert.True(forced.IsValid);
            Assert.True(forced.IsForced);
            Assert.Equal(string.Empty, forced.LocalNumber);
            Assert.Equal("not a number (Unknown)", forced.FullNumber_international_and_country);

            var garbage = new PhoneNumberData("12");
            Assert.False(garbage.IsValid);
            Assert.Equal("12", garbage.FullNumber_withPlus);
        }
    }
}
