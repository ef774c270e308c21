/*
 * Read-only, one-character string constants for use as label text, such as in a FontAwesomeLabel.
 */
namespace GenericApp.UserControls
{
    public static class Icon
    {
        public static readonly string FAGlass = "\uf000";
        public static readonly string FAMusic = "\uf001";
        public static readonly string FASearch = "\uf002";
        public static readonly string FAEnvelopeO = "\uf003";
    }
}
