namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Controls the gravity and positioning of popup windows, such as the popup presented
    /// when an achievement is unlocked.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// These combine as bit flags: TOP | CENTER_HORIZONTAL gives 0x31.
        /// </summary>
        TOP = 0x30,
        BOTTOM = 0x50,
        LEFT = 0x03,
        RIGHT = 0x05,
        CENTER_HORIZONTAL = 0x01
    }
}
