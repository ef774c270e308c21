/*
 * Dialog for adding or editing one Detail row. The masterID constructor shows the insert controls,
 * and a click builds a new Detail from the text box, the logged-in user's NameSurname and the
 * current time. The Detail constructor binds the existing object to the form and shows the update
 * controls. Either button sets DialogResult to true only on success, which closes the dialog;
 * otherwise it stays open.
 */
using System;

using System.Windows;

using System.Windows.Controls;




namespace GenericApp

{
    /// <summary>
    /// Interaction logic for winAddDetail.xaml
    /// </summary>
    public partial class winAddDetail : Window
    {
        #region Global Variables

        string _masterID = string.Empty;

        Detail _detail = null;

        #endregion Global Variables

        #region Constructors

        public winAddDetail(string masterID)
        {
            InitializeComponent();
            _masterID = masterID;

            holderInsert.Visibility = Visibility.Visible;
            holderUpdate.Visibility = Visibility.Hidden;

        }


        public winAddDetail(Detail detail)
        {
            InitializeComponent();
            this.DataContext = detail;

            holderInsert.Visibility = Visibility.Hidden;
            holderUpdate.Visibility = Visibility.Visible;

            _detail = detail;         
        }


        #endregion Constructors

        #region Form Events

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           


        }
        #endregion Form Events

        private void btnAddDetailItem_Click(object sender, RoutedEventArgs e)
        {
            _detail = new Detail();
            // _masterID must parse as a 16-bit integer, or Convert.ToInt16 throws out of this
            // handler; Text2 records who added the detail.
            _detail.MasterID = Convert.ToInt16(_masterID);
            _detail.Text1 = txtText1.Text;
            _detail.Text2 = GenericApp.App.User.NameSurname;
            _detail.Date1 = System.DateTime.Now.ToString();
            _detail.Active = true;

            var id = _detail.Insert();
            if (id > 0) this.DialogResult = true;
        }

        private void btnUpdateDetailItem_Click(object sender, RoutedEventArgs e)
        {
           
            if (_detail.Update()) this.DialogResult = true;
        }
    }
}
