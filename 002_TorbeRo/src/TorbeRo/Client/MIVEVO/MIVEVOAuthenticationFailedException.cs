using System;

namespace TorbeRo.Client.MIVEVO
{
    /// <summary>
    /// The stored-settings service refused the e-mail and password.
    /// </summary>
    public class MIVEVOAuthenticationFailedException : Exception
    {
        public MIVEVOAuthenticationFailedException(string message) : base(message)
        {
        }
    }
}
