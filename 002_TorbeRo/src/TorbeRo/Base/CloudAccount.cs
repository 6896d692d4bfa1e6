using System.Collections.Generic;
using TorbeRo.Client.Options;

namespace TorbeRo.Base
{
    /// <summary>
    /// An account the explorer works with, made from its settings by ConnectionFactory.
    /// </summary>
    public class CloudAccount
    {
        private readonly Settings m_settings;

        public CloudAccount(Settings settings)
        {
            m_settings = settings;
        }

        public Settings A()
        {
            return m_settings;
        }
    }

    /// <summary>
    /// The accounts of the settings file, in their order.
    /// </summary>
    public class AccountList : List<CloudAccount>
    {
    }
}
