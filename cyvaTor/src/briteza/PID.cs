namespace briteza
{
    /// <summary>
    /// USB product ids of the devices with a key table in Devicekeys, as in lcdcfg.xml's hex
    /// ProductID.
    /// </summary>
    enum PID
    {
        eSpacePilot = 0xC625,
        eSpaceNavigator = 0xC626,
        eSpaceExplorer = 0xC627,
        eSpaceNavigatorForNotebooks = 0xC628,
        eSpacePilotPRO = 0xC629,
    }
}
