/*
 * Runs the SQL typed into txtSQL through DBHelper.GetTable and shows the result as plain text, one
 * line per row, with each cell followed by a tab.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace GenericApp
{
    /// <summary>
    /// winTableReader.xaml etkileşim mantığı
    /// </summary>
    public partial class winTableReader : Window
    {
        public winTableReader()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DataTable dt = DBHelper.GetTable(txtSQL.Text);

            StringBuilder stringBuilder = new StringBuilder();

            // Column headers are not written, and an empty result leaves the text box empty.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    stringBuilder.Append(dt.Rows[i][j].ToString() + "\t");
                }
                stringBuilder.Append(Environment.NewLine);
            }
            txtData.Text = stringBuilder.ToString();
        }
    }
}
