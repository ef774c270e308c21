/*
 * Shows a white page with one centred hint about opening the master menu, worded for the platform
 * the app runs on.
 */
using Xamarin.Forms;

namespace GenericApp.ContentPages
{
	public class DetailPage : ContentPage
	{
		public DetailPage ()
		{
			this.BackgroundColor = Color.White;
			var swipeLeftMessage = "Slide > to see the master menu";
			// Android gets the action-bar wording, and every other platform keeps the slide
			// message.
			if(Device.OS == TargetPlatform.Android)
			{
				swipeLeftMessage = "Click the action bar dots to se the master/menu";
			}
			var stack = new StackLayout ();
			stack.HorizontalOptions = LayoutOptions.Center;
			stack.Padding = new Thickness (10, 40, 10, 10);
			stack.Children.Add(new Label() { Text = swipeLeftMessage});
			Content = stack;
		}
	}
}
