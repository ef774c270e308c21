/*
 * Drives a three-level browser: a list of groups, a grid of master rows for the selected group,
 * and a grid of detail rows for the selected master. Selecting a group reloads the masters and
 * clears the details, and selecting a master reloads the details. Double-clicks open the matching
 * edit window on the selected item, and the add buttons open entry windows, reloading the affected
 * list only when the dialog returns true. The getters share one rule: with nothing selected they
 * show a prompt and return an empty string or null, which callers check before going on.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace GenericApp
{
    /// <summary>
    /// MainWindow.xaml etkileşim mantığı
    /// </summary>
    public partial class MainWindow : Window
    {

        #region GETTERS

        /// <summary>
        /// Returns the selected group's ID as text for queries and entry windows; with no selection
        /// it prompts the user and returns an empty string, which btnAddMasterItem_Click tests with
        /// IsNullOrEmpty.
        /// </summary>
        private string GetSelectedGroupID()
        {
            if (lbGroups.SelectedIndex > -1)
            {
                Group group = lbGroups.SelectedItem as Group;
                return group.ID.ToString();
            }

            else
            {
                MessageBox.Show("Grup Seç");
                return string.Empty;
            }
        }

        /// <summary>
        /// Same selection check as GetSelectedGroupID, but hands back the Group object itself, or
        /// null after the prompt.
        /// </summary>
        private Group GetSelectedGroup()
        {
            if (lbGroups.SelectedIndex > -1)
            {
                Group group = lbGroups.SelectedItem as Group;
                return group;
            }

            else
            {
                MessageBox.Show("Grup Seç");
                return null;
            }
        }

        /// <summary>
        /// Returns the current master row, or null after a prompt when the grid has no selected
        /// rows.
        /// </summary>
        private Master GetSelectedMaster()
        {
            if (dgMaster.SelectedItems.Count > 0)
            {
                Master master = dgMaster.SelectedItem as Master;
                return master;
            }

            else
            {
                MessageBox.Show("Bir satır seç");
                return null;
            }
        }

        /// <summary>
        /// Returns the current detail row, or null after a prompt when the grid has no selected
        /// rows.
        /// </summary>
        private Detail GetSelectedDetail()
        {
            if (dgDetail.SelectedItems.Count > 0)
            {
                Detail detail = dgDetail.SelectedItem as Detail;
                return detail;
            }

            else
            {
                MessageBox.Show("Bir satır seç");
                return null;
            }
        }

        #endregion

        #region UTIL

        /// <summary>
        /// Reads all groups afresh and rebinds the list, so a newly inserted group appears;
        /// GroupName is the text shown for each item.
        /// </summary>
        private void LoadGroups()
        {
            Group group = new Group();

            lbGroups.ItemsSource = group.ReadAll();

            lbGroups.DisplayMemberPath = "GroupName";
        }

        /// <summary>
        /// With no group selected it does nothing, so the grids keep their content; checking the
        /// selection here also keeps GetSelectedGroupID from showing its prompt.
        /// </summary>
        private void LoadMasterBySelectedGroup()
        {
            if (lbGroups.SelectedIndex > -1)
            {
                Master master = new Master();

                dgMaster.ItemsSource = master.ReadByGroupID(GetSelectedGroupID());

                // The details shown belonged to a master of the list just replaced.
                dgDetail.ItemsSource = null;
            }
        }

        /// <summary>
        /// Runs only when a master row is selected, so GetSelectedMaster neither prompts nor
        /// returns null here; the detail grid is replaced by that master's rows.
        /// </summary>
        private void LoadDetailBySelectedMaster()
        {
            if (dgMaster.SelectedIndex > -1)
            {
                Master selectedMaster = GetSelectedMaster();

                Detail detail = new Detail();

                List<Detail> detailList = detail.ReadByMasterID(selectedMaster.ID.ToString());

                dgDetail.ItemsSource = detailList;
            }        
        }

        #endregion

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the group list, then loads masters only if a group is already selected at this
        /// point.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadGroups();

            LoadMasterBySelectedGroup();
        }

        /// <summary>
        /// When the master selection becomes empty, LoadDetailBySelectedMaster does nothing and the
        /// detail grid is left as it is.
        /// </summary>
        private void dgMaster_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDetailBySelectedMaster();
        }

        /// <summary>
        /// Opens the group window in "update" mode on the selected group; no list is reloaded
        /// afterwards.
        /// </summary>
        private void lbGroups_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Group groupData = GetSelectedGroup();

            if (groupData != null)
            {
                winAddGroupItem w = new winAddGroupItem(groupData, "update");

                w.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the master window for editing the selected row; the grid is not reloaded
        /// afterwards.
        /// </summary>
        private void dgMaster_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Master selectedMasterData = GetSelectedMaster();

            if (selectedMasterData != null)
            {
                winAddMasterItem w = new winAddMasterItem(selectedMasterData);

                w.ShowDialog();
            }
        }

        private void dgMaster_LoadingRow(object sender, DataGridRowEventArgs e)
        {
        }

        private void lbGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadMasterBySelectedGroup();
        }

        /// <summary>
        /// Works only when a group is selected; the new master is created under that group's ID,
        /// and the master grid is reloaded when the dialog returns true.
        /// </summary>
        private void btnAddMasterItem_Click(object sender, RoutedEventArgs e)
        {
            string selectedGroupID = GetSelectedGroupID();

            if (!string.IsNullOrEmpty(selectedGroupID))
            {
                winAddMasterItem w = new winAddMasterItem(GetSelectedGroupID());

                if (w.ShowDialog() == true)
                {
                    LoadMasterBySelectedGroup();
                }
            }
        }

        /// <summary>
        /// Returns early after GetSelectedMaster's prompt; on a true dialog result only the details
        /// of the current master are reloaded.
        /// </summary>
        private void btnAddDetailItem_Click(object sender, RoutedEventArgs e)
        {
            Master selectedMaster = GetSelectedMaster();

            if (selectedMaster == null)
            {
                return;
            }

            string selectedMasterID = selectedMaster.ID.ToString();

            if (!string.IsNullOrEmpty(selectedMasterID))
            {
                winAddDetail w = new winAddDetail(selectedMasterID);

                if (w.ShowDialog() == true)
                {
                    LoadDetailBySelectedMaster();
                }
            }
        }

        /// <summary>
        /// Opens the group window in "insert" mode with no group; a true result reloads the whole
        /// group list.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            winAddGroupItem w = new winAddGroupItem(null, "insert");

            if (w.ShowDialog() == true)
            {
                LoadGroups();
            }
        }

        private void dgDetail_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Opens the detail window on the selected detail row, or returns after the prompt when
        /// none is selected.
        /// </summary>
        private void dgDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Detail selectedDetail = GetSelectedDetail();

            if (selectedDetail == null)
            {
                return;
            }

            winAddDetail w = new winAddDetail(selectedDetail);

            if (w.ShowDialog()== true)
            {
            }
        }

        private void dgDetail_LoadingRow(object sender, DataGridRowEventArgs e)
        {

        }

        /// <summary>
        /// Opens the table reader window modally.
        /// </summary>
        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            winTableReader w = new winTableReader();
            w.ShowDialog();
        }
    }
}
