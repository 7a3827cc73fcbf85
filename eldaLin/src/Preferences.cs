/*
 * Wraps the application's Properties.Settings.Default in static typed properties used by the
 * keypad window. Setters change only the in-memory settings; nothing here saves them.
 * InitialPosition is stored as the enum member's name, and NextToInputCursor is a boolean view of
 * that same setting.
 */
using System;
using System.Windows;

namespace _eldaLin
{
    public class Preferences
    {
        /// <summary>
        /// Members start at 1 and are persisted by name, not by number.
        /// </summary>
        public enum eInitialPosition
        {
            NextToInputCursor = 1,
            NearToMouseCursor = 2,
            LastPosition = 3,
        }

        /// <summary>
        /// Reading gives true only for NextToInputCursor; assigning false selects LastPosition,
        /// never NearToMouseCursor.
        /// </summary>
        public static Boolean NextToInputCursor
        {
            get
            {
                return (InitialPosition == eInitialPosition.NextToInputCursor);
            }
            set
            {
                if (value)
                {
                    InitialPosition = eInitialPosition.NextToInputCursor;
                }
                else
                {
                    InitialPosition = eInitialPosition.LastPosition;
                }
            }
        }

        /// <summary>
        /// Matches the stored string against each member's name with exact, case-sensitive
        /// comparison. "LastPosition" yields LastPosition, while "lastposition", an empty string or
        /// an unknown name falls back to NextToInputCursor.
        /// </summary>
        public static eInitialPosition InitialPosition
        {
            get
            {
                eInitialPosition val = eInitialPosition.NextToInputCursor;

                String name = _eldaLin.Properties.Settings.Default.InitialPosition;
                System.Array values = Enum.GetValues(typeof(eInitialPosition));
                foreach (eInitialPosition value in values)
                {
                    if (value.ToString() == name)
                    {
                        return value;
                    }
                }

                return val;
            }

            set
            {
                _eldaLin.Properties.Settings.Default.InitialPosition = value.ToString();
            }
        }

        /// <summary>
        /// Window top-left as Left and Top.
        /// </summary>
        public static Point Position
        {
            get
            {
                return _eldaLin.Properties.Settings.Default.Position;
            }
            set
            {
                _eldaLin.Properties.Settings.Default.Position = value;
            }
        }

        public static Boolean AutoHide
        {
            get
            {
                return _eldaLin.Properties.Settings.Default.AutoHide;
            }
            set
            {
                _eldaLin.Properties.Settings.Default.AutoHide = value;
            }
        }

        public static Boolean HideBackground
        {
            get
            {
                return _eldaLin.Properties.Settings.Default.HideBackground;
            }
            set
            {
                _eldaLin.Properties.Settings.Default.HideBackground = value;
            }
        }

        public static Boolean MoveMouseOntoWindow
        {
            get
            {
                return _eldaLin.Properties.Settings.Default.MoveMouseOntoWindow;
            }
            set
            {
                _eldaLin.Properties.Settings.Default.MoveMouseOntoWindow = value;
            }
        }

        /// <summary>
        /// X holds the width and Y the height.
        /// </summary>
        public static Point Size
        {
            get
            {
                return _eldaLin.Properties.Settings.Default.Size;
            }
            set
            {
                _eldaLin.Properties.Settings.Default.Size = value;
            }
        }
    }
}
