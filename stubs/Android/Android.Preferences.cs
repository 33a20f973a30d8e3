// Stand-in for Android.Preferences (Mono.Android): the namespace, which four of the app's files name in a
// `using` line and none calls into.
namespace Android.Preferences
{
    public static class PreferenceManager { }
}
