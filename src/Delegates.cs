/*
 * Delegate types for debug message output, single received bytes, byte buffers with a length,
 * update notifications, bit values as numbers or strings, and photo file names.
 */
using System;
using System.Windows.Forms;

namespace DranoLor
{
#region DebugMsgOut delegate

    public delegate void OutDebugMsg(string DebugMsgStr);
    public delegate void ATPS_DelRecvByte(byte ucDelByte);
    public delegate void SendBufdelegate(byte[] aucSendBuf, System.UInt16 usLen);    
    public delegate void UpdateOutInfoLen();
    public delegate void CALLBACK_MODPARAM();
    public delegate void UpdateBitValue(byte ucBitCnt, uint ulValue);
    public delegate void UpdateBitszValue(byte ucBitCnt, string szValue);
    public delegate void callbackPlayPhoto(string szFileName);
#endregion
}//end Namespace DranoLor
