using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cara;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace migrate_common.Tests
{
    /// <summary>
    /// Answers the dialogs that open while it lives: a timer on the test's thread closes each open form with the answer.
    /// </summary>
    internal sealed class DialogAnswer : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the message loop, which a modal dialog keeps running, so
        /// the tick fires while the dialog is open.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };
        public int count;

        public DialogAnswer(DialogResult answer)
        {
            timer.Tick += (s, e) =>
            {
                // The open forms are copied first because answering a form can change OpenForms
                // during the loop.
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.DialogResult = answer;
                    // Each form found on a tick counts once, so a form still open at a later tick
                    // counts again.
                    count++;
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    internal static class Rows
    {
        /// <summary>
        /// A connection string named "test" must be in the config file, or the first use of Rows
        /// fails.
        /// </summary>
        public static string connectionString = ConfigurationManager.ConnectionStrings["test"].ConnectionString;

        /// <summary>
        /// A row of a table whose columns are the given names, holding the given values.
        /// </summary>
        public static DataRow make(string[] columns, params object[] values)
        {
            var table = new DataTable();
            foreach (var column in columns)
            {
                table.Columns.Add(column);
            }
            // Values fill the columns in order, and Columns.Add(name) makes string columns, so 1
            // is stored as "1".
            return table.Rows.Add(values);
        }

        /// <summary>
        /// Makes the table anew in the test database with the ids from first to last, each with a gui, and opens a connection to it.
        /// </summary>
        public static MariaDbConnection table(string name, int first, int last)
        {
            var conn = new MariaDbConnection(connectionString);
            conn.Update("drop table if exists " + name);
            conn.Update("create table " + name + " (id int primary key, gui varchar(40), title varchar(200), author_json json, db_json json, title_length int as (char_length(title)) stored)");
            // seq_5_to_24 yields 5 through 24 inclusive, so this gives 20 rows with gui "g5" to
            // "g24".
            conn.Update(string.Format("insert into {0} (id, gui) select seq, concat('g', seq) from seq_{1}_to_{2}", name, first, last));
            return conn;
        }
    }
}
