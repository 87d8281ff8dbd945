using System;
using System.Windows.Forms;

namespace onlineShop
{
    static class Program
    {
        /// <summary>
        /// Runs Form1 as the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
