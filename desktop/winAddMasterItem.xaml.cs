/*
 * Dialog for adding or editing a Master row under a group. The groupID constructor shows the
 * insert controls, while the Master constructor binds the given item and shows the update
 * controls. Adding builds a new Master from the two text boxes and stamps Date1 with the current
 * local time as a string. The dialog closes with true only when InsertFast returns a positive id
 * or Update returns true.
 */
using System;

using System.Windows;

using System.Windows.Controls;




namespace GenericApp

{
    /// <summary>
    /// Interaction logic for winAddMasterItem.xaml
    /// </summary>
    public partial class winAddMasterItem : Window
    {
        #region Global Variables

        string _groupID;

        Master _master = null;

        #endregion Global Variables

        #region Constructors

        public winAddMasterItem(string groupID)
        {
            InitializeComponent();
            _groupID = groupID;
            holderInsert.Visibility = Visibility.Visible;
            holderUpdate.Visibility = Visibility.Hidden;

        }


        public winAddMasterItem(Master master)
        {
            InitializeComponent();
            _master = master;
            this.DataContext = master;

            holderInsert.Visibility = Visibility.Hidden;
            holderUpdate.Visibility = Visibility.Visible;

           
        }


        #endregion Constructors

        #region Form Events

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           


        }
        #endregion Form Events

        private void btnAddMasterItem_Click(object sender, RoutedEventArgs e)
        {
            _master = new Master();
            // _groupID must parse as a 16-bit integer; otherwise Convert.ToInt16 throws, and this
            // handler does not catch it.
            _master.GroupID = Convert.ToInt16(_groupID);
            _master.Text1 = txtText1.Text;
            _master.Text2 = txtText2.Text;
            _master.Date1 = System.DateTime.Now.ToString();

            var id = _master.InsertFast();
            if (id>0) this.DialogResult = true;
        }

        private void btnUpdateMasterItem_Click(object sender, RoutedEventArgs e)
        {
          
            if (_master.Update()) this.DialogResult = true;
        }
    }
}
