/*
 * Picker dialog that lists the values of one column from one table and returns the chosen one in
 * Value. The three-argument constructor can fill the list at once, sorted, and typing in the
 * filter box requeries with a LIKE match on the typed text. OK needs a selected item, and a
 * double-click on the list acts the same as OK.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GenericApp
{
    /// <summary>
    /// Interaction logic for winSelectItem.xaml
    /// </summary>
    public partial class winSelectItem : Window
    {
        #region Properties

        public string Value { get; set; }
        public string TableName { get; set; }

        public string FieldName { get; set; }

        #endregion Properties

        #region Constructors

        public winSelectItem(string tableName, string fieldName)
        {
            InitializeComponent();
            TableName = tableName;
            FieldName = fieldName;
        }

        public winSelectItem(string tableName, string fieldName, bool showItems)
        {
            InitializeComponent();
            TableName = tableName;
            FieldName = fieldName;

            if (showItems)
            {
                // TableName and FieldName go straight into the SQL text, so they must be valid
                // names for this table; the field serves as both display and selected value.
                lbItems.ItemsSource = DBHelper.GetTable(string.Format("SELECT {0} FROM {1} ORDER BY {0}", FieldName, TableName)).AsDataView();
                lbItems.DisplayMemberPath = FieldName;
                lbItems.SelectedValuePath = FieldName;
            }
        }

        #endregion Constructors

        #region Events

        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Single quotes in the filter are doubled so the text stays inside the string literal,
            // for example it's becomes it''s, giving LIKE '%it''s%'.
            lbItems.ItemsSource = DBHelper.GetTable(string.Format("SELECT {0} FROM {1} WHERE {0} LIKE '%{2}%'", FieldName, TableName, txtFilter.Text.Replace("'", "''"))).AsDataView();
            lbItems.DisplayMemberPath = FieldName;
            lbItems.SelectedValuePath = FieldName;
        }

        #endregion Events
        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Without a selection the click does nothing and the dialog stays open.
            if (lbItems.SelectedValue != null)
            {
                this.Value = lbItems.SelectedValue.ToString();
                this.DialogResult = true;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtFilter.Focus();
        }

        private void lbItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            btnOK_Click(null, null);
        }
    }
}
