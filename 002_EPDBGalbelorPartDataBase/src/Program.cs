using System;
using System.Windows.Forms;

namespace EPDB_GalbelorPartDataBase
{
    static class Program
    {
        /// <summary>
        /// Main Entrypoint into application.
        /// </summary>        
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Run our Application and catch any potential exceptions.
            try
            {
                Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                // Catches only what escapes Application.Run; after the message box Main returns
                // and the program ends.
                MessageBox.Show("Major Exception: " + ex.Message + ".\n" + ex.StackTrace, "Exception Error");
            }
        }
    }
}
