/*
 * Adds a toolTipText string to WalletAccount_Terminal.
 */
using System;
using Common.Enum;

namespace Common.DbPropertyLayer
{
    public class WalletAccount_TerminalModel : WalletAccount_Terminal
    {
        public virtual String toolTipText { get; set; }
    }
}
