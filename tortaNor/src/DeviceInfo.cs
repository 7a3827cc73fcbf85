/*
 * Describes one input device and turns its identity into display data. PIDToName maps a product ID
 * to a name string, and that name, stored in Name, is the key every other lookup switches on.
 * GetSmallImage and GetImage pick a whole-device bitmap, GetButtonOverlayImage picks a per-button
 * bitmap, and GetButtonName picks a short label; the button lookups match Name first and then the
 * string in HIDButtonID.Value. All these switches compare strings exactly, so the names PIDToName
 * returns and the case labels below must stay identical, or a device silently gets the fallback
 * image or label. Port, firmware numbers and handle are only carried for callers.
 */
using System;

namespace _tortaNor
{
    /// <summary>
    /// Plain data holder with public mutable fields. Every lookup method reads Name on each call,
    /// so assigning a different Name later changes which images and labels come back; no result is
    /// cached.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// The two vendor constants are not read anywhere in this class; only the product ID
        /// constants below feed PIDToName.
        /// </summary>
        private const int LOGITECH_OBVIRO_VID = 0x046D;
	    private const int NEW3DX_VID = 0x256F;
	
	    /// <summary>
	    /// Product ID constants compared in PIDToName. C# requires switch case labels to be
	    /// distinct compile-time constants, so giving a new constant the same value as an existing
	    /// one that is also used as a case label fails to compile rather than shadowing it.
	    /// </summary>
	    private const int SPACEPILOT_USB_PID = 0xC625;
	    private const int SPACENAVIGATOR_USB_PID = 0xC626;
	    private const int SPACEEXPLORER_USB_PID = 0xC627;
	    private const int SPACENAVIGATOR_FOR_NOTEBOOKS_USB_PID = 0xC628;
	    private const int SPACEPILOT_PRO_USB_PID = 0xC629;
	    private const int SPACEMOUSE_PRO_USB_PID = 0xC62B;	
	    private const int SPACEMOUSE_TOUCH_USB_PID = 0xC62C;
	    /// <summary>
	    /// The three wireless constants are separate IDs, but PIDToName folds them into one name,
	    /// so Name alone cannot tell which of the three a device reported.
	    /// </summary>
	    private const int SPACEMOUSE_WIRELESS_PID_BT = 0xC62D;	
	    private const int SPACEMOUSE_WIRELESS_PID_USB = 0xC62E;
	    private const int SPACEMOUSE_WIRELESS_PID_NR = 0xC62F;

        /// <summary>
        /// Lookup key for every method below, compared case-sensitively against fixed strings. It
        /// is expected to hold a value produced by PIDToName; any other string, including null,
        /// matches no case and takes each method's default branch.
        /// </summary>
        public string Name;
        /// <summary>
        /// Stored as given; no method here checks button IDs against this count, so a button ID
        /// beyond it still gets a label or image from the tables.
        /// </summary>
        public int NumberOfButtons;
        /// <summary>
        /// Carried for callers only; nothing in this class reads it.
        /// </summary>
        public string PortName;
        /// <summary>
        /// Firmware version parts are stored separately and never compared or formatted here.
        /// </summary>
        public int FirmwareMajor;
        public int FirmwareMinor;
        /// <summary>
        /// Raw native handle kept alongside the description. This class never dereferences,
        /// validates or releases it, so whoever created the handle still has to close it.
        /// </summary>
        public IntPtr DevHdl;

        /// <summary>
        /// Derived on every read from Name rather than stored, so it flips if Name is reassigned.
        /// </summary>
        public bool OnScreenDisplay
        {
            get
            {
                // True for exactly one name string; every other device name, and an unknown name,
                // yields false. The comparison is ordinal and case-sensitive, so a differently
                // cased name would give false.
                return this.Name == "SpaceMouse Pro";
            }
        }

        /// <summary>
        /// Copies the six arguments into the fields without checks, so null or empty strings and a
        /// zero handle are accepted and only show up later as default-branch results in the
        /// lookups.
        /// </summary>
        public DeviceInfo(string name, int numberOfButtons, string portName, int firmwareMajor, int firmwareMinor, IntPtr devHdl)
        {
            this.Name = name;
            this.NumberOfButtons = numberOfButtons;
            this.PortName = portName;
            this.FirmwareMajor = firmwareMajor;
            this.FirmwareMinor = firmwareMinor;
            this.DevHdl = devHdl;
        }

        /// <summary>
        /// Instance method taking two explicit arguments; the result depends only on their Name
        /// fields, so two objects with different ports, firmware or handles still compare equal
        /// when the names match. Passing null for objA throws NullReferenceException on the member
        /// access; a null objB does the same.
        /// </summary>
        public bool Equals(DeviceInfo objA, DeviceInfo objB)
        {
            // String == compares contents ordinally, so two separately built strings with the same
            // characters count as equal. Two null names also compare equal and return true.
            if (objA.Name == objB.Name)
                return true;

            return false;
        }

        /// <summary>
        /// Static, so it can run before any DeviceInfo exists; the usual order is to call this with
        /// a product ID and pass the returned string to the constructor as name. Example: 0xC62E
        /// matches the wireless USB constant and returns the shared wireless name, and
        /// GetButtonName on an object built with that name then returns "Fit" for "HIDButton_2".
        /// </summary>
        public static string PIDToName(int productID)
        {
            // Each case returns a literal that must match the case labels in the four lookup
            // methods character for character; changing one spelling here without the others sends
            // that device to every default branch.
            switch (productID)
            {
                case SPACENAVIGATOR_USB_PID:
                    return "SpaceNavigator";
                case SPACENAVIGATOR_FOR_NOTEBOOKS_USB_PID:
                    return "SpaceNavigator for Notebooks";
                case SPACEEXPLORER_USB_PID:
                    return "SpaceExplorer";
                case SPACEMOUSE_PRO_USB_PID:
                    return "SpaceMouse Pro";
                case SPACEPILOT_USB_PID:
                    return "SpacePilot";
                case SPACEPILOT_PRO_USB_PID:
                    return "SpacePilot PRO";
                case SPACEMOUSE_TOUCH_USB_PID:
                    // The returned string is used as it stands as the key in the lookup switches
                    // below, so it has to stay in step with their case labels.
                    return "LIPARI";
                // Stacked labels share one body, so any of the three wireless IDs returns the same
                // name.
                case SPACEMOUSE_WIRELESS_PID_BT:
                case SPACEMOUSE_WIRELESS_PID_NR:
                case SPACEMOUSE_WIRELESS_PID_USB:
                    return "SpaceMouse Wireless";
                // Any ID not listed, including 0 or a negative value, returns this placeholder
                // name. None of the lookup methods has a case for it, so such a device gets the
                // fallback images and the "unknown device" label.
                default:
                    return "Unknown device";
            }
        }

        /// <summary>
        /// Returns the smaller per-device bitmap chosen solely by Name. It never returns null:
        /// every branch, including the default, names a resource.
        /// </summary>
        public System.Drawing.Bitmap GetSmallImage()
        {
            // Switch on a string uses ordinal, case-sensitive equality; a null Name does not throw
            // here but simply reaches the default branch.
            switch (Name)
            {
                case "SpaceNavigator":
                    return Properties.Resources.SN_Head;
                case "SpaceNavigator for Notebooks":
                    return Properties.Resources.SNfN_Head;
                case "SpaceExplorer":
                    return Properties.Resources.SE_Head;
                case "SpaceMouse Pro":
                    return Properties.Resources.SMPro_Head;
                case "SpacePilot":
                    return Properties.Resources.SP_Head;
                case "SpacePilot PRO":
                    return Properties.Resources.SPP_Head;
                case "LIPARI":
                    return Properties.Resources.SMT_Head;
                case "SpaceMouse Wireless":
                    return Properties.Resources.SMW_Head;
                // Unknown or mismatched names reuse the first device's small image instead of
                // returning null, so callers always get a bitmap even for "Unknown device".
                default:
                    return Properties.Resources.SN_Head;
            }
        }

        /// <summary>
        /// Same selection as GetSmallImage but for the larger per-device picture; the two methods
        /// list the same names and must be extended together when a device is added.
        /// </summary>
        public System.Drawing.Bitmap GetImage()
        {
            switch (Name)
            {
                case "SpaceNavigator":
                    return Properties.Resources.SN_Content_2;
                case "SpaceNavigator for Notebooks":
                    return Properties.Resources.SNFN_Content_2;
                case "SpaceExplorer":
                    return Properties.Resources.SE_Content_2;
                case "SpaceMouse Pro":
                    return Properties.Resources.SMPro_Content_2;
                case "SpacePilot":
                    return Properties.Resources.SP_Content_2;
                case "SpacePilot PRO":
                    return Properties.Resources.SPP_Content_2;
                case "LIPARI":
                    return Properties.Resources.SMT_Content_2;
                case "SpaceMouse Wireless":
                    return Properties.Resources.SMW_Content_2;
                // Same fallback policy as GetSmallImage: an unrecognised name gets the first
                // device's large picture, never null.
                default:
                    return Properties.Resources.SN_Content_2;
            }
        }

        /// <summary>
        /// Two-level lookup: the outer switch picks the device by Name, the inner one picks a
        /// bitmap for the button by buttonID.Value. Within a known device, any button string not
        /// listed returns that device's base content image, and an unknown device always gets the
        /// first device's base image. Some branches return null, so callers must handle a null
        /// bitmap. A null buttonID throws when .Value is read for a known device.
        /// </summary>
        public System.Drawing.Bitmap GetButtonOverlayImage(HIDButtonID buttonID)
        {
            switch (Name)
            {
                case "SpaceNavigator":
                    // Only the first two button IDs have dedicated bitmaps here; "HIDButton_3" or
                    // a long-press ID returns the base content image.
                    switch (buttonID.Value)
                    {
                        case "HIDButton_1":
                            return Properties.Resources.SN_key_left;
                        case "HIDButton_2":
                            return Properties.Resources.SN_key_right;
                        default:
                            return Properties.Resources.SN_Content_1;
                    }
                case "SpaceNavigator for Notebooks":
                    switch (buttonID.Value)
                    {
                        case "HIDButton_1":
                            return Properties.Resources.SNFN_key_left;
                        case "HIDButton_2":
                            return Properties.Resources.SNFN_key_right;
                        default:
                            return Properties.Resources.SNFN_Content_1;
                    }
                // Button IDs 1 to 15 run contiguously here. Example: "HIDButton_15" returns
                // SE_key_2D, and GetButtonName gives "2D" for the same ID.
                case "SpaceExplorer":
                    switch (buttonID.Value)
                    {
                        case "HIDButton_1":
                            return Properties.Resources.SE_key_1;
                        case "HIDButton_2":
                            return Properties.Resources.SE_key_2;
                        case "HIDButton_3":
                            return Properties.Resources.SE_key_T;
                        case "HIDButton_4":
                            return Properties.Resources.SE_key_L;
                        case "HIDButton_5":
                            return Properties.Resources.SE_key_R;
                        case "HIDButton_6":
                            return Properties.Resources.SE_key_F;
                        case "HIDButton_7":
                            return Properties.Resources.SE_key_esc;
                        case "HIDButton_8":
                            return Properties.Resources.SE_key_alt;
                        case "HIDButton_9":
                            return Properties.Resources.SE_key_shift;
                        case "HIDButton_10":
                            return Properties.Resources.SE_key_ctrl;
                        case "HIDButton_11":
                            return Properties.Resources.SE_key_fit;
                        case "HIDButton_12":
                            return Properties.Resources.SE_key_panel;
                        case "HIDButton_13":
                            return Properties.Resources.SE_key_plus;
                        case "HIDButton_14":
                            return Properties.Resources.SE_key_minus;
                        case "HIDButton_15":
                            return Properties.Resources.SE_key_2D;
                        default:
                            return Properties.Resources.SE_Content_1;
                    }
                // Button IDs here are sparse: 4, 7, 8, 10 to 12 and 17 to 22 have no case and fall
                // to the base content image. The same ID numbers mean the same labels as in the
                // larger device below for most keys, so one ID string can be shared across both
                // layouts.
                case "SpaceMouse Pro":
                    switch (buttonID.Value)
                    {
                        case "HIDButton_1":
                            return Properties.Resources.SMPro_key_menu;
                        case "HIDButton_2":
                            return Properties.Resources.SMPro_key_fit;
                        case "HIDButton_3":
                            return Properties.Resources.SMPro_key_T;
                        // "HIDButton_4" is not listed, so it takes the default branch below rather
                        // than a key bitmap.
                        case "HIDButton_5":
                            return Properties.Resources.SMPro_key_R;
                        case "HIDButton_6":
                            return Properties.Resources.SMPro_key_F;
                        case "HIDButton_9":
                            return Properties.Resources.SMPro_key_90degree_rotation_1;
                        case "HIDButton_13":
                            return Properties.Resources.SMPro_key_1;
                        case "HIDButton_14":
                            return Properties.Resources.SMPro_key_2;
                        case "HIDButton_15":
                            return Properties.Resources.SMPro_key_3;
                        case "HIDButton_16":
                            return Properties.Resources.SMPro_key_4;
                        case "HIDButton_23":
                            return Properties.Resources.SMPro_key_esc;
                        case "HIDButton_24":
                            return Properties.Resources.SMPro_key_alt;
                        case "HIDButton_25":
                            return Properties.Resources.SMPro_key_shift;
                        case "HIDButton_26":
                            return Properties.Resources.SMPro_key_ctrl;
                        case "HIDButton_27":
                            return Properties.Resources.SMPro_key_2D;
                        // Also reached by the "LongPressButton_n" strings that GetButtonName
                        // labels for this device, since no long-press ID has its own bitmap; they
                        // all show the base content image.
                        default:
                            return Properties.Resources.SMPro_Content_1;
                    }
                // IDs 1 to 21 each map to a key bitmap; its labels in GetButtonName follow the
                // same numbering, so "HIDButton_7" is the "T" key in both methods.
                case "SpacePilot":
                    switch (buttonID.Value)
                    {
                        case "HIDButton_1":
                            return Properties.Resources.SP_key_1;
                        case "HIDButton_2":
                            return Properties.Resources.SP_key_2;
                        case "HIDButton_3":
                            return Properties.Resources.SP_key_3;
                        case "HIDButton_4":
                            return Properties.Resources.SP_key_4;
                        case "HIDButton_5":
                            return Properties.Resources.SP_key_5;
                        case "HIDButton_6":
                            return Properties.Resources.SP_key_6;
                        case "HIDButton_7":
                            return Properties.Resources.SP_key_T;
                        case "HIDButton_8":
                            return Properties.Resources.SP_key_L;
                        case "HIDButton_9":
                            return Properties.Resources.SP_key_R;
                        case "HIDButton_10":
                            return Properties.Resources.SP_key_F;
                        case "HIDButton_11":
                            return Properties.Resources.SP_key_esc;
                        case "HIDButton_12":
                            return Properties.Resources.SP_key_alt;
                        case "HIDButton_13":
                            return Properties.Resources.SP_key_shift;
                        case "HIDButton_14":
                            return Properties.Resources.SP_key_ctrl;
                        case "HIDButton_15":
                            return Properties.Resources.SP_key_fit;
                        case "HIDButton_16":
                            return Properties.Resources.SP_key_panel;
                        case "HIDButton_17":
                            return Properties.Resources.SP_key_plus;
                        case "HIDButton_18":
                            return Properties.Resources.SP_key_minus;
                        case "HIDButton_19":
                            return Properties.Resources.SP_key_dom;
                        case "HIDButton_20":
                            return Properties.Resources.SP_key_3D;
                        case "HIDButton_21":
                            return Properties.Resources.SP_key_config;
                        default:
                            return Properties.Resources.SP_Content_1;                            
                    }
                // The widest table, IDs 1 to 31 without gaps; anything past 31 or a non-HID string
                // falls to the base content image.
                case "SpacePilot PRO":
                    switch (buttonID.Value)
                    {
                        case "HIDButton_1":
                            return Properties.Resources.SPP_key_menu;
                        case "HIDButton_2":
                            return Properties.Resources.SPP_key_fit;
                        case "HIDButton_3":
                            return Properties.Resources.SPP_key_T;
                        case "HIDButton_4":
                            return Properties.Resources.SPP_key_L;
                        case "HIDButton_5":
                            return Properties.Resources.SPP_key_R;
                        case "HIDButton_6":
                            return Properties.Resources.SPP_key_F;
                        case "HIDButton_7":
                            return Properties.Resources.SPP_key_b;
                        case "HIDButton_8":
                            return Properties.Resources.SPP_key_bk;
                        case "HIDButton_9":
                            return Properties.Resources.SPP_key_90degree_rotation_1;
                        case "HIDButton_10":
                            return Properties.Resources.SPP_key_90degree_rotation_2;
                        case "HIDButton_11":
                            return Properties.Resources.SPP_key_iso1;
                        case "HIDButton_12":
                            return Properties.Resources.SPP_key_iso2;
                        case "HIDButton_13":
                            return Properties.Resources.SPP_key_1;
                        case "HIDButton_14":
                            return Properties.Resources.SPP_key_2;
                        case "HIDButton_15":
                            return Properties.Resources.SPP_key_3;
                        case "HIDButton_16":
                            return Properties.Resources.SPP_key_4;
                        case "HIDButton_17":
                            return Properties.Resources.SPP_key_5;
                        case "HIDButton_18":
                            return Properties.Resources.SPP_key_6;
                        case "HIDButton_19":
                            return Properties.Resources.SPP_key_7;
                        case "HIDButton_20":
                            return Properties.Resources.SPP_key_8;
                        case "HIDButton_21":
                            return Properties.Resources.SPP_key_9;
                        case "HIDButton_22":
                            return Properties.Resources.SPP_key_10;
                        case "HIDButton_23":
                            return Properties.Resources.SPP_key_esc;
                        case "HIDButton_24":
                            return Properties.Resources.SPP_key_alt;
                        case "HIDButton_25":
                            return Properties.Resources.SPP_key_shift;
                        case "HIDButton_26":
                            return Properties.Resources.SPP_key_ctrl;
                        case "HIDButton_27":
                            return Properties.Resources.SPP_key_rotation;
                        case "HIDButton_28":
                            return Properties.Resources.SPP_key_pan_zoom;
                        case "HIDButton_29":
                            return Properties.Resources.SPP_key_dom;
                        case "HIDButton_30":
                            return Properties.Resources.SPP_key_plus;
                        case "HIDButton_31":
                            return Properties.Resources.SPP_key_minus;
                        default:
                            return Properties.Resources.SPP_Content_1;
                    }
                // Unlike the devices above, a known button here yields null rather than a bitmap.
                case "LIPARI":
                    // no overlay images for this device yet
                    switch (buttonID.Value)
                    {
                        // IDs 1 to 22 are grouped so all return null, while any other string, such
                        // as "HIDButton_23" or a long-press ID, still returns the base content
                        // image below. A caller drawing the result must check for null first.
                        case "HIDButton_1":
                        case "HIDButton_2":
                        case "HIDButton_3":
                        case "HIDButton_4":
                        case "HIDButton_5":
                        case "HIDButton_6":
                        case "HIDButton_7":
                        case "HIDButton_8":
                        case "HIDButton_9":
                        case "HIDButton_10":
                        case "HIDButton_11":
                        case "HIDButton_12":
                        case "HIDButton_13":
                        case "HIDButton_14":
                        case "HIDButton_15":
                        case "HIDButton_16":
                        case "HIDButton_17":
                        case "HIDButton_18":
                        case "HIDButton_19":
                        case "HIDButton_20":
                        case "HIDButton_21":
                        case "HIDButton_22":
                            return null;
                        // Only IDs outside 1 to 22 reach this branch, so this device shows its
                        // base image for unmapped input and nothing for mapped buttons.
                        default:                            
                            return Properties.Resources.SMT_Content_1;
                    }
                // Same pattern as the preceding device: the two known buttons return null and
                // everything else returns the base content image. Example: "HIDButton_2" gives
                // null, "HIDButton_3" gives SMW_Content_1.
                case "SpaceMouse Wireless":
                    switch(buttonID.Value)
                    {
                        case "HIDButton_1":
                        case "HIDButton_2":
                            return null;
                        default:
                            return Properties.Resources.SMW_Content_1;
                    }
                // Also taken when Name is null or the "Unknown device" string from PIDToName,
                // returning the first device's base content image.
                default:
                    return Properties.Resources.SN_Content_1;
            }
        }

        /// <summary>
        /// Returns a short label for a button, looked up by Name and then id.Value. Unknown buttons
        /// on a known device give "?", and an unknown device gives "unknown device" regardless of
        /// id. It never returns null. For a known device a null id throws when .Value is read.
        /// </summary>
        public string GetButtonName(HIDButtonID id)
        {
            // The outer cases list the same eight names as the image methods, and a label table
            // and an overlay table should cover the same IDs to keep text and pictures consistent.
            switch (this.Name)
            {
                // Only the two side buttons are named; any other ID, including long-press IDs,
                // gives "?".
                case "SpaceNavigator":
                {
                    switch (id.Value)
                    {
                        case "HIDButton_1":
                            return "L";
                        case "HIDButton_2":
                            return "R";
                        default:
                            return "?";
                    }
                }
                // Identical table to the previous device; the two are kept as separate cases, so a
                // change to one is not applied to the other.
                case "SpaceNavigator for Notebooks":
                {
                    switch (id.Value)
                    {
                        case "HIDButton_1":
                            return "L";
                        case "HIDButton_2":
                            return "R";
                        default:
                            return "?";
                    }
                }
                // Labels follow the same ID order as this device's overlay bitmaps, so for example
                // "HIDButton_20" is "3D Lock" here and SP_key_3D there.
                case "SpacePilot":
                {
                    switch (id.Value)
                    {
                        case "HIDButton_1":
                            return "1";
                        case "HIDButton_2":
                            return "2";
                        case "HIDButton_3":
                            return "3";
                        case "HIDButton_4":
                            return "4";
                        case "HIDButton_5":
                            return "5";
                        case "HIDButton_6":
                            return "6";
                        case "HIDButton_7":
                            return "T";
                        case "HIDButton_8":
                            return "L";
                        case "HIDButton_9":
                            return "R";
                        case "HIDButton_10":
                            return "F";
                        case "HIDButton_11":
                            return "Esc";
                        case "HIDButton_12":
                            return "Alt";
                        case "HIDButton_13":
                            return "Shift";
                        case "HIDButton_14":
                            return "Ctrl";
                        case "HIDButton_15":
                            return "Fit";
                        case "HIDButton_16":
                            return "Panel";
                        case "HIDButton_17":
                            return "+";
                        case "HIDButton_18":
                            return "-";
                        case "HIDButton_19":
                            return "Dom";
                        case "HIDButton_20":
                            return "3D Lock";
                        case "HIDButton_21":
                            return "Config";
                        default:
                            return "?";
                    }
                }
                // Covers IDs 1 to 31 contiguously, matching its overlay table one to one;
                // "HIDButton_9" and "HIDButton_10" are the two roll directions.
                case "SpacePilot PRO":
                {
                    switch (id.Value)
                    {
                        case "HIDButton_1":
                            return "Menu";
                        case "HIDButton_2":
                            return "Fit";
                        case "HIDButton_3":
                            return "T";
                        case "HIDButton_4":
                            return "L";
                        case "HIDButton_5":
                            return "R";
                        case "HIDButton_6":
                            return "F";
                        case "HIDButton_7":
                            return "B";
                        case "HIDButton_8":
                            return "Bk";
                        case "HIDButton_9":
                            return "Roll +";
                        case "HIDButton_10":
                            return "Roll -";
                        case "HIDButton_11":
                            return "Iso1";
                        case "HIDButton_12":
                            return "Iso2";
                        case "HIDButton_13":
                            return "1";
                        case "HIDButton_14":
                            return "2";
                        case "HIDButton_15":
                            return "3";
                        case "HIDButton_16":
                            return "4";
                        case "HIDButton_17":
                            return "5";
                        case "HIDButton_18":
                            return "6";
                        case "HIDButton_19":
                            return "7";
                        case "HIDButton_20":
                            return "8";
                        case "HIDButton_21":
                            return "9";
                        case "HIDButton_22":
                            return "10";
                        case "HIDButton_23":
                            return "Esc";
                        case "HIDButton_24":
                            return "Alt";
                        case "HIDButton_25":
                            return "Shift";
                        case "HIDButton_26":
                            return "Ctrl";
                        case "HIDButton_27":
                            return "Rot";
                        case "HIDButton_28":
                            return "Pan Zoom";
                        case "HIDButton_29":
                            return "Dom";
                        case "HIDButton_30":
                            return "+";
                        case "HIDButton_31":
                            return "-";
                        default:
                            return "?";
                    }
                }
                // IDs 1 to 15 match the overlay cases for this device one to one, so a new key
                // here needs a matching bitmap case there.
                case "SpaceExplorer":
                {
                    switch (id.Value)
                    {
                        case "HIDButton_1":
                            return "1";
                        case "HIDButton_2":
                            return "2";
                        case "HIDButton_3":
                            return "T";
                        case "HIDButton_4":
                            return "L";
                        case "HIDButton_5":
                            return "R";
                        case "HIDButton_6":
                            return "F";
                        case "HIDButton_7":
                            return "Esc";
                        case "HIDButton_8":
                            return "Alt";
                        case "HIDButton_9":
                            return "Shift";
                        case "HIDButton_10":
                            return "Ctrl";
                        case "HIDButton_11":
                            return "Fit";
                        case "HIDButton_12":
                            return "Panel";
                        case "HIDButton_13":
                            return "+";
                        case "HIDButton_14":
                            return "-";
                        case "HIDButton_15":
                            return "2D";
                        default:
                            return "?";
                    }
                }
                // Uses the same sparse HID IDs as the larger device for shared keys, plus a
                // separate set of long-press ID strings that only this device labels.
                case "SpaceMouse Pro":
                {
                    switch (id.Value)
                    {
                        case "HIDButton_1":
                            return "Menu";
                        case "HIDButton_2":
                            return "Fit";
                        case "HIDButton_3":
                            return "T";
                        case "HIDButton_5":
                            return "R";
                        case "HIDButton_6":
                            return "F";
                        case "HIDButton_9":
                            return "Roll +";
                        case "HIDButton_13":
                            return "1";
                        case "HIDButton_14":
                            return "2";
                        case "HIDButton_15":
                            return "3";
                        case "HIDButton_16":
                            return "4";
                        case "HIDButton_23":
                            return "Esc";
                        case "HIDButton_24":
                            return "Alt";
                        case "HIDButton_25":
                            return "Shift";
                        case "HIDButton_26":
                            return "Ctrl";
                        case "HIDButton_27":
                            return "Rot";
                        
                        // Long-press IDs 1 to 32 map to "LP" followed by the same number; they
                        // have no bitmap in GetButtonOverlayImage, which returns the base content
                        // image for them. A number past 32 gets "?".
                        case "LongPressButton_1":
                            return "LP1";
                        case "LongPressButton_2":
                            return "LP2";
                        case "LongPressButton_3":
                            return "LP3";
                        case "LongPressButton_4":
                            return "LP4";
                        case "LongPressButton_5":
                            return "LP5";
                        case "LongPressButton_6":
                            return "LP6";
                        case "LongPressButton_7":
                            return "LP7";
                        case "LongPressButton_8":
                            return "LP8";
                        case "LongPressButton_9":
                            return "LP9";
                        case "LongPressButton_10":
                            return "LP10";
                        case "LongPressButton_11":
                            return "LP11";
                        case "LongPressButton_12":
                            return "LP12";
                        case "LongPressButton_13":
                            return "LP13";
                        case "LongPressButton_14":
                            return "LP14";
                        case "LongPressButton_15":
                            return "LP15";
                        case "LongPressButton_16":
                            return "LP16";
                        case "LongPressButton_17":
                            return "LP17";
                        case "LongPressButton_18":
                            return "LP18";
                        case "LongPressButton_19":
                            return "LP19";
                        case "LongPressButton_20":
                            return "LP20";
                        case "LongPressButton_21":
                            return "LP21";
                        case "LongPressButton_22":
                            return "LP22";
                        case "LongPressButton_23":
                            return "LP23";
                        case "LongPressButton_24":
                            return "LP24";
                        case "LongPressButton_25":
                            return "LP25";
                        case "LongPressButton_26":
                            return "LP26";
                        case "LongPressButton_27":
                            return "LP27";
                        case "LongPressButton_28":
                            return "LP28";
                        case "LongPressButton_29":
                            return "LP29";
                        case "LongPressButton_30":
                            return "LP30";
                        case "LongPressButton_31":
                            return "LP31";
                        case "LongPressButton_32":
                            return "LP32";
                        
                        // Also reached by the HID IDs skipped above, such as "HIDButton_4", so
                        // they display as "?" even though the device name is known.
                        default:
                            return "?";
                    }
                }
                // This table repeats the first 22 labels of the larger device's table, while
                // GetButtonOverlayImage returns null for these same IDs, so the label is the only
                // per-button display data this device has.
                case "LIPARI":
                    switch (id.Value)
                    {
                        case "HIDButton_1":
                            return "Menu";
                        case "HIDButton_2":
                            return "Fit";
                        case "HIDButton_3":
                            return "T";
                        case "HIDButton_4":
                            return "L";
                        case "HIDButton_5":
                            return "R";
                        case "HIDButton_6":
                            return "F";
                        case "HIDButton_7":
                            return "B";
                        case "HIDButton_8":
                            return "Bk";
                        case "HIDButton_9":
                            return "Roll +";
                        case "HIDButton_10":
                            return "Roll -";
                        case "HIDButton_11":
                            return "Iso1";
                        case "HIDButton_12":
                            return "Iso2";
                        case "HIDButton_13":
                            return "1";
                        case "HIDButton_14":
                            return "2";
                        case "HIDButton_15":
                            return "3";
                        case "HIDButton_16":
                            return "4";
                        case "HIDButton_17":
                            return "5";
                        case "HIDButton_18":
                            return "6";
                        case "HIDButton_19":
                            return "7";
                        case "HIDButton_20":
                            return "8";
                        case "HIDButton_21":
                            return "9";
                        case "HIDButton_22":
                            return "10";
                        default:
                            return "?";
                    }
                // Only two keys are named; they are also the two IDs for which the overlay method
                // returns null.
                case "SpaceMouse Wireless":
                {
                    switch (id.Value)
                    {
                        case "HIDButton_1":
                            return "Menu";
                        case "HIDButton_2":
                            return "Fit";
                        default:
                            return "?";
                    }
                }
            // Catches every unmatched Name, including null and the "Unknown device" string
            // PIDToName returns, since case labels compare with exact case. The result differs
            // from that string in capitalisation, so code comparing the two should not expect them
            // to be equal.
            default:
                    return "unknown device";
            }
        }
    }
}
