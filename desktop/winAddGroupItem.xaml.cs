/*
 * Dialog for creating or editing a Group. The constructor binds the given group as DataContext and
 * shows the insert or update controls according to mode, which must be exactly "insert" or
 * "update"; any other value leaves both holders' visibility unchanged. Insert builds a fresh Group
 * from the two text boxes rather than using the passed one, and both actions close the dialog with
 * true only on success.
 */
using System.Windows;

using System.Windows.Controls;




namespace GenericApp

{
    /// <summary>
    /// Interaction logic for winAddGroupItem.xaml
    /// </summary>
    public partial class winAddGroupItem : Window
    {
        #region Global Variables
     
        Group _group = null;

        #endregion Global Variables

        #region Constructors
     
        public winAddGroupItem(Group group, string mode)
        {
            InitializeComponent();
            _group = group;
            this.DataContext = group;

            if (mode == "insert")
            {
                holderInsert.Visibility = Visibility.Visible;
                holderUpdate.Visibility = Visibility.Hidden;
            }

            if  (mode == "update")
            {
                holderInsert.Visibility = Visibility.Hidden;
                holderUpdate.Visibility = Visibility.Visible;
            }
          
        }
      
      
        #endregion Constructors
             
        #region Form Events

        private void btnAddGroupItem_Click(object sender, RoutedEventArgs e)
        {

           
            Group gr = new Group();
            gr.GroupName = txtText1.Text;
            gr.Explanation = txtText2.Text;
           

            var id = gr.InsertFast();
            if (id > 0) this.DialogResult = true;
        }

        private void btnUpdateGroupItem_Click(object sender, RoutedEventArgs e)
        {
            if (_group.Update()) this.DialogResult = true;
        }
        #endregion Form Events
    }
}
