// Stand-in for Android.Preferences (Mono.Android): shared preferences.
namespace Android.Preferences
{
    public static class PreferenceManager { }
}
