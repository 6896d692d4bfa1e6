/*
 * Serializable record of one favorite location: a display name, an account and path, and a target
 * account and path.
 */
namespace TorbeRo.Explorer.Console.Options
{
    using System;

    [Serializable]
    public class Favorite
    {
        public string DisplayName { get; set; }

        public string Account { get; set; }

        public string Path { get; set; }
        public string TargetAccount { get; set; }
        public string TargetPath { get; set; }
    }
}
