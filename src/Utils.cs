/*
 * Converts serial stop-bits and parity settings between PortController enum values and the text
 * stored in settings.ini. The Set methods assign the matching value straight into Globals.StopBits
 * or Globals.Parity. The Get methods produce the same strings, so a value written by
 * WritePreferences is recognised when ReadPreferences reads it back.
 */
using SciCom;

namespace SocketServer
{
    public class Utils
    {
        public static void SetStopBits(string StopBits)
        {
            // Matching is exact and case-sensitive. With no default branch, an unknown string,
            // null included, leaves Globals.StopBits unchanged.
            switch (StopBits)
            {
                case "One":
                    Globals.StopBits = PortController.StopBitsValue.One;
                    break;
                case "OnePointFive":
                    Globals.StopBits = PortController.StopBitsValue.OnePointFive;
                    break;
                case "Two":
                    Globals.StopBits = PortController.StopBitsValue.Two;
                    break;
            }
        }

        public static string GetStopBits(PortController.StopBitsValue StopBits)
        {
            switch (StopBits)
            {
                case PortController.StopBitsValue.One:
                    return "One";
                case PortController.StopBitsValue.OnePointFive:
                    return "OnePointFive";
                case PortController.StopBitsValue.Two:
                    return "Two";
                // Reached only for enum values outside the three named cases; such values are
                // saved as "One".
                default:
                    return "One";

            }
        }

        public static void SetParity(string Parity)
        {
            // Same rule as SetStopBits: only these five exact names change Globals.Parity, and
            // anything else leaves it as it was.
            switch (Parity)
            {
                case "None":
                    Globals.Parity = PortController.ParityValue.None;
                    break;
                case "Odd":
                    Globals.Parity = PortController.ParityValue.Odd;
                    break;
                case "Even":
                    Globals.Parity = PortController.ParityValue.Even;
                    break;
                case "Mark":
                    Globals.Parity = PortController.ParityValue.Mark;
                    break;
                case "Space":
                    Globals.Parity = PortController.ParityValue.Space;
                    break;
            }
        }

        public static string GetParity(PortController.ParityValue Parity)
        {
            switch (Parity)
            {

                case PortController.ParityValue.None:
                    return "None";
                case PortController.ParityValue.Odd:
                    return "Odd";
                case PortController.ParityValue.Even:
                    return "Even";
                case PortController.ParityValue.Mark:
                    return "Mark";
                case PortController.ParityValue.Space:
                    return "Space";
                // Any other enum value is saved as "None", so on the next load it becomes no
                // parity.
                default:
                    return "None";
            }
        }
    }
}
