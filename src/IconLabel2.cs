/*
 * A Label whose constructor sets its margin to zero on every side.
 */
using Xamarin.Forms;


namespace GenericApp {
    public class IconLabel2 : Label {
        public IconLabel2() {
            this.Margin = 0;
           
        }

    }
}
