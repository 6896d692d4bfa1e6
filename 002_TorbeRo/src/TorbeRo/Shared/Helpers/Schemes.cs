namespace TorbeRo.Shared.Helpers
{
    /// <summary>
    /// URL schemes as they begin an address.
    /// </summary>
    public static class Schemes
    {
        public static class Full
        {
            public const string Http = "http://";
            public const string Https = "https://";
        }
    }
}
