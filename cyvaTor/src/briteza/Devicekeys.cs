/*
 * Translates between a device's HID button numbers and V3DK virtual keys, per product id. Each
 * per-device array is indexed by button number with index 0 as INVALID, and _3dmouseVirtualKeys
 * picks the array for a pid. GetKey reads from that array and GetHidButton searches it.
 */
using brasatra;

namespace briteza
{
    /// <summary>
    /// Handles the association of a HID button with a Virtual key, depending on the 3Dmouse type.
    /// </summary>
    class Devicekeys
    {
        /// <summary>
        /// Buttons 1 and 2 give P1 and P2 on this device; 16 entries cover buttons 1 to 15.
        /// </summary>
        private static V3DK [] SpaceExplorerKeys =
        {
            V3DK.INVALID,
            V3DK.P1,    //Stands for A
            V3DK.P2,    //As B
            V3DK.TOP,
            V3DK.LEFT,
            V3DK.RIGHT,
            V3DK.FRONT,
            V3DK.ESC,
            V3DK.ALT,
            V3DK.SHIFT,
            V3DK.CTRL,
            V3DK.FIT,
            V3DK.MENU,
            V3DK.PLUS,
            V3DK.MINUS,
            V3DK.ROTATE
        };

        private static V3DK[] SpacePilotKeys =
        {
            V3DK.INVALID,
            V3DK.P1,
            V3DK.P2,
            V3DK.P3,
            V3DK.P4,
            V3DK.P5,
            V3DK.P6,
            V3DK.TOP,
            V3DK.LEFT,
            V3DK.RIGHT,
            V3DK.FRONT,
            V3DK.ESC,
            V3DK.ALT,
            V3DK.SHIFT,
            V3DK.CTRL,
            V3DK.FIT,
            V3DK.MENU,
            V3DK.PLUS,
            V3DK.MINUS,
            V3DK.DOMINANT,
            V3DK.ROTATE
        };

        /// <summary>
        /// Shared by both SpaceNavigator pids in the table below: button 1 is MENU, 2 is FIT, and
        /// anything higher is INVALID.
        /// </summary>
        private static V3DK[] SpaceNavigatorKeys =
        {
            V3DK.INVALID,
            V3DK.MENU,
            V3DK.FIT
        };

        /// <summary>
        /// Same order as Keys in Virtualkeys without the spin and tilt keys, shifted by one so
        /// button 13 is P1 and button 31 is MINUS.
        /// </summary>
        private static V3DK[] SpacePilotProKeys =
        {
            V3DK.INVALID,
            V3DK.MENU,
            V3DK.FIT,
            V3DK.TOP,
            V3DK.LEFT,
            V3DK.RIGHT,
            V3DK.FRONT,
            V3DK.BOTTOM,
            V3DK.BACK,
            V3DK.ROLL_CW,
            V3DK.ROLL_CCW,
            V3DK.ISO1,
            V3DK.ISO2,
            V3DK.P1,
            V3DK.P2,
            V3DK.P3,
            V3DK.P4,
            V3DK.P5,
            V3DK.P6,
            V3DK.P7,
            V3DK.P8,
            V3DK.P9,
            V3DK.P10,
            V3DK.ESC,
            V3DK.ALT,
            V3DK.SHIFT,
            V3DK.CTRL,
            V3DK.ROTATE,
            V3DK.PANZOOM,
            V3DK.DOMINANT,
            V3DK.PLUS,
            V3DK.MINUS,
        };


        private struct VirtualKeys
        {
            public PID Pid;
            public int Keys;
            public V3DK[] VKeys;
            public VirtualKeys(PID pid, int keys, V3DK [] vkeys)
            {
                Pid = pid;
                Keys = keys;
                VKeys = vkeys;
            }
        };

        private static VirtualKeys[] _3dmouseVirtualKeys =
        {
            new VirtualKeys(PID.eSpacePilot, SpacePilotKeys.Length, SpacePilotKeys),
            new VirtualKeys(PID.eSpaceExplorer, SpaceExplorerKeys.Length, SpaceExplorerKeys),
            new VirtualKeys(PID.eSpaceNavigator, SpaceNavigatorKeys.Length, SpaceNavigatorKeys),
            new VirtualKeys(PID.eSpaceNavigatorForNotebooks, SpaceNavigatorKeys.Length, SpaceNavigatorKeys),
            new VirtualKeys(PID.eSpacePilotPRO, SpacePilotProKeys.Length, SpacePilotProKeys),
        };

        /// <summary>
        /// For a known pid the button number indexes that pid's array, and a number past its end
        /// gives INVALID; e.g. SpacePilot button 7 is TOP and button 21 is INVALID. For a pid not
        /// in the table, the button number is cast straight to V3DK unchanged.
        /// </summary>
        public static V3DK GetKey(int pid, int hidKeyCode)
        {
            V3DK vkey = (V3DK)hidKeyCode;
            for(int i1 = 0; i1 < _3dmouseVirtualKeys.Length; i1++)
            {
                if (pid == (int)_3dmouseVirtualKeys[i1].Pid)
                {
                    if (hidKeyCode < _3dmouseVirtualKeys[i1].VKeys.Length)
                    {
                        vkey = _3dmouseVirtualKeys[i1].VKeys[hidKeyCode];
                    }
                    else
                    {
                        vkey = V3DK.INVALID;
                    }
                    break;
                }
            }
            return vkey;
        }

        /// <summary>
        /// Reverse of GetKey. For a known pid it returns the first index holding key, e.g.
        /// SpacePilot ROTATE gives 20, or 0 when that array lacks the key. For a pid not in the
        /// table it returns the key's own numeric value.
        /// </summary>
        public static int GetHidButton (int pid, V3DK key)
        {
            int hidKeyCode = (int)key;
            for (int i1 = 0; i1 < _3dmouseVirtualKeys.Length; i1++)
            {
                if (pid == (int)_3dmouseVirtualKeys[i1].Pid)
                {
                    hidKeyCode = 0;  // Default
                    for(int i2 = 0; i2 < _3dmouseVirtualKeys[i1].VKeys.Length; i2++)
                    {
                        if (key == _3dmouseVirtualKeys[i1].VKeys[i2])
                        {
                            return i2;
                        }
                    }
                    hidKeyCode = 0;  // Not Found
                }
            }
            return hidKeyCode;
        }
    }
}
