// Stand-in for the FAB.Forms package, which no registry serves here: only the members that
// RequestView.xaml sets. The platform's renderer calls SendClicked when the button is tapped.
using System;
using Xamarin.Forms;

namespace FAB.Forms
{
    public enum FabSize
    {
        Normal,
        Mini
    }

    public class FloatingActionButton : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(FloatingActionButton));
        public static readonly BindableProperty SizeProperty = BindableProperty.Create(nameof(Size), typeof(FabSize), typeof(FloatingActionButton), FabSize.Normal);
        public static readonly BindableProperty NormalColorProperty = BindableProperty.Create(nameof(NormalColor), typeof(Color), typeof(FloatingActionButton), Color.Default);

        public event EventHandler Clicked;

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public FabSize Size
        {
            get => (FabSize)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }

        public Color NormalColor
        {
            get => (Color)GetValue(NormalColorProperty);
            set => SetValue(NormalColorProperty, value);
        }

        public void SendClicked()
        {
            if (IsEnabled)
                Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
