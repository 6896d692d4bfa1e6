using System;

using TorbeRo.WalrusClient.Walrus;

// ReSharper disable InconsistentNaming

public class DatacenterMapper
{
    // ReSharper restore InconsistentNaming

    const string LOCATION_US = "US";
    const string LOCATION_EU = "EU";
    const string LOCATION_US_WEST = "us-west-1";
    const string LOCATION_UNKNOWN = "Unknown";

    #region Converters
    /// <summary>
    /// Converts Datacenter enum to location string for WR client
    /// </summary>
    /// <param name="location"></param>
    /// <returns></returns>
    public static string ToRegionName(Datacenter location)
    {
        // Any Datacenter value other than these three maps to "Unknown", which ParseDatacenter
        // turns back into Datacenter.Unknown.
        switch (location)
        {
            case Datacenter.US: return LOCATION_US;
            case Datacenter.US_WEST_1: return LOCATION_US_WEST;
            case Datacenter.EU: return LOCATION_EU;
        }

        return LOCATION_UNKNOWN;
    }

    /// <summary>
    /// Converts location string to Datacenter enum
    /// </summary>
    /// <param name="location"></param>
    /// <returns></returns>
    public static Datacenter ParseDatacenter(string location)
    {
        // A null or empty location is read as US. All comparisons ignore case.
        if (String.IsNullOrEmpty(location) || String.Compare(location, LOCATION_US, true) == 0)
        {
            return Datacenter.US;
        }

        if (String.Compare(location, LOCATION_EU, true) == 0)
        {
            return Datacenter.EU;
        }

        if (String.Compare(location, LOCATION_US_WEST, true) == 0)
        {
            return Datacenter.US_WEST_1;
        }

        // Any string that is not recognised gives Unknown instead of an exception.
        return Datacenter.Unknown;
    }
    #endregion
}
