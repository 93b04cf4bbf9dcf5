/*
 * Delegate types for printing command strings and for parameterless handlers.
 */
using System.Windows.Forms;


namespace DranoLor
{
    public delegate void CALLBACK_PRINTCMD(string szCmd);


    public delegate void ATPS_Deal();
}
