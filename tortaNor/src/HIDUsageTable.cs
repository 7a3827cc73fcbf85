/*
 * Converts between keyboard HID usage IDs, scan codes, Windows virtual-key codes and WinForms Keys
 * values, and turns a usage ID into a display name. Every conversion searches the one static
 * HIDUsageIDTable from the top and returns the first row whose column matches, so row order
 * settles duplicates, and a miss comes back as 0 or Keys.None. Going from a virtual key to a usage
 * ID first asks Windows for the scan code under the calling thread's keyboard layout, then matches
 * that scan code against the table. Naming a usage ID runs the other way: usage ID to scan code,
 * then the Windows key-name text, with the Keys member name and a hex string as fallbacks.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

namespace _tortaNor
{
    // HID usage ID table entry
    public class HIDUsageIDTable_Entry
    {
        /// <summary>
        /// Holds one row of the lookup table: the key's code in each numbering scheme, plus the
        /// name of its Keys member as text. KeysEnum is stored apart from VirtualKey because rows
        /// differ. For example, usage 0xE0 has VirtualKey ControlKey but KeysEnum "LControlKey",
        /// and usage 0x74 has VirtualKey None but KeysEnum "Execute". KeysEnum must be the exact
        /// name of a Keys member, because HIDUsageIDToKeysEnum passes it to Enum.Parse, which
        /// throws on an unknown name.
        /// </summary>
        public HIDUsageIDTable_Entry(uint usageID, uint scanCode, uint virtualKey, uint keyCode, string keysEnum)
        {
            HIDUsageID = usageID;
            ScanCode = scanCode;
            VirtualKey = virtualKey;
            KeyCode = keyCode;
            KeysEnum = keysEnum;
        }

        /// <summary>
        /// These are public fields that the HIDUsageTable lookups read directly. HIDUsageIDToName
        /// treats a ScanCode with any bits set in 8-15, such as 0xE047 for usage 0x4A, as an
        /// extended key and passes only its low byte as the scan code.
        /// </summary>
        public System.UInt32    HIDUsageID;
        public System.UInt32    ScanCode;
        public System.UInt32    VirtualKey;
        public System.UInt32    KeyCode;
        public string           KeysEnum;
    }

    internal static class HIDUsageTable
    {
        /// <summary>
        /// Writes the key's name under the current keyboard layout into the buffer and returns the
        /// number of characters written, or 0 on failure. HIDUsageIDToName relies on that 0 to
        /// switch to its fallbacks.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int GetKeyNameTextW(UInt32 lParam, StringBuilder lpString, int cchSize);

        /// <summary>
        /// Called with thread ID 0 to get the calling thread's keyboard layout, which is passed to
        /// MapVirtualKeyEx so that scan codes follow the user's current layout.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr GetKeyboardLayout(System.UInt32 idThread);

        /// <summary>
        /// These are the selector values for MapVirtualKeyEx's uMapType parameter. VKToHIDUsageID
        /// uses the plain VK-to-scan-code mapping when the OS major version is below 6, and the _EX
        /// mapping otherwise.
        /// </summary>
        const uint MAPVK_VK_TO_VSC = (0x00);
        const uint MAPVK_VSC_TO_VK = (0x01);
        const uint MAPVK_VK_TO_CHAR = (0x02);
        const uint MAPVK_VSC_TO_VK_EX = (0x03);
        const uint MAPVK_VK_TO_VSC_EX = (0x04);

        /// <summary>
        /// Translates uCode as uMapType selects, under the given layout, and returns 0 when there
        /// is no translation.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern UInt32 MapVirtualKeyEx(
        System.UInt32 uCode,
        System.UInt32 uMapType,
        IntPtr dwhkl);

        // HID usage IDs to scan code conversion - used for both input and output since they are compatible
        public static uint ScanCodeToHIDUsageID(uint scanCode)
        {
            // Rows are checked in table order and the first row with a matching ScanCode wins.
            // Many rows have ScanCode 0, so a scan code of 0 maps to usage 0x00 through the first
            // row. Scan code 0x076 is shared by usage 0x73 and usage 0x94, so it always maps to
            // 0x73.
            foreach (HIDUsageIDTable_Entry entry in HIDUsageIDTable)
                if (entry.ScanCode == scanCode)
                    return entry.HIDUsageID;

            // This is reached only when no row matches. The miss is logged to the console and
            // returned as usage 0, the same value as the None row, so callers cannot tell a miss
            // from an unassigned key.
            System.Console.WriteLine("Error getting HID Usage ID for scanCode {0:X}", scanCode);

            return 0;
        }

        public static uint HIDUsageIDToScanCode(uint usageID)
        {
            // Each usage ID appears in only one row, so there is at most one match. An unknown
            // usage ID and a row with no scan code both return 0, and neither case writes the
            // console message that ScanCodeToHIDUsageID writes.
            foreach (HIDUsageIDTable_Entry entry in HIDUsageIDTable)
                if (entry.HIDUsageID == usageID)
                    return entry.ScanCode;

            return 0;
        }

        // VK to scan code conversions
        public static uint VKToHIDUsageID(uint vk)
        {
            // The _EX mapping is the default because it can return scan codes that already carry
            // the extended prefix.
            uint mapType = MAPVK_VK_TO_VSC_EX;

            // Only Vista and Windows7 will return extended scancodes; the GetKeyNameText handles getting
            // the right characters, although only for English keyboards.
            if (Environment.OSVersion.Version.Major < 6)
                mapType = MAPVK_VK_TO_VSC;

            // This is the scan code for vk under the calling thread's layout, or 0 if the key has
            // none. A 0 matches the None row and gives usage 0 without a console message, unless
            // the key is one of the navigation keys below.
            uint scanCode = MapVirtualKeyEx(vk, mapType, GetKeyboardLayout(0));

            // The table stores these navigation keys with 0xE0 in bits 8-15, but the mapping may
            // return only the low byte, so 0xE000 is ORed in. If the mapping already returned the
            // full form, the OR changes nothing. Example: Keys.Home mapped to 0x47 becomes 0xE047,
            // which is the scan code of usage 0x4A. If the mapping returned 0, the result is
            // 0xE000, which matches no row, so a console message is written and 0 is returned.
            switch ((int)vk)
            {
                case (int)Keys.Insert:
                case (int)Keys.Home:
                case (int)Keys.PageUp:
                case (int)Keys.Delete:
                case (int)Keys.End:
                case (int)Keys.PageDown:
                case (int)Keys.Right:
                case (int)Keys.Left:
                case (int)Keys.Down:
                case (int)Keys.Up:
                    scanCode |= 0xE000;
                    break;
                default:
                break;
            }

            // Keys outside the switch pass through unchanged. An extended key that is not listed
            // there, such as Divide (0xE035 in the table), therefore matches only if
            // MapVirtualKeyEx itself returned the extended form.
            return ScanCodeToHIDUsageID(scanCode);
        }

        public static Keys HIDUsageIDToKeysEnum(uint usageID)
        {
            // The result comes from parsing the row's KeysEnum text, not from its VirtualKey
            // column. So usage 0x7F gives Keys.VolumeMute even though its VK is None, and usage
            // 0x85 gives Keys.None even though its VK is Decimal. An unknown usage ID returns
            // Keys.None.
            foreach (HIDUsageIDTable_Entry entry in HIDUsageIDTable)
                if (entry.HIDUsageID == usageID)
                    return (Keys)Enum.Parse(typeof(Keys), entry.KeysEnum);

            return Keys.None;
        }

        public static uint HIDUsageIDToVK(uint usageID)
        {
            // Returns the VirtualKey column of the matching row, or 0 (Keys.None) for an unknown
            // usage ID. The left modifier rows give the generic ControlKey, ShiftKey and Menu,
            // while the right rows give RControlKey, RShiftKey and RMenu. Both GUI rows give 0.
            foreach (HIDUsageIDTable_Entry entry in HIDUsageIDTable)
                if (entry.HIDUsageID == usageID)
                    return entry.VirtualKey;

            return 0;
        }

        // Keys enum to scan code conversions
        public static uint KeyCodeToHIDUsageID(uint keyCode)
        {
            // In every row the KeyCode column equals the VirtualKey column, and the Keys value of
            // a plain key is its virtual-key code, so the VK path is reused unchanged.
            return VKToHIDUsageID(keyCode);
        }

        public static uint HIDUsageIDToKeyCode(uint usageID)
        {
            // Returns the KeyCode column of the matching row, which equals VirtualKey in every
            // row, or 0 for an unknown usage ID.
            foreach (HIDUsageIDTable_Entry entry in HIDUsageIDTable)
                if (entry.HIDUsageID == usageID)
                    return entry.KeyCode;

            return 0;
        }

        // HID usage IDs to text conversions
        public static string HIDUsageIDToName(int usageID_Code)
        {
            // Example: usage 0x4A gives scan code 0xE047. The low byte 0x47 is shifted into bits
            // 16-23, so lParam starts as 0x00470000. Any scan-code bits above 15 are dropped.
            uint    scanCode            = HIDUsageIDToScanCode((uint)usageID_Code);
            uint    lParamForGetKeyName = (scanCode & 0xFF) << 16;

            // Any nonzero bits in 8-15 mark the key as extended. Bit 24 is the extended-key flag
            // in GetKeyNameText's lParam, so 0x00470000 becomes 0x01470000. A scan code with no
            // high byte, such as 0x01E for usage 0x04, leaves bit 24 clear.
            if ((scanCode & 0xFF00) != 0)
                lParamForGetKeyName |= (uint)1 << 24;

            // The buffer capacity and the cchSize passed to GetKeyNameTextW are both 260, so
            // Windows is never told the buffer holds more than it does.
            StringBuilder buffer    = new StringBuilder(260);
            int cnt = GetKeyNameTextW(lParamForGetKeyName, buffer, 260);
            // A nonzero count means Windows produced a name in the current layout's language, and
            // that name is preferred over the enum name.
            if (cnt != 0)
                return buffer.ToString();

            // Backup way of getting the string from the Keys enum designed for non-English keyboards
            KeyEventArgs k = new KeyEventArgs(HIDUsageIDToKeysEnum((uint)usageID_Code));
            // Comparing with "None" catches both unknown usage IDs and rows whose KeysEnum is
            // "None". Otherwise the Keys member name is shown, such as "VolumeMute" for usage
            // 0x7F. If both lookups fail, the result is the usage ID in hex; for example, usage
            // 0x32 gives "0x32".
            if (k.KeyCode.ToString() != "None")
                return k.KeyCode.ToString();

            // Unrecognized code - use hex value - likely never get here
            return "0x" + usageID_Code.ToString("X");
        }

        /// <summary>
        /// Rows are in ascending HIDUsageID order (0x00, 0x04 through 0xA4, 0xE0 through 0xE7), and
        /// each ID appears once. ScanCode values are not unique, so row order decides which usage
        /// ID a shared scan code maps back to. Every KeysEnum must name a Keys member, or
        /// HIDUsageIDToKeysEnum throws for that row. Because the array is a public static field,
        /// any change to it affects every lookup in this class.
        /// </summary>
        public static HIDUsageIDTable_Entry[] HIDUsageIDTable = {
            /*HIDUsageID        ScanCode  VK      Keycode           KeysEnum                    */
            new HIDUsageIDTable_Entry(0x00, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x04, 0x01E, (uint)Keys.A,    (uint)Keys.A,      "A"),
            new HIDUsageIDTable_Entry(0x05, 0x030, (uint)Keys.B,    (uint)Keys.B,      "B"),
            new HIDUsageIDTable_Entry(0x06, 0x02E, (uint)Keys.C,    (uint)Keys.C,      "C"),
            new HIDUsageIDTable_Entry(0x07, 0x020, (uint)Keys.D,    (uint)Keys.D,      "D"),
            new HIDUsageIDTable_Entry(0x08, 0x012, (uint)Keys.E,    (uint)Keys.E,      "E"),
            new HIDUsageIDTable_Entry(0x09, 0x021, (uint)Keys.F,    (uint)Keys.F,      "F"),
            new HIDUsageIDTable_Entry(0x0A, 0x022, (uint)Keys.G,    (uint)Keys.G,      "G"),
            new HIDUsageIDTable_Entry(0x0B, 0x023, (uint)Keys.H,    (uint)Keys.H,      "H"),
            new HIDUsageIDTable_Entry(0x0C, 0x017, (uint)Keys.I,    (uint)Keys.I,      "I"),
            new HIDUsageIDTable_Entry(0x0D, 0x024, (uint)Keys.J,    (uint)Keys.J,      "J"),
            new HIDUsageIDTable_Entry(0x0E, 0x025, (uint)Keys.K,    (uint)Keys.K,      "K"),
            new HIDUsageIDTable_Entry(0x0F, 0x026, (uint)Keys.L,    (uint)Keys.L,      "L"),
            new HIDUsageIDTable_Entry(0x10, 0x032, (uint)Keys.M,    (uint)Keys.M,      "M"),
            new HIDUsageIDTable_Entry(0x11, 0x031, (uint)Keys.N,    (uint)Keys.N,      "N"),
            new HIDUsageIDTable_Entry(0x12, 0x018, (uint)Keys.O,    (uint)Keys.O,      "O"),
            new HIDUsageIDTable_Entry(0x13, 0x019, (uint)Keys.P,    (uint)Keys.P,      "P"),
            new HIDUsageIDTable_Entry(0x14, 0x010, (uint)Keys.Q,    (uint)Keys.Q,      "Q"),
            new HIDUsageIDTable_Entry(0x15, 0x013, (uint)Keys.R,    (uint)Keys.R,      "R"),
            new HIDUsageIDTable_Entry(0x16, 0x01F, (uint)Keys.S,    (uint)Keys.S,      "S"),
            new HIDUsageIDTable_Entry(0x17, 0x014, (uint)Keys.T,    (uint)Keys.T,      "T"),
            new HIDUsageIDTable_Entry(0x18, 0x016, (uint)Keys.U,    (uint)Keys.U,      "U"),
            new HIDUsageIDTable_Entry(0x19, 0x02F, (uint)Keys.V,    (uint)Keys.V,      "V"),
            new HIDUsageIDTable_Entry(0x1A, 0x011, (uint)Keys.W,    (uint)Keys.W,      "W"),
            new HIDUsageIDTable_Entry(0x1B, 0x02D, (uint)Keys.X,    (uint)Keys.X,      "X"),
            new HIDUsageIDTable_Entry(0x1C, 0x015, (uint)Keys.Y,    (uint)Keys.Y,      "Y"),
            new HIDUsageIDTable_Entry(0x1D, 0x02C, (uint)Keys.Z,    (uint)Keys.Z,      "Z"),
            new HIDUsageIDTable_Entry(0x1E, 0x002, (uint)Keys.D1,   (uint)Keys.D1,     "D1"),
            new HIDUsageIDTable_Entry(0x1F, 0x003, (uint)Keys.D2,   (uint)Keys.D2,     "D2"),
            new HIDUsageIDTable_Entry(0x20, 0x004, (uint)Keys.D3,   (uint)Keys.D3,     "D3"),
            new HIDUsageIDTable_Entry(0x21, 0x005, (uint)Keys.D4,   (uint)Keys.D4,     "D4"),
            new HIDUsageIDTable_Entry(0x22, 0x006, (uint)Keys.D5,   (uint)Keys.D5,     "D5"),
            new HIDUsageIDTable_Entry(0x23, 0x007, (uint)Keys.D6,   (uint)Keys.D6,     "D6"),
            new HIDUsageIDTable_Entry(0x24, 0x008, (uint)Keys.D7,   (uint)Keys.D7,     "D7"),
            new HIDUsageIDTable_Entry(0x25, 0x009, (uint)Keys.D8,   (uint)Keys.D8,     "D8"),
            new HIDUsageIDTable_Entry(0x26, 0x00A, (uint)Keys.D9,   (uint)Keys.D9,     "D9"),
            new HIDUsageIDTable_Entry(0x27, 0x00B, (uint)Keys.D0,   (uint)Keys.D0,     "D0"),
            new HIDUsageIDTable_Entry(0x28, 0x01C, (uint)Keys.Return, (uint)Keys.Return, "Return"),
            new HIDUsageIDTable_Entry(0x29, 0x001, (uint)Keys.Escape, (uint)Keys.Escape, "Escape"),
            new HIDUsageIDTable_Entry(0x2A, 0x00E, (uint)Keys.Back, (uint)Keys.Back, "Back"),    // Backspace
            new HIDUsageIDTable_Entry(0x2B, 0x00F, (uint)Keys.Tab,  (uint)Keys.Tab,    "Tab"),
            new HIDUsageIDTable_Entry(0x2C, 0x039, (uint)Keys.Space, (uint)Keys.Space,  "Space"),
            new HIDUsageIDTable_Entry(0x2D, 0x00C, (uint)Keys.OemMinus,   (uint)Keys.OemMinus,    "OemMinus"),
            new HIDUsageIDTable_Entry(0x2E, 0x00D, (uint)Keys.Oemplus,  (uint)Keys.Oemplus,   "Oemplus"),
            new HIDUsageIDTable_Entry(0x2F, 0x01A, (uint)Keys.OemOpenBrackets, (uint)Keys.OemOpenBrackets,    "OemOpenBrackets"),
            new HIDUsageIDTable_Entry(0x30, 0x01B, (uint)Keys.OemCloseBrackets, (uint)Keys.OemCloseBrackets,   "OemCloseBrackets"),
            new HIDUsageIDTable_Entry(0x31, 0x02B, (uint)Keys.OemPipe,  (uint)Keys.OemPipe,     "OemPipe"),
            new HIDUsageIDTable_Entry(0x32, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x33, 0x027, (uint)Keys.OemSemicolon, (uint)Keys.OemSemicolon,    "OemSemicolon"),
            new HIDUsageIDTable_Entry(0x34, 0x028, (uint)Keys.OemQuotes,    (uint)Keys.OemQuotes,       "OemQuotes"),
            new HIDUsageIDTable_Entry(0x35, 0x029, (uint)Keys.Oemtilde, (uint)Keys.Oemtilde,    "Oemtilde"),
            new HIDUsageIDTable_Entry(0x36, 0x033, (uint)Keys.Oemcomma, (uint)Keys.Oemcomma,    "Oemcomma"),
            new HIDUsageIDTable_Entry(0x37, 0x034, (uint)Keys.OemPeriod, (uint)Keys.OemPeriod,    "OemPeriod"),
            new HIDUsageIDTable_Entry(0x38, 0x035, (uint)Keys.OemQuestion,  (uint)Keys.OemQuestion,     "OemQuestion"),
            new HIDUsageIDTable_Entry(0x39, 0x03A, (uint)Keys.CapsLock, (uint)Keys.CapsLock,    "CapsLock"),
            new HIDUsageIDTable_Entry(0x3A, 0x03B, (uint)Keys.F1,   (uint)Keys.F1,     "F1"),
            new HIDUsageIDTable_Entry(0x3B, 0x03C, (uint)Keys.F2,   (uint)Keys.F2,     "F2"),
            new HIDUsageIDTable_Entry(0x3C, 0x03D, (uint)Keys.F3,   (uint)Keys.F3,     "F3"),
            new HIDUsageIDTable_Entry(0x3D, 0x03E, (uint)Keys.F4,   (uint)Keys.F4,     "F4"),
            new HIDUsageIDTable_Entry(0x3E, 0x03F, (uint)Keys.F5,   (uint)Keys.F5,     "F5"),
            new HIDUsageIDTable_Entry(0x3F, 0x040, (uint)Keys.F6,   (uint)Keys.F6,     "F6"),
            new HIDUsageIDTable_Entry(0x40, 0x041, (uint)Keys.F7,   (uint)Keys.F7,     "F7"),
            new HIDUsageIDTable_Entry(0x41, 0x042, (uint)Keys.F8,   (uint)Keys.F8,     "F8"),
            new HIDUsageIDTable_Entry(0x42, 0x043, (uint)Keys.F9,   (uint)Keys.F9,     "F9"),
            new HIDUsageIDTable_Entry(0x43, 0x044, (uint)Keys.F10,  (uint)Keys.F10,    "F10"),
            new HIDUsageIDTable_Entry(0x44, 0x057, (uint)Keys.F11,  (uint)Keys.F11,    "F11"),
            new HIDUsageIDTable_Entry(0x45, 0x058, (uint)Keys.F12,  (uint)Keys.F12,    "F12"),
            new HIDUsageIDTable_Entry(0x46, 0xE037, (uint)Keys.PrintScreen, (uint)Keys.PrintScreen,    "PrintScreen"), // PrintScreen
            new HIDUsageIDTable_Entry(0x47, 0x046, (uint)Keys.Scroll, (uint)Keys.Scroll,  "Scroll"), // ScrollLock
            new HIDUsageIDTable_Entry(0x48, 0xE046E0C6, (uint)Keys.Pause, (uint)Keys.Pause,  "Pause"),     // Pause
            new HIDUsageIDTable_Entry(0x49, 0xE052, (uint)Keys.Insert, (uint)Keys.Insert,  "Insert"), // Insert
            new HIDUsageIDTable_Entry(0x4A, 0xE047, (uint)Keys.Home, (uint)Keys.Home,    "Home"),
            new HIDUsageIDTable_Entry(0x4B, 0xE049, (uint)Keys.PageUp, (uint)Keys.PageUp,  "PageUp"), // Page Up
            new HIDUsageIDTable_Entry(0x4C, 0xE053, (uint)Keys.Delete, (uint)Keys.Delete,  "Delete"),  // DelForward
            new HIDUsageIDTable_Entry(0x4D, 0xE04F, (uint)Keys.End, (uint)Keys.End,    "End"),
            new HIDUsageIDTable_Entry(0x4E, 0xE051, (uint)Keys.PageDown, (uint)Keys.PageDown, "PageDown"), // Page Down
            new HIDUsageIDTable_Entry(0x4F, 0xE04D, (uint)Keys.Right, (uint)Keys.Right, "Right"),
            new HIDUsageIDTable_Entry(0x50, 0xE04B, (uint)Keys.Left, (uint)Keys.Left,   "Left"),
            new HIDUsageIDTable_Entry(0x51, 0xE050, (uint)Keys.Down, (uint)Keys.Down,   "Down"),
            new HIDUsageIDTable_Entry(0x52, 0xE048, (uint)Keys.Up, (uint)Keys.Up,     "Up"),
            new HIDUsageIDTable_Entry(0x53, 0x045, (uint)Keys.NumLock, (uint)Keys.NumLock, "NumLock"), // NumLock
            new HIDUsageIDTable_Entry(0x54, 0xE035, (uint)Keys.Divide, (uint)Keys.Divide,  "Divide"), //NumKeypadSlash
            new HIDUsageIDTable_Entry(0x55, 0x037, (uint)Keys.Multiply, (uint)Keys.Multiply, "Multiply"),    // Almost same as print screen
            new HIDUsageIDTable_Entry(0x56, 0x04A, (uint)Keys.Subtract, (uint)Keys.Subtract, "Subtract"),    // NumKeypad-
            new HIDUsageIDTable_Entry(0x57, 0x04E, (uint)Keys.Add, (uint)Keys.Add,      "Add"),       // NumKeypad+
            new HIDUsageIDTable_Entry(0x58, 0xE01C, (uint)Keys.Separator, (uint)Keys.Separator,  "Separator"),    // NumKeypad Enter
            new HIDUsageIDTable_Entry(0x59, 0x04F, (uint)Keys.NumPad1,  (uint)Keys.NumPad1,  "NumPad1"),
            new HIDUsageIDTable_Entry(0x5A, 0x050, (uint)Keys.NumPad2,  (uint)Keys.NumPad2,  "NumPad2"),
            new HIDUsageIDTable_Entry(0x5B, 0x051, (uint)Keys.NumPad3,  (uint)Keys.NumPad3,  "NumPad3"),
            new HIDUsageIDTable_Entry(0x5C, 0x04B, (uint)Keys.NumPad4,  (uint)Keys.NumPad4,  "NumPad4"),
            new HIDUsageIDTable_Entry(0x5D, 0x04C, (uint)Keys.NumPad5,  (uint)Keys.NumPad5,  "NumPad5"),
            new HIDUsageIDTable_Entry(0x5E, 0x04D, (uint)Keys.NumPad6,  (uint)Keys.NumPad6,  "NumPad6"),
            new HIDUsageIDTable_Entry(0x5F, 0x047, (uint)Keys.NumPad7,  (uint)Keys.NumPad7,  "NumPad7"),
            new HIDUsageIDTable_Entry(0x60, 0x048, (uint)Keys.NumPad8,  (uint)Keys.NumPad8,  "NumPad8"),
            new HIDUsageIDTable_Entry(0x61, 0x049, (uint)Keys.NumPad9,  (uint)Keys.NumPad9,  "NumPad9"),
            new HIDUsageIDTable_Entry(0x62, 0x052, (uint)Keys.NumPad0,  (uint)Keys.NumPad0,  "NumPad0"),
            new HIDUsageIDTable_Entry(0x63, 0x053, (uint)Keys.Decimal,  (uint)Keys.Decimal,  "Decimal"), // NumKeypad Delete
            new HIDUsageIDTable_Entry(0x64, 0x056, (uint)Keys.None, (uint)Keys.None,   "None"),    // OEM102
            new HIDUsageIDTable_Entry(0x65, 0xE05D, (uint)Keys.Apps, (uint)Keys.Apps,    "Apps"),    // AppleMenu
            new HIDUsageIDTable_Entry(0x66, 0xE05E, (uint)Keys.Sleep, (uint)Keys.Sleep,   "Sleep"), // Power
            new HIDUsageIDTable_Entry(0x67, 0x059, (uint)Keys.None, (uint)Keys.None,   "None"),    // NumKeypad Equal
            new HIDUsageIDTable_Entry(0x68, 0x064, (uint)Keys.F13,  (uint)Keys.F13,      "F13"),   // F13, F14, F15 on
            new HIDUsageIDTable_Entry(0x69, 0x065, (uint)Keys.F14,  (uint)Keys.F14,      "F14"),   // apple
            new HIDUsageIDTable_Entry(0x6A, 0x066, (uint)Keys.F15,  (uint)Keys.F15,      "F15"),   // keyboards
            new HIDUsageIDTable_Entry(0x6B, 0x067, (uint)Keys.F16,  (uint)Keys.F16,     "F16"),
            new HIDUsageIDTable_Entry(0x6C, 0x068, (uint)Keys.F17,  (uint)Keys.F17,     "F17"),
            new HIDUsageIDTable_Entry(0x6D, 0x069, (uint)Keys.F18,  (uint)Keys.F18,     "F18"),
            new HIDUsageIDTable_Entry(0x6E, 0x06A, (uint)Keys.F19,  (uint)Keys.F19,     "F19"),
            new HIDUsageIDTable_Entry(0x6F, 0x06B, (uint)Keys.F20,  (uint)Keys.F20,      "F20"),
            new HIDUsageIDTable_Entry(0x70, 0x06C, (uint)Keys.F21,  (uint)Keys.F21,     "F21"),
            new HIDUsageIDTable_Entry(0x71, 0x06D, (uint)Keys.F22,  (uint)Keys.F22,    "F22"),
            new HIDUsageIDTable_Entry(0x72, 0x06E, (uint)Keys.F23,  (uint)Keys.F23,     "F23"),
            new HIDUsageIDTable_Entry(0x73, 0x076, (uint)Keys.F24,  (uint)Keys.F24,     "F24"),
            new HIDUsageIDTable_Entry(0x74, 0x000, (uint)Keys.None, (uint)Keys.None,    "Execute"),
            new HIDUsageIDTable_Entry(0x75, 0x000, (uint)Keys.None, (uint)Keys.None,       "Help"),
            new HIDUsageIDTable_Entry(0x76, 0x000, (uint)Keys.None, (uint)Keys.None,       "Menu"),
            new HIDUsageIDTable_Entry(0x77, 0x000, (uint)Keys.None, (uint)Keys.None,     "Select"),
            new HIDUsageIDTable_Entry(0x78, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x79, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // Again
            new HIDUsageIDTable_Entry(0x7A, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x7B, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // Undo
            new HIDUsageIDTable_Entry(0x7C, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // Not OSX
            new HIDUsageIDTable_Entry(0x7D, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // Not OSX
            new HIDUsageIDTable_Entry(0x7E, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // Not OSX
            new HIDUsageIDTable_Entry(0x7F, 0x000, (uint)Keys.None, (uint)Keys.None,       "VolumeMute"),
            new HIDUsageIDTable_Entry(0x80, 0x000, (uint)Keys.None, (uint)Keys.None,       "VolumeUp"),
            new HIDUsageIDTable_Entry(0x81, 0x000, (uint)Keys.None, (uint)Keys.None,   "VolumeDown"),
            new HIDUsageIDTable_Entry(0x82, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // TapCapsLockOnOffKey
            new HIDUsageIDTable_Entry(0x83, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // Alternate not OSX
            new HIDUsageIDTable_Entry(0x84, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // SysReqAttention not OSX
            new HIDUsageIDTable_Entry(0x85, 0x07E, (uint)Keys.Decimal, (uint)Keys.Decimal,   "None"),    // Cancel not OSX
            new HIDUsageIDTable_Entry(0x86, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // Clear
            new HIDUsageIDTable_Entry(0x87, 0x073, (uint)Keys.None, (uint)Keys.None,   "None"),    // Prior
            new HIDUsageIDTable_Entry(0x88, 0x070, (uint)Keys.None, (uint)Keys.None,   "None"),    // Return
            new HIDUsageIDTable_Entry(0x89, 0x07D, (uint)Keys.None, (uint)Keys.None,   "None"),    // Separator
            new HIDUsageIDTable_Entry(0x8A, 0x079, (uint)Keys.None, (uint)Keys.None,   "None"),    // Out
            new HIDUsageIDTable_Entry(0x8B, 0x07B, (uint)Keys.None, (uint)Keys.None,   "None"),    // Oper
            new HIDUsageIDTable_Entry(0x8C, 0x05C, (uint)Keys.None, (uint)Keys.None,   "None"),    // ClearAgain
            new HIDUsageIDTable_Entry(0x8D, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // CrSelProps not OSX
            new HIDUsageIDTable_Entry(0x8E, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),    // ExSel not OSX
            new HIDUsageIDTable_Entry(0x8F, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x90, 0x0F2, (uint)Keys.None, (uint)Keys.None,   "None"),    // LANG1 Hangul/English keyboards
            new HIDUsageIDTable_Entry(0x91, 0x0F1, (uint)Keys.None, (uint)Keys.None,   "None"),    // LANG2 Hangul/English keyboards
            new HIDUsageIDTable_Entry(0x92, 0x078, (uint)Keys.None, (uint)Keys.None,   "None"),    // Katakana Japanese keyboard
            new HIDUsageIDTable_Entry(0x93, 0x077, (uint)Keys.None, (uint)Keys.None,   "None"),    // Hiragana Japanese keyboard
            new HIDUsageIDTable_Entry(0x94, 0x076, (uint)Keys.None, (uint)Keys.None,   "None"),    // Zenkaku/Hankaku Japanese keyboard
            new HIDUsageIDTable_Entry(0x95, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x96, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x97, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x98, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x99, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x9A, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x9B, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x9C, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x9D, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x9E, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0x9F, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0xA0, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0xA1, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0xA2, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0xA3, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0xA4, 0x000, (uint)Keys.None, (uint)Keys.None,   "None"),
            new HIDUsageIDTable_Entry(0xE0, 0x01D, (uint)Keys.ControlKey, (uint)Keys.ControlKey,  "LControlKey"),   // Left control
            new HIDUsageIDTable_Entry(0xE1, 0x02A, (uint)Keys.ShiftKey,  (uint)Keys.ShiftKey,   "LShiftKey"),    // Left shift
            new HIDUsageIDTable_Entry(0xE2, 0x038, (uint)Keys.Menu,  (uint)Keys.Menu,      "LMenu"), // Left alt
            new HIDUsageIDTable_Entry(0xE3, 0xE05B, (uint)Keys.None,   (uint)Keys.None,      "LWin"),    // Left GUI
            new HIDUsageIDTable_Entry(0xE4, 0xE01D, (uint)Keys.RControlKey, (uint)Keys.RControlKey,   "RControlKey"),  // Right control
            new HIDUsageIDTable_Entry(0xE5, 0x036, (uint)Keys.RShiftKey, (uint)Keys.RShiftKey,  "RShiftKey"),    // Right shift
            new HIDUsageIDTable_Entry(0xE6, 0xE038, (uint)Keys.RMenu, (uint)Keys.RMenu, "RMenu"), // Right alt
            new HIDUsageIDTable_Entry(0xE7, 0xE05C, (uint)Keys.None,  (uint)Keys.None,    "RWin"), // Right GUI
        };
    }
}
