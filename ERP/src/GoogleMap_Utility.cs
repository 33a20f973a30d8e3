/*
 * Reads the phone's position and turns it into the location objects the app sends.
 * Get_Latitude_Longitude asks the geolocator for a fix, and Get_Current_Location adds the
 * geocoder's address to that fix. Get_Current_Location_Test first checks that a provider is on,
 * and Get_Location_Object_For_WebService copies the newest entry of a list into a fresh object. No
 * state is kept between calls; each method catches its own failures and returns a default instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using BO;
using Plugin.Geolocator;

namespace ERP
{
    /// <summary>
    /// The phone's location for the tracking and entry screens: whether location is on, the
    /// current position with its address, and the position object the web service takes. A
    /// missing position is an object whose latitude and longitude are "0", which the callers check.
    /// </summary>
    public class GoogleMap_Utility
    {
        public bool Is_Location_Service_ON(Context context)
        {
            try
            {
                LocationManager manager = (LocationManager)context.GetSystemService(Context.LocationService);
                // Location counts as on when either the GPS or the network provider is enabled; a
                // failure reading the manager gives false.
                return manager.IsProviderEnabled(LocationManager.GpsProvider) || manager.IsProviderEnabled(LocationManager.NetworkProvider);
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// False, with the message shown, when the position comes from a mock-location app.
        /// </summary>
        public bool IsGPS_ON_MOCK_DETECTED(Activity activity)
        {
            try
            {
                LocationManager manager = (LocationManager)activity.GetSystemService(Context.LocationService);
                // Only the last GPS fix is checked; with no fix yet, location is null and the
                // check passes.
                Location location = manager.GetLastKnownLocation(LocationManager.GpsProvider);
                if (location != null && location.IsFromMockProvider)
                {
                    new MyMessageForm().Information_Message(activity, "Mock location detected. Please turn off the fake GPS application.");
                    return false;
                }
                return true;
            }
            catch (Exception) { }
            // An exception counts as a failed check and returns false without showing a message.
            return false;
        }

        public async Task<LT_Location_BO> Get_Latitude_Longitude()
        {
            // This default is returned unchanged when no position comes back or the call fails, so
            // callers see latitude and longitude "0".
            LT_Location_BO bo = new LT_Location_BO { _latitude = "0", _longitude = "0" };
            try
            {
                var position = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(20));
                if (position != null)
                {
                    // The invariant culture keeps a dot as the decimal separator, so 23.5 becomes
                    // "23.5" and not "23,5" on any device locale, and double.Parse below reads it
                    // back.
                    bo._latitude = position.Latitude.ToString(CultureInfo.InvariantCulture);
                    bo._longitude = position.Longitude.ToString(CultureInfo.InvariantCulture);
                    bo._speed = position.Speed.ToString(CultureInfo.InvariantCulture);
                    // The timestamp is the device clock at the moment of reading.
                    bo._loc_datetime = DateTime.Now.ToString(MyStatic_Class._DateTime_Format);
                }
            }
            catch (Exception) { }
            return bo;
        }

        /// <summary>
        /// The current position with its address.
        /// </summary>
        public async Task<LT_Location_BO> Get_Current_Location()
        {
            LT_Location_BO bo = await Get_Latitude_Longitude();
            try
            {
                // A longitude of "0" is read as no fix, so the address step is skipped and the
                // bare default is returned.
                if (bo._longitude != "0")
                {
                    LT_Location_BO address = await Get_Address_From_Location(double.Parse(bo._latitude, CultureInfo.InvariantCulture), double.Parse(bo._longitude, CultureInfo.InvariantCulture));
                    // The address object carries only the geocoder's fields, so the position,
                    // speed and time of the fix are copied onto it.
                    address._latitude = bo._latitude;
                    address._longitude = bo._longitude;
                    address._speed = bo._speed;
                    address._loc_datetime = bo._loc_datetime;
                    return address;
                }
            }
            catch (Exception) { }
            return bo;
        }

        /// <summary>
        /// The compatibility check's reading: the same as Get_Current_Location, after checking that
        /// location is on.
        /// </summary>
        public async Task<LT_Location_BO> Get_Current_Location_Test(Context context)
        {
            if (!Is_Location_Service_ON(context))
            {
                // With location off, no reading is tried and the same "0" default is returned at
                // once.
                return new LT_Location_BO { _latitude = "0", _longitude = "0" };
            }
            return await Get_Current_Location();
        }

        /// <summary>
        /// The address of a position from the geocoder; the short address goes in _remark.
        /// </summary>
        public async Task<LT_Location_BO> Get_Address_From_Location(double latitude, double longitude)
        {
            LT_Location_BO bo = new LT_Location_BO
            {
                _latitude = latitude.ToString(CultureInfo.InvariantCulture),
                _longitude = longitude.ToString(CultureInfo.InvariantCulture)
            };
            try
            {
                Geocoder geocoder = new Geocoder(Application.Context);
                IList<Address> addresses = await geocoder.GetFromLocationAsync(latitude, longitude, 1);
                if (addresses != null && addresses.Count > 0)
                {
                    Address address = addresses[0];
                    List<string> lines = new List<string>();
                    for (int i = 0; i <= address.MaxAddressLineIndex; i++)
                    {
                        lines.Add(address.GetAddressLine(i));
                    }
                    bo._full_address = string.Join(", ", lines);
                    bo._remark = address.GetAddressLine(0);
                    bo._country = address.CountryName;
                    bo._district = address.Locality;
                    bo._premises = address.FeatureName;
                }
            }
            catch (Exception) { }
            // When the geocoder fails or finds nothing, only latitude and longitude are set.
            return bo;
        }

        /// <summary>
        /// The object the location calls send: the latest position of the list, stamped with its
        /// time when it has none.
        /// </summary>
        public LT_Location_BO Get_Location_Object_For_WebService(List<LT_Location_BO> list)
        {
            LT_Location_BO bo = new LT_Location_BO();
            try
            {
                // The last entry is taken as the newest; an empty or null list throws here, and an
                // empty object is returned.
                LT_Location_BO last = list[list.Count - 1];
                bo._user_id = last._user_id;
                bo._latitude = last._latitude;
                bo._longitude = last._longitude;
                bo._country = last._country;
                bo._division = last._division;
                bo._district = last._district;
                bo._thana = last._thana;
                bo._area = last._area;
                bo._sub_area = last._sub_area;
                bo._postal_code = last._postal_code;
                bo._premises = last._premises;
                bo._throughfare = last._throughfare;
                bo._sub_thoroughfare = last._sub_thoroughfare;
                bo._remark = last._remark;
                bo._full_address = last._full_address;
                bo._battery_per = last._battery_per;
                bo._speed = last._speed;
                bo._loc_datetime = string.IsNullOrEmpty(last._loc_datetime) ? DateTime.Now.ToString(MyStatic_Class._DateTime_Format) : last._loc_datetime;
                bo._Proc_Option = last._Proc_Option;
                bo._data_mode = last._data_mode;
                bo._img_byte = last._img_byte;
            }
            catch (Exception) { }
            return bo;
        }
    }
}
