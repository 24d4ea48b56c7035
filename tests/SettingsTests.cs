/*
 * Tests the settings' round trip through settings.ini, driving Globals.ReadPreferences and
 * WritePreferences and the Utils name helpers, then checking the static Globals fields and the
 * file's lines. Each test first sets the file and the fields it depends on, so results do not hang
 * on what an earlier test left behind.
 */
using System;
using System.IO;
using SciCom;
using SocketServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Globals is static and settings.ini is shared, so these tests stay in one class and do not
    /// run in parallel. Each test writes or deletes the file it needs.
    /// </summary>
    public class SettingsTests
    {
        private static readonly string settingsINI = Path.Combine(Globals.dataDir, "settings.ini");

        [Fact]
        public void FirstLaunchWritesCurrentValuesAsDefaults()
        {
            // File.Delete does not throw when the file is already missing, so this always starts
            // from a first launch.
            File.Delete(settingsINI);
            Globals.PortName = "COM7";

            Globals.ReadPreferences();

            // The writer puts spaces around the equals sign, so the whole line must match this
            // form.
            Assert.Contains("PortName = COM7", File.ReadAllLines(settingsINI));
        }

        [Fact]
        public void LoadReadsEachSectionAndKeepsMissingKeys()
        {
            // The semicolon inside the regex value is expected to come back as part of the value.
            File.WriteAllText(settingsINI, "[Network]\nPlayer Port = 6000\nSend Player Replies = True\n" +
                "[Preference]\nRegex = ^a;b$\n" +
                "[COM]\nDataBits = 7\nStopBits = Two\nParity = Even\n");
            // These start opposite to, or absent from, the file: sendPlayerReplies proves the key
            // was read, and BaudRate, with no key, must keep 4800.
            Globals.sendPlayerReplies = false;
            Globals.BaudRate = 4800;

            Globals.ReadPreferences();

            Assert.Equal(6000, Globals.playerPort);
            Assert.True(Globals.sendPlayerReplies);
            Assert.Equal("^a;b$", Globals.regex);
            Assert.Equal(7, Globals.DataBits);
            Assert.Equal(PortController.StopBitsValue.Two, Globals.StopBits);
            Assert.Equal(PortController.ParityValue.Even, Globals.Parity);
            Assert.Equal(4800, Globals.BaudRate);
        }

        [Fact]
        public void SaveThenLoadRoundTrips()
        {
            Globals.PortName = "COM3";
            Globals.automationPort = 7000;
            Globals.useSystemTray = true;
            Globals.heartbeat = "ping";
            Globals.StopBits = PortController.StopBitsValue.OnePointFive;
            Globals.Parity = PortController.ParityValue.Mark;
            Globals.WritePreferences();
            // The fields are changed after saving, so only a real read from the file can bring
            // back the saved values.
            Globals.PortName = "COM9";
            Globals.automationPort = 1;
            Globals.useSystemTray = false;
            Globals.heartbeat = string.Empty;
            Globals.StopBits = PortController.StopBitsValue.One;
            Globals.Parity = PortController.ParityValue.None;

            Globals.ReadPreferences();

            Assert.Equal("COM3", Globals.PortName);
            Assert.Equal(7000, Globals.automationPort);
            Assert.True(Globals.useSystemTray);
            Assert.Equal("ping", Globals.heartbeat);
            Assert.Equal(PortController.StopBitsValue.OnePointFive, Globals.StopBits);
            Assert.Equal(PortController.ParityValue.Mark, Globals.Parity);
        }

        [Fact]
        public void NamesMapBothWays()
        {
            foreach (PortController.StopBitsValue value in Enum.GetValues(typeof(PortController.StopBitsValue)))
            {
                // Start from a value different from the one under test, for example Two when
                // testing One, so the assertion proves the setter changed the field.
                Globals.StopBits = value == PortController.StopBitsValue.Two ? PortController.StopBitsValue.One : PortController.StopBitsValue.Two;
                Utils.SetStopBits(Utils.GetStopBits(value));
                Assert.Equal(value, Globals.StopBits);
            }
            foreach (PortController.ParityValue value in Enum.GetValues(typeof(PortController.ParityValue)))
            {
                Globals.Parity = value == PortController.ParityValue.Odd ? PortController.ParityValue.None : PortController.ParityValue.Odd;
                Utils.SetParity(Utils.GetParity(value));
                Assert.Equal(value, Globals.Parity);
            }
        }

        [Fact]
        public void ValueThatDoesNotParseIsLoggedAndStopsTheRead()
        {
            // BaudRate's text fails to parse; playerPort, read before it, is expected to change,
            // while DataBits, after it, keeps 8.
            File.WriteAllText(settingsINI, "[Network]\nPlayer Port = 6001\n[COM]\nBaudRate = fast\nDataBits = 5\n");
            Globals.BaudRate = 9600;
            Globals.DataBits = 8;
            // Standard error is captured to see the logged line and is restored in finally even if
            // the read throws.
            TextWriter stderr = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                Globals.ReadPreferences();
            }
            finally
            {
                Console.SetError(stderr);
            }

            Assert.StartsWith("General: ", log.ToString());
            Assert.Equal(6001, Globals.playerPort);
            Assert.Equal(9600, Globals.BaudRate);
            Assert.Equal(8, Globals.DataBits);
        }

        [Fact]
        public void UnknownNamesKeepTheSettingAndMissingKeysFallBackToOneAndNone()
        {
            Globals.StopBits = PortController.StopBitsValue.OnePointFive;
            Globals.Parity = PortController.ParityValue.Odd;
            // The lowercase two and the unknown Three are both expected to leave the current
            // values as they are.
            Utils.SetStopBits("two");
            Utils.SetParity("Three");
            Assert.Equal(PortController.StopBitsValue.OnePointFive, Globals.StopBits);
            Assert.Equal(PortController.ParityValue.Odd, Globals.Parity);

            // With no StopBits or Parity keys, the read is expected to reset them to One and None,
            // unlike BaudRate, which kept its value in the test above.
            File.WriteAllText(settingsINI, "[COM]\nPortName = COM2\n");
            Globals.ReadPreferences();
            Assert.Equal(PortController.StopBitsValue.One, Globals.StopBits);
            Assert.Equal(PortController.ParityValue.None, Globals.Parity);
        }
    }
}
