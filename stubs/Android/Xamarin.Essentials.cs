// Stand-in for the few Xamarin.Essentials members the app calls (its NuGet build throws off the device).
namespace Xamarin.Essentials
{
    public static class Connectivity { }
}
