using System;

namespace TorbeRo.Client.MIVEVO
{
    /// <summary>
    /// Raised when the stored-settings service needs the user to sign in; CancelLogin stops it.
    /// </summary>
    public class MivevoSignInArgs : EventArgs
    {
        public bool CancelLogin { get; set; }
    }
}
