/*
 * Delegate type for a handler that receives a char buffer and its length.
 */
using System;

namespace DranoLor {
    public delegate void ATPS_ChkCmdStrOk(
        char[]          acSendBuf,
        System.UInt16   usLen
    );
}
