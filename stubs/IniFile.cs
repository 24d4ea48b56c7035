// Stand-in for BLSoft.IniFile, from the outside library BLSoft that no registry serves. It hands
// the reading and writing of the INI file on to the package ini-parser-netstandard.
using System.Globalization;
using System.IO;
using IniParser;
using IniParser.Model;

namespace BLSoft
{
    /// <summary>
    /// Reads and writes single keys of one INI file. The file is read once, when the IniFile is
    /// built, and every write saves it at once, creating it when it is missing and keeping the
    /// other keys.
    /// </summary>
    public class IniFile
    {
        private readonly string path;
        private readonly FileIniDataParser parser = new FileIniDataParser();
        private readonly IniData data;

        public IniFile(string path)
        {
            this.path = path;
            data = File.Exists(path) ? parser.ReadFile(path) : new IniData();
        }

        /// <summary>
        /// Gives the key's text, or defaultValue when the file, the section or the key is missing.
        /// </summary>
        public string ReadValue(string section, string key, string defaultValue)
        {
            return data[section]?[key] ?? defaultValue;
        }

        /// <summary>
        /// Throws FormatException or OverflowException when the key's text is not an int.
        /// </summary>
        public int ReadValue(string section, string key, int defaultValue)
        {
            string value = ReadValue(section, key, null);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Throws FormatException when the key's text is neither True nor False.
        /// </summary>
        public bool ReadValue(string section, string key, bool defaultValue)
        {
            string value = ReadValue(section, key, null);
            return value == null ? defaultValue : bool.Parse(value);
        }

        public void WriteValue(string section, string key, string value)
        {
            data.Sections.AddSection(section);
            data[section][key] = value;
            parser.WriteFile(path, data);
        }

        public void WriteValue(string section, string key, int value)
        {
            WriteValue(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes True or False, the text that ReadValue's bool overload reads back.
        /// </summary>
        public void WriteValue(string section, string key, bool value)
        {
            WriteValue(section, key, value.ToString());
        }
    }
}
