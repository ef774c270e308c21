/*
 * Maps a Detail row. ReadByMasterID fetches a master's lines, and Insert and Update store this
 * instance through Dapper.Contrib. Each call closes the inherited Con in finally, so the calls can
 * follow one another. Insert and Update show a failure and give -1 or false, while ReadByMasterID
 * lets its exception through.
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
    /// A detail line of a master item (Detail table).
    /// </summary>
    [Table("Detail")]
    public class Detail : Connection
    {
        [Key]
        public int ID { get; set; }
        public int MasterID { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Date1 { get; set; }
        public bool Active { get; set; }

        public List<Detail> ReadByMasterID(string masterID)
        {
            try
            {
                // int.Parse throws on a null, empty or non-numeric masterID before any query runs.
                // For example, "7" gives the rows with MasterID 7, lowest ID first.
                return Con.Query<Detail>("SELECT * FROM Detail WHERE MasterID = @MasterID ORDER BY ID", new { MasterID = int.Parse(masterID) }).ToList();
            }
            finally
            {
                Con.Close();
            }
        }

        /// <summary>
        /// Returns the new row's ID, or -1 after the exception text is shown.
        /// </summary>
        public Int64 Insert()
        {
            try
            {
                // Every public read-write property of a simple type becomes a column, so a
                // property added here needs a matching column in Detail.
                return Con.Insert(this);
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
