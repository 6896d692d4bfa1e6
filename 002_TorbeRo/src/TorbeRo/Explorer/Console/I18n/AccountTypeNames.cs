using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.I18n
{
    /// <summary>
    /// The names the screens show for the Rackspace clouds.
    /// </summary>
    public static class AccountTypeNames
    {
        public static string L(this AccountType type)
        {
            return type == AccountType.Europe ? Resources.strAccountTypeEurope : Resources.strAccountTypeUS;
        }
    }
}
