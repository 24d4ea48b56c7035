// Stand-in for SciCom.PortController, from the outside library SciCom that no registry serves.
// It holds only the serial port settings' enums, since nothing here calls the class's members.
namespace SciCom
{
    /// <summary>
    /// The serial port's controller; here only its stop bits and parity values.
    /// </summary>
    public class PortController
    {
        public enum StopBitsValue
        {
            One,
            OnePointFive,
            Two
        }

        public enum ParityValue
        {
            None,
            Odd,
            Even,
            Mark,
            Space
        }
    }
}
