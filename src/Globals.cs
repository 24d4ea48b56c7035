/*
 * Holds the application's settings as static fields shared across the process, and loads and saves
 * them to settings.ini through IniFile. Field initializers supply the starting values.
 * ReadPreferences overwrites them from the file, or, when the file is absent, calls
 * WritePreferences so the file is created from those starting values. Several settings are wrapped
 * in properties whose accessors take the shared locker, while the rest are plain static fields.
 * Stop bits and parity pass through Utils, which converts them between PortController enum values
 * and the strings kept in the COM section.
 */
using System;
using System.Windows.Forms;
using System.IO;
using BLSoft;
using SciCom;

namespace SocketServer
{
    public class Globals
    {
        /// <summary>
        /// COM section settings: StopBits and Parity are stored as text and converted by Utils, and
        /// the others are read and written directly.
        /// </summary>
        public static string PortName = "COM1";
        public static int BaudRate = 9600;
        public static short DataBits = 8;
        public static PortController.StopBitsValue StopBits = PortController.StopBitsValue.One;
        public static PortController.ParityValue Parity = PortController.ParityValue.None;
        public static bool openComPortOnLaunch = false;
        public static bool openPlayerPortOnLaunch = false;
        public static bool openAutomationPortOnLaunch = false;
        /// <summary>
        /// TCP port numbers kept in the Network section of settings.ini.
        /// </summary>
        public static int playerPort = 50123;
        public static int automationPort = 50124;
        public static string automationServer = string.Empty;
        /// <summary>
        /// Backing field for ciiSupport. Like the other underscore fields, it is only touched
        /// outside its initializer by a property that locks on locker, so each get or set happens
        /// under that lock.
        /// </summary>
        private static bool _ciiSupport = false;
        public static bool ciiSupport
        {
            get
            {
                lock (locker)
                {
                    return _ciiSupport;
                }
            }
            set
            {
                lock (locker)
                {
                    _ciiSupport = value;
                }
            }
        }
        private static bool _automationIsServer = false;
        public static bool automationIsServer
        {
            get
            {
                lock (locker)
                {
                    return _automationIsServer;
                }
            }
            set
            {
                lock (locker)
                {
                    _automationIsServer = value;
                }
            }
        }
        private static bool _sendPlayerReplies = false;
        public static bool sendPlayerReplies
        {
            get
            {
                lock(locker)
                {
                    return _sendPlayerReplies;
                }
            }
            set
            {
                lock(locker)
                {
                    _sendPlayerReplies = value;
                }
            }
        }
        /// <summary>
        /// Unlike the settings on either side of it, this is a plain field, so no lock is taken
        /// when it is read or written.
        /// </summary>
        public static string regex = string.Empty;
        private static bool _verboseLogging = true;
        public static bool verboseLogging
        {
            get
            {
                lock(locker)
                {
                    return _verboseLogging;
                }
            }
            set
            {
                lock(locker)
                {
                    _verboseLogging = value;
                }
            }
        }
        private static string _heartbeat = string.Empty;
        public static string heartbeat
        {
            get
            {
                lock(locker)
                {
                    return _heartbeat;
                }
            }
            set
            {
                lock(locker)
                {
                    _heartbeat = value;
                }
            }
        }
        private static string _heartbeatReply = string.Empty;
        public static string heartbeatReply
        {
            get
            {
                lock(locker)
                {
                    return _heartbeatReply;
                }
            }
            set
            {
                lock(locker)
                {
                    _heartbeatReply = value;
                }
            }
        }
        /// <summary>
        /// Starts as Environment.NewLine and keeps that value unless ReadPreferences loads another
        /// from settings.ini.
        /// </summary>
        private static string _automationCommandDelimiter = Environment.NewLine;
        public static string automationCommandDelimiter
        {
            get
            {
                lock(locker)
                {
                    return _automationCommandDelimiter;
                }
            }
            set
            {
                lock(locker)
                {
                    _automationCommandDelimiter = value;
                }
            }
        }
        public static bool useSystemTray = false;
        /// <summary>
        /// CreateDirectory makes sure Application.CommonAppDataPath exists and returns its
        /// DirectoryInfo. Parent then moves one level up, so settings.ini is stored in the folder
        /// above that path rather than in its last folder.
        /// </summary>
        public static string dataDir = Directory.CreateDirectory(Application.CommonAppDataPath).Parent.FullName;
        /// <summary>
        /// Static initializers run in textual order, so dataDir is already set when this path is
        /// built. If this line were moved above dataDir, the path would lose its folder.
        /// </summary>
        private static string settingsINI = dataDir + "\\settings.ini";
        /// <summary>
        /// One lock object shared by every locking property. It is declared after them, which works
        /// because accessors only run once static initialization has finished.
        /// </summary>
        private static readonly object locker = new object();
        public static void ReadPreferences()
        {
            // On first run there is no file yet, so the current field values, normally the
            // initializers, are written out to create it, and nothing is read back.
            if (!File.Exists(settingsINI))
            {
                WritePreferences();
                return;
            }
            // Any exception is logged and ends the read early. Fields assigned before the failing
            // line keep the loaded values, and the rest keep what they already had.
            try
            {                
                IniFile iniFile = new IniFile(settingsINI);
                // Each call reads one key and passes the field's current value along with it. A
                // field therefore starts from its initializer (Player Port 50123) and is replaced
                // only by what ReadValue returns.
                playerPort = iniFile.ReadValue("Network", "Player Port", playerPort);

                openPlayerPortOnLaunch = iniFile.ReadValue("Network", "Open Player Port on Launch", openPlayerPortOnLaunch);

                automationPort = iniFile.ReadValue("Network", "Automation Port", automationPort);

                openAutomationPortOnLaunch = iniFile.ReadValue("Network", "Open Automation Port on Launch", openAutomationPortOnLaunch);

                // Assigning a property here goes through its locking setter, as do the other
                // property assignments below.
                automationIsServer = iniFile.ReadValue("Network", "Automation Port is Server", automationIsServer);

                automationServer = iniFile.ReadValue("Network", "Automation Server", automationServer);

                sendPlayerReplies = iniFile.ReadValue("Network", "Send Player Replies", sendPlayerReplies);

                heartbeat = iniFile.ReadValue("Network", "Heartbeat", heartbeat);

                heartbeatReply = iniFile.ReadValue("Network", "Heartbeat Reply", heartbeatReply);

                automationCommandDelimiter = iniFile.ReadValue("Network", "Automation Command Delimiter", automationCommandDelimiter);

                regex = iniFile.ReadValue("Preference", "Regex", regex);

                useSystemTray = iniFile.ReadValue("Preference", "Use System Tray", useSystemTray);

                verboseLogging = iniFile.ReadValue("Preference", "Verbose Logging", verboseLogging);

                ciiSupport = iniFile.ReadValue("Preference", "CII Support", ciiSupport);

                openComPortOnLaunch = iniFile.ReadValue("COM", "Open COM Port on Launch", openComPortOnLaunch);

                PortName = iniFile.ReadValue("COM", "PortName", PortName);

                BaudRate = iniFile.ReadValue("COM", "BaudRate", BaudRate);

                DataBits = (short)iniFile.ReadValue("COM", "DataBits", DataBits);

                // Stop bits and parity are read as text, with the literal defaults "One" and
                // "None", and handed to Utils, which assigns Globals.StopBits and Globals.Parity
                // itself. Text matching none of its cases leaves the current setting in place.
                Utils.SetStopBits(iniFile.ReadValue("COM", "StopBits", "One"));
                Utils.SetParity(iniFile.ReadValue("COM", "Parity", "None"));
            }
            catch (Exception e)
            {
                // Only the message is logged; the stack trace is dropped and the method returns
                // normally.
                ErrorLog.Log(ErrorLogType.General, e.Message);
            }
        }
        public static void WritePreferences()
        {
            // The IniFile is created before the try block, so an exception from its constructor is
            // not caught here and reaches the caller, unlike failures in the writes.
            IniFile iniFile = new IniFile(settingsINI);
            try
            {
                // Sections and keys must match those in ReadPreferences exactly. Renaming one on
                // either side would make that setting stop loading.
                iniFile.WriteValue("Network", "Player Port", playerPort.ToString());
                iniFile.WriteValue("Network", "Open Player Port on Launch", openPlayerPortOnLaunch);

                iniFile.WriteValue("Network", "Automation Port", automationPort);
                iniFile.WriteValue("Network", "Open Automation Port on Launch", openAutomationPortOnLaunch);

                iniFile.WriteValue("Network", "Automation Port is Server", automationIsServer);
                iniFile.WriteValue("Network", "Automation Server", automationServer);

                iniFile.WriteValue("Network", "Send Player Replies", sendPlayerReplies);

                iniFile.WriteValue("Network", "Heartbeat", heartbeat);
                iniFile.WriteValue("Network", "Heartbeat Reply", heartbeatReply);

                iniFile.WriteValue("Network", "Automation Command Delimiter", automationCommandDelimiter);

                iniFile.WriteValue("Preference", "Regex", regex);
                iniFile.WriteValue("Preference", "Use System Tray", useSystemTray);
                iniFile.WriteValue("Preference", "Verbose Logging", verboseLogging);
                iniFile.WriteValue("Preference", "CII Support", ciiSupport);

                iniFile.WriteValue("COM", "Open COM Port on Launch", openComPortOnLaunch);
                iniFile.WriteValue("COM", "PortName", PortName);
                iniFile.WriteValue("COM", "BaudRate", BaudRate.ToString());
                iniFile.WriteValue("COM", "DataBits", DataBits.ToString());
                // Enum values are turned into the same strings that SetStopBits and SetParity
                // accept, so they read back unchanged.
                iniFile.WriteValue("COM", "StopBits", Utils.GetStopBits(StopBits));
                iniFile.WriteValue("COM", "Parity", Utils.GetParity(Parity));
            }
            catch(Exception e)
            {
                ErrorLog.Log(ErrorLogType.General, e.Message);
            }
        }
    }
}
