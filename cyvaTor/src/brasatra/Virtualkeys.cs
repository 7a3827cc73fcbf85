/*
 * Maps V3DK virtual keys to the text ids used in lcdcfg.xml and back. KeyId is a table of key and
 * id pairs searched by both lookups, with an index shortcut for key to id. Keys lists the real
 * keys and supplies only their count.
 */
using System;
using briteza;

namespace brasatra
{
    internal class Virtualkeys
    {
        /// <summary>
        /// 35 keys, which are all of KeyId except INVALID.
        /// </summary>
        private static V3DK[] Keys = new V3DK[]
        {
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
            V3DK.SPIN_CW,
            V3DK.SPIN_CCW,
            V3DK.TILT_CW,
            V3DK.TILT_CCW
        };

        private struct VirtualKeyId
        {
            public V3DK Vkey;
            public string Id;
            public VirtualKeyId(V3DK vk, string id)
            {
                Vkey = vk;
                Id = id;
            }
        };

        /// <summary>
        /// Entry order is what lets GetId's shortcut work: when a key's numeric value equals its
        /// position here, KeyId[(int)key] is its own entry. The programmable keys use ids without
        /// the P, e.g. P1 is V3DK_1.
        /// </summary>
        private static VirtualKeyId[] KeyId = new VirtualKeyId[]
        {
            new VirtualKeyId (V3DK.INVALID, "V3DK_INVALID"),
            new VirtualKeyId (V3DK.MENU, "V3DK_MENU"),
            new VirtualKeyId (V3DK.FIT, "V3DK_FIT"),
            new VirtualKeyId (V3DK.TOP,"V3DK_TOP"),
            new VirtualKeyId (V3DK.LEFT,"V3DK_LEFT"),
            new VirtualKeyId (V3DK.RIGHT,"V3DK_RIGHT"),
            new VirtualKeyId (V3DK.FRONT,"V3DK_FRONT"),
            new VirtualKeyId (V3DK.BOTTOM,"V3DK_BOTTOM"),
            new VirtualKeyId (V3DK.BACK,"V3DK_BACK"),
            new VirtualKeyId (V3DK.ROLL_CW,"V3DK_ROLL_CW"),
            new VirtualKeyId (V3DK.ROLL_CCW,"V3DK_ROLL_CCW"),
            new VirtualKeyId (V3DK.ISO1,"V3DK_ISO1"),
            new VirtualKeyId (V3DK.ISO2,"V3DK_ISO2"),
            new VirtualKeyId (V3DK.P1,"V3DK_1"),
            new VirtualKeyId (V3DK.P2,"V3DK_2"),
            new VirtualKeyId (V3DK.P3,"V3DK_3"),
            new VirtualKeyId (V3DK.P4,"V3DK_4"),
            new VirtualKeyId (V3DK.P5,"V3DK_5"),
            new VirtualKeyId (V3DK.P6,"V3DK_6"),
            new VirtualKeyId (V3DK.P7,"V3DK_7"),
            new VirtualKeyId (V3DK.P8,"V3DK_8"),
            new VirtualKeyId (V3DK.P9,"V3DK_9"),
            new VirtualKeyId (V3DK.P10, "V3DK_10"),
            new VirtualKeyId (V3DK.ESC,"V3DK_ESC"),
            new VirtualKeyId (V3DK.ALT,"V3DK_ALT"),
            new VirtualKeyId (V3DK.SHIFT,"V3DK_SHIFT"),
            new VirtualKeyId (V3DK.CTRL,"V3DK_CTRL"),
            new VirtualKeyId (V3DK.ROTATE,"V3DK_ROTATE"),
            new VirtualKeyId (V3DK.PANZOOM,"V3DK_PANZOOM"),
            new VirtualKeyId (V3DK.DOMINANT,"V3DK_DOMINANT"),
            new VirtualKeyId (V3DK.PLUS,"V3DK_PLUS"),
            new VirtualKeyId (V3DK.MINUS,"V3DK_MINUS"),
            new VirtualKeyId (V3DK.SPIN_CW, "V3DK_SPIN_CW"),
            new VirtualKeyId (V3DK.SPIN_CCW, "V3DK_SPIN_CCW"),
            new VirtualKeyId (V3DK.TILT_CW, "V3DK_TILT_CW"),
            new VirtualKeyId (V3DK.TILT_CCW, "V3DK_TILT_CCW")
        };

        /// <summary>
        /// Tries the entry at the key's numeric value first and accepts it only if it holds that
        /// key. A value outside the array throws IndexOutOfRangeException, which is caught; that
        /// case and a mismatch both fall to the linear scan. A key found in no entry yields the
        /// empty string.
        /// </summary>
        public static string GetId(V3DK virtualkey)
        {
            //Faster test, maybe ?
            try
            {
                if (KeyId[(int)virtualkey].Vkey == virtualkey)
                {
                    return KeyId[(int)virtualkey].Id;
                }
            }
            catch
            {
                //fall through to normal search
            }

            for (int i1 = 0; i1 < KeyId.Length; i1++)
            {
                if (KeyId[i1].Vkey == virtualkey)
                {
                    return KeyId[i1].Id;
                }
            }
            return "";
        }

        /// <summary>
        /// Provide the VirtualKey corresponding to a given display id. Display id are the ones used in lcdcfg.xml, e.g V3DK_BACK
        /// </summary>
        /// <param name="id"></param>
        /// <returns>The corresponding virtualkey</returns>
        public static V3DK GetVirtualKey(string id)
        {
            // The id is uppercased and then compared exactly, so v3dk_back finds BACK but a padded
            // " V3DK_BACK" does not; unknown ids give INVALID. id must not be null, since ToUpper
            // is called on it.
            string _id = id.ToUpper();
            for (int i1 = 0; i1 < KeyId.Length; i1 ++)
            {
                if (KeyId[i1].Id == _id)
                {
                    return KeyId[i1].Vkey;
                }
            }
            return V3DK.INVALID;
        }

        /// <summary>
        /// Counts Keys, so INVALID is not included and the result is 35.
        /// </summary>
        public static int Count()
        {
            return Keys.Length;
        }
    }
}
