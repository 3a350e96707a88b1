/*
 * Holds string constants, each one glyph stored as a single character or a surrogate pair, so
 * views can refer to glyphs by icon name. They are const, so each value is copied into the calling
 * assembly at compile time. Changing one needs callers to be rebuilt before they see it.
 */
namespace rentaLix.Helpers
{
    public static class Icon
    {
        public const string CheckboxBlankCircleOutline = "\uF130";
        public const string CheckCircleOutline = "\uF5E1";
        public const string CloseCircleOutline = "\uF15A";
        public const string Eye = "\uF208";
        public const string EyeOff = "\uF209";
        public const string Devices = "\uFFD0";
        public const string Home = "\uF2DC";
        public const string Logout = "\uF343";
        public const string HelpCircle = "\uF2D7";
        public const string Cube = "\uF175";
        public const string SwitchOff = "\uF522";
        public const string SwitchOn = "\uF521";
        public const string Message = "\uF365";
        public const string Referal = "\uDB80\uDDD8";
        public const string SettingAccount = "\uDB80\uDF9B";
        public const string Navigation = "\uF390";
        public const string Settings = "\uF493";
        public const string Dodgy = "\uF2FC";
        public const string BookInformationVariant = "\uDB80\uDC9A";
        /// <summary>
        /// Written as the literal character rather than an escape, so the source file's encoding
        /// must keep it intact, as for the other literal entries.
        /// </summary>
        public const string AlphaGCircleOutline = "ﯛ";
        public const string BellAlert = "ﴵ";
        public const string CubeOutline = "\uF1A7";
        public const string MessageImageOutline = "\uDB80\uDD97";
        public const string XboxControllerMenu = "﹒";
        public const string Menu = "\uF35C";
        public const string Bluetooth = "\uF0AF";
        /// <summary>
        /// Same value as CloseCircleOutline, so both names give the same glyph.
        /// </summary>
        public const string Cancel = "\uF15A";
        public const string DarkMode = "\uF301";
        public const string Horse = "\uF857";
        public const string Tack = "練";
        public const string Account = "\uDB80\uDC1D";
        public const string FeedBack = "\uF369";
        public const string Lock = "\uF33E";
        public const string MapMarkerMultiple = "\uF350";
        public const string Bee = "\uFFC1";
        public const string Map = "\uF34D";
        public const string NoteText = "\uF39E";
        public const string BeehiveOutline = "\uDB80\uDCF9";
        public const string Delete = "\uF1C0";
        public const string ChevronDown = "\uF062";
        public const string ChevronUp = "\uF04A";
        public const string Help = "\uF2D6";
        public const string BarcodeScan = "\uF072";
        public const string LocalDatabase = "\uDB80\uDF21";
        public const string Compass = "\uF18B";
        public const string SpiderWeb = "ﮦ";
        public const string MapNew = "\uDB80\uDF27";
        public const string Translate = "\uF5CA";
        public const string ActivitySummery = "凞";
        public const string Calendar = "ﷺ";
    }
}
