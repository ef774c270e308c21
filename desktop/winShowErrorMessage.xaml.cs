/*
 * Window that shows the three strings given to its constructor, the error point, message and extra
 * information, in three text boxes; the close button closes only this window.
 */
using System.Windows;
using System.Windows.Controls;

namespace GenericApp
{
    /// <summary>
    /// Interaction logic for winShowErrorMessage.xaml
    /// </summary>
    public partial class winShowErrorMessage : Window
    {
        public winShowErrorMessage(string errorPoint, string errorMessage, string errorInfo)
        {
            InitializeComponent();
            txtErrorPoint.Text = errorPoint;
            txtMessage.Text = errorMessage;
            txtErrorInfo.Text = errorInfo;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
