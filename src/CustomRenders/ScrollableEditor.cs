/*
 * An Editor subclass that adds a bindable Placeholder string. It defaults to empty, binds one-way,
 * and is stored through the BindableProperty system.
 */
using Xamarin.Forms;

namespace GenericApp.CustomRenders
{
    public class ScrollableEditor : Editor
    {
        /// <summary>
        /// The generic Create overload names the property through the lambda.
        /// </summary>
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create<ScrollableEditor, string>
        (view => view.Placeholder, string.Empty, BindingMode.OneWay, null, null);

        public ScrollableEditor()
        {
        }

        public string Placeholder
        {
            get
            {
                return (string)GetValue(PlaceholderProperty);
            }
            set
            {
                SetValue(PlaceholderProperty, value);
            }
        }

    }
}
