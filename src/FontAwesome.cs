/*
 * Icon glyph constants given as private-use Unicode code points, meant to be shown as text in
 * labels whose font maps them.
 */
namespace GenericApp {
    /// <summary>
    /// Mutable static fields where the first four are chars and the rest strings, so a char member
    /// needs ToString where a Text string is expected.
    /// </summary>
    public class FontAwesome {
        public static char FileO     = '\uF016';
        public static char SmileO    = '\uF118';
        public static char Taxi      = '\uF1BA';
        public static char Whatsapp  = '\uF232';
        public static string Search    = "\uF002";
        public static string EnvelopeO = "\uF003";
        public static string Heart     = "\uF004";
        public static string Star      = "\uF005";
    }

    public static class Icons {
        public static readonly string FileO     = "\uF016";
        public static readonly string SmileO    = "\uF118";
        public static readonly string Taxi      = "\uF1BA";
        public static readonly string Whatsapp  = "\uF232";
        public static readonly string Search    = "\uF002";
        public static readonly string EnvelopeO = "\uF003";
        public static readonly string Heart     = "\uF004";
        public static readonly string Star      = "\uF005";

        /// <summary>
        /// These exist only in Icons and have no counterpart in FontAwesome.
        /// </summary>
        public static readonly string ListView     = "\uF022";
        public static readonly string CalendarView = "\uF073";
        public static readonly string CurrencyView = "\uF155";
        public static readonly string CommentsView = "\uF075";
        public static readonly string TravelView   = "\uF072";

    }

}
