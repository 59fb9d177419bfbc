namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Specifies where the data should be retrieved from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Return cache data or retrieve data from the network only if the cache is empty or stale;
        /// </summary>
        ReadCacheOrNetwork,
        /// <summary>
        /// Return data only from the network.
        /// </summary>
        ReadNetworkOnly
    }
}
