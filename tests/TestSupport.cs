using Garretor.Dispenser.Enums;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Garretor.Dispenser.Tests
{
    /// <summary>
    /// Rows in the tests' own database, the message loop, and the message boxes the forms show.
    /// </summary>
    public static class TestSupport
    {
        public static void Execute(string sql, params (string Name, object Value)[] parameters)
        {
            using var connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["Dispenser"].ConnectionString);
            connection.Open();
            using var command = new MySqlCommand(sql, connection);
            foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
            command.ExecuteNonQuery();
        }

        public static void Insert(LinkType linkType, string creationTime, string waitStartTime, string waitEndTime)
        {
            Execute("INSERT INTO LinkWaitEntity (CreationTime, CurrentTime, WaitStartTime, WaitEndTime, LinkType) VALUES (@creation, @creation, @start, @end, @type)",
                    ("@creation", DateTime.Parse(creationTime)), ("@start", DateTime.Parse(waitStartTime)), ("@end", waitEndTime == null ? null : DateTime.Parse(waitEndTime)), ("@type", (int)linkType));
        }

        /// <summary>
        /// Inserts a wait created when it starts.
        /// </summary>
        public static void Insert(LinkType linkType, string waitStartTime, string waitEndTime)
        {
            Insert(linkType, waitStartTime, waitStartTime, waitEndTime);
        }

        /// <summary>
        /// Does the action, then runs the message loop until the condition holds, closing each
        /// message box that opens meanwhile and returning the captions of those boxes.
        /// </summary>
        public static List<string> RunUntil(Action action, Func<bool> condition)
        {
            var captions = new List<string>();
            var deadline = DateTime.Now.AddSeconds(15);
            using var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name.Contains("MessageBox")).ToList())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            action();
            while (!condition())
            {
                if (DateTime.Now > deadline) throw new TimeoutException("The form did not get there in 15 seconds.");
                Application.DoEvents();
                Thread.Sleep(10);
            }
            timer.Stop();
            return captions;
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
