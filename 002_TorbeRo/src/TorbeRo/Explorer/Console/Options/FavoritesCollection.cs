/*
 * A list of favorites with lookups by account name and path.
 */
namespace TorbeRo.Explorer.Console.Options
{
    using System;
    using System.Collections.Generic;
    using TorbeRo.Base;
    using TorbeRo.Explorer.Console.Controls.TabControl;

    public class FavoritesCollection : List<Favorite>
    {
        public void Remove(string account, string path)
        {
            ErrorLogger.WriteDebug(string.Format("Remove from favorites: account: {0}, path: {1}", account, path));
            Favorite favorite = this.GetFavorite(account, path);
            if (favorite != null)
            {
                // Only the first match is removed.
                base.Remove(favorite);
            }
        }

        public Favorite GetFavorite(string account, string path)
        {
            // The account is resolved through the tab control only to pick the path comparison:
            // Amazon accounts compare paths ignoring case, all others exactly.
            CloudAccount account2 = AdvancedTabControl.FindTabEndpoint(account);
            foreach (Favorite favorite in this)
            {
                // Account names match ignoring case here and in GetFavoritesForAccount.
                if (favorite.Account.Equals(account, StringComparison.InvariantCultureIgnoreCase))
                {
                    StringComparison comparisonType = (account2.GetSettings().CloudType == CloudType.Amazon) ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture;
                    // A favorite with an empty path matches only an empty or null requested path.
                    if (string.IsNullOrEmpty(favorite.Path))
                    {
                        if (string.IsNullOrEmpty(path))
                        {
                            return favorite;
                        }
                        continue;
                    }
                    // Trailing backslashes are trimmed before trailing slashes, so 'a/b/' and
                    // 'a/b\' both equal 'a/b', but 'a/b\/' becomes 'a/b\'.
                    if (!string.IsNullOrEmpty(path) && favorite.Path.TrimEnd(new char[] { '\\' }).TrimEnd(new char[] { '/' }).Equals(path.TrimEnd(new char[] { '\\' }).TrimEnd(new char[] { '/' }), comparisonType))
                    {
                        return favorite;
                    }
                }
            }
            return null;
        }

        public FavoritesCollection GetFavoritesForAccount(string account)
        {
            // Returns a new collection holding the same Favorite objects, so edits to them show in
            // this list too.
            FavoritesCollection favorites = new FavoritesCollection();
            foreach (Favorite favorite in this)
            {
                if (favorite.Account.Equals(account, StringComparison.InvariantCultureIgnoreCase))
                {
                    favorites.Add(favorite);
                }
            }
            return favorites;
        }
    }
}
