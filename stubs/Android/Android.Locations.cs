// Stand-in for Android.Locations (Mono.Android): the phone's position is the one its gps command set.
using System.Collections.Generic;

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; } = 5;
        public double Altitude { get; set; }
        public float Speed { get; set; }
        public long Time { get; set; } = Java.Lang.JavaSystem.CurrentTimeMillis();
        public bool IsFromMockProvider => false;
    }

    public static class LocationManager_Providers { }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        /// <summary>Location is on when the phone has been told its position.</summary>
        public bool IsProviderEnabled(string provider) => StandIn.Phone.Position != null;
        public Location GetLastKnownLocation(string provider) => StandIn.Phone.Position;
    }

    public class Address : Java.Lang.Object
    {
        readonly List<string> lines = new List<string>();
        public Address(double latitude, double longitude, string line) { Latitude = latitude; Longitude = longitude; lines.Add(line); }
        public double Latitude { get; }
        public double Longitude { get; }
        public int MaxAddressLineIndex => lines.Count - 1;
        public string GetAddressLine(int index) => lines[index];
        public string Locality => "";
        public string CountryName => "";
        public string FeatureName => lines[0];
    }

    /// <summary>A plain stand-in for the geocoding service: the address of a position is its coordinates.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Android.Content.Context context) { }
        /// <summary>
        /// Fixed true here; Android reports whether a geocoder is present.
        /// </summary>
        public static bool IsPresent => true;
        /// <summary>
        /// maxResults is ignored, and exactly one address is returned; Android returns up to
        /// maxResults, possibly none.
        /// </summary>
        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults) =>
            new List<Address> { new Address(latitude, longitude, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Near {0:0.00000}, {1:0.00000}", latitude, longitude)) };
        public System.Threading.Tasks.Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) =>
            System.Threading.Tasks.Task.FromResult(GetFromLocation(latitude, longitude, maxResults));
    }
}
