using System;
using System.Collections.Generic;
using TorbeRo.Client.Options;

namespace TorbeRo.Base
{
    /// <summary>
    /// An account the explorer works with, made from its settings by ConnectionFactory. Each kind
    /// of storage gives its root folder and finds its items by path.
    /// </summary>
    public class CloudAccount
    {
        private readonly Settings m_settings;

        public CloudAccount(Settings settings)
        {
            m_settings = settings;
        }

        public Settings GetSettings()
        {
            return m_settings;
        }

        /// <summary>
        /// The account's root: what a pane shows first.
        /// </summary>
        public virtual Bucket ConnectedBucket
        {
            get { throw new NotSupportedException(string.Format("{0} accounts cannot be opened", m_settings.CloudType)); }
        }

        /// <summary>
        /// The item at the path, as StorageItem.Path gives it; null when there is none.
        /// </summary>
        public virtual StorageItem FindItem(string path)
        {
            throw new NotSupportedException(string.Format("{0} accounts cannot be opened", m_settings.CloudType));
        }

        public override string ToString()
        {
            return m_settings.Name;
        }
    }

    /// <summary>
    /// The accounts of the settings file, in their order.
    /// </summary>
    public class AccountList : List<CloudAccount>
    {
        /// <summary>
        /// The account of that name, or null.
        /// </summary>
        public CloudAccount Find(string name)
        {
            return base.Find(account => string.Equals(account.GetSettings().Name, name, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
