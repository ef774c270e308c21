/*
 * Maps a Master row. ReadByGroupID lists a group's items, and InsertFast and Update store this
 * instance, each closing the inherited Con in finally. Write failures are shown in a message box
 * and become -1 or false, while read failures throw to the caller.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GenericApp
{
    /// <summary>
    /// An item of a group (Master table); its details are in Detail.
    /// </summary>
    [Table("Master")]
    public class Master : Connection
    {
        [Key]
        public int ID { get; set; }
        public int GroupID { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Date1 { get; set; }

        public List<Master> ReadByGroupID(string groupID)
        {
            try
            {
                // int.Parse throws on a null, empty or non-numeric groupID before the query runs.
                // The rows come in ID order.
                return Con.Query<Master>("SELECT * FROM Master WHERE GroupID = @GroupID ORDER BY ID", new { GroupID = int.Parse(groupID) }).ToList();
            }
            finally
            {
                Con.Close();
            }
        }

        /// <summary>
        /// Returns the number of rows inserted, or -1 after the exception text is shown.
        /// </summary>
        public Int32 InsertFast()
        {
            try
            {
                // The statement names its four columns itself, so ID is left to the database. The
                // result is the row count, 1 on success, and not the new ID.
                return Con.Execute("INSERT INTO Master (GroupID,Text1,Text2,Date1) VALUES(@GroupID,@Text1,@Text2,@Date1)", this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return -1;
            }
            finally
            {
                Con.Close();
            }
        }

        public bool Update()
        {
            try
            {
                // Writes every column of the row with this ID, and gives false when no row has it.
                return Con.Update(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            finally
            {
                Con.Close();
            }
        }
    }
}
