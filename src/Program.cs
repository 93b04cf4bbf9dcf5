/*
 * Serves as the application entry point: it sets up Windows Forms rendering and runs the main
 * window until that window closes.
 */
using System;
using System.Windows.Forms;

namespace DranoLor
{
    /*=====================================================================
        主窗口程序
    =====================================================================*/
    static class Program
    {
        /*======================================================================
            功能：程序入口
            参数：无
            返回：无
            备注：
        ======================================================================*/
        [STAThread]
        static void Main()
        {
            // Both calls must come before any form is created. Run then keeps the single STA
            // thread in the message loop until MainForm closes.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

    }
}
