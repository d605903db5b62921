// Stand-in for MySqlBackup.NET, MySql.Data flavour (class MySql.Data.MySqlClient.MySqlBackup),
// which is not served here. Only the members that Tools.ManageDataBase calls; the work is handed on to
// the served MySqlBackup.NET.MySqlConnector over its own connection, opened with the same connection string.
using System;
using System.Collections.Generic;

namespace MySql.Data.MySqlClient
{
    public class ExportCompleteArgs : EventArgs
    {
        public TimeSpan TimeUsed { get; internal set; }
        public Exception LastError { get; internal set; }
    }

    public class ExportInformations
    {
        /// <summary>Tables to export, every table when empty</summary>
        public List<string> TablesToBeExportedList { get; set; } = new List<string>();
        public bool AddCreateDatabase { get; set; }
    }

    public class ImportInformations
    {
        /// <summary>Database the statements are run in, the one of the connection when empty</summary>
        public string TargetDatabase { get; set; } = "";
    }

    public class MySqlBackup
    {
        public delegate void exportComplete(object sender, ExportCompleteArgs e);
        public event exportComplete ExportCompleted;

        public ExportInformations ExportInfo { get; } = new ExportInformations();
        public ImportInformations ImportInfo { get; } = new ImportInformations();

        private readonly string m_strConnection;

        public MySqlBackup(MySqlCommand cmd)
        {
            // MySql.Data hides the password of a connection once opened: its settings still hold it
            var l_Settings = (MySqlConnectionStringBuilder)typeof(MySqlConnection).GetProperty("Settings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cmd.Connection);
            m_strConnection = l_Settings.GetConnectionString(true);
        }

        private void Run(Action<MySqlConnector.MySqlBackup> x_Work, string x_strDatabase = "")
        {
            using (var l_Connection = new MySqlConnector.MySqlConnection(m_strConnection))
            using (var l_Command = l_Connection.CreateCommand())
            {
                l_Connection.Open();
                if (x_strDatabase != "")
                    l_Connection.ChangeDatabase(x_strDatabase);
                x_Work(new MySqlConnector.MySqlBackup(l_Command));
            }
        }

        public void ExportToFile(string x_strFile)
        {
            DateTime l_Start = DateTime.Now;
            Run(b =>
            {
                b.ExportInfo.AddCreateDatabase = ExportInfo.AddCreateDatabase;
                b.ExportInfo.TablesToBeExportedList = ExportInfo.TablesToBeExportedList;
                b.ExportToFile(x_strFile);
            });
            ExportCompleted?.Invoke(this, new ExportCompleteArgs { TimeUsed = DateTime.Now - l_Start });
        }

        public void ImportFromString(string x_strSql)
        {
            Run(b => b.ImportFromString(x_strSql), ImportInfo.TargetDatabase ?? "");
        }
    }
}
