/*
 * A 403 exception whose Message always returns one fixed localized text, whatever message was
 * passed to the constructor.
 */
using System.Reflection;
using TorbeRo.Base.Exceptions;
using TorbeRo.WalrusClient.Properties;

namespace TorbeRo.WalrusClient.Walrus
{
    [Obfuscation(ApplyToMembers = false)]
    public class SecurityGateway403Exception : Status403Exception
    {
        public SecurityGateway403Exception()
        {
        }

        public SecurityGateway403Exception(string message) : base(message)
        {
        }

        public override string Message
        {
            get { return Resources.strSG403Exception; }
        }
    }
}
