using System;
using System.IO;
using SocketServer;

namespace Example
{
    /// <summary>
    /// Does with the settings what the program does: loads them at start-up, saves them, then
    /// prints the settings file's path and text.
    /// </summary>
    class Program
    {
        static void Main()
        {
            Globals.ReadPreferences();
            Globals.WritePreferences();
            string settingsINI = Path.Combine(Globals.dataDir, "settings.ini");
            Console.WriteLine(settingsINI);
            Console.Write(File.ReadAllText(settingsINI));
        }
    }
}
