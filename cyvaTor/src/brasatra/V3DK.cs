namespace brasatra
{
    /// <summary>
    /// Virtual keys of a 3D mouse, numbered in the order of Virtualkeys.KeyId. A device without a
    /// key table sends HIDButton_N as (V3DK)N.
    /// </summary>
    public enum V3DK
    {
        INVALID = 0,
        MENU,
        FIT,
        TOP,
        LEFT,
        RIGHT,
        FRONT,
        BOTTOM,
        BACK,
        ROLL_CW,
        ROLL_CCW,
        ISO1,
        ISO2,
        P1,
        P2,
        P3,
        P4,
        P5,
        P6,
        P7,
        P8,
        P9,
        P10,
        ESC,
        ALT,
        SHIFT,
        CTRL,
        ROTATE,
        PANZOOM,
        DOMINANT,
        PLUS,
        MINUS,
        SPIN_CW,
        SPIN_CCW,
        TILT_CW,
        TILT_CCW,

        /// <summary>
        /// No key: a button that maps to it is dropped.
        /// </summary>
        None = INVALID
    }
}
