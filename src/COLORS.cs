/*
 * Shared color constants, parsed once from hex strings and read-only for the rest of the app.
 */
using Xamarin.Forms;

namespace GenericApp {
    public static class COLORS {
        public static readonly Color StrongColor  = Color.FromHex("#764A9E");
        public static readonly Color LineColor = Color.FromHex("#be9fda");
        public static readonly Color StrongColor2 = Color.FromHex("#FF00FF");
    }
}
