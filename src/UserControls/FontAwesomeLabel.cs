/*
 * Label that sets its font family to the FontAwesome name in both constructors, so assigned Text
 * is drawn in that font.
 */
using Xamarin.Forms;

namespace GenericApp.UserControls
{
    public class FontAwesomeLabel : Label
    {
        public static readonly string FontAwesomeName = "FontAwesome";

        public FontAwesomeLabel()
        {
            FontFamily = FontAwesomeName;
        }

        /// <summary>
        /// A call with no argument binds to the parameterless constructor, not to this one.
        /// </summary>
        public FontAwesomeLabel(string fontAwesomeLabel = null)
        {
            FontFamily = FontAwesomeName;
            Text = fontAwesomeLabel;
        }
    }
}
