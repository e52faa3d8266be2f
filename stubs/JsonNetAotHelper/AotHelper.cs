// Stand-in for the Unity fork of Json.NET's AotHelper: without AOT stripping there is nothing to keep.
namespace Newtonsoft.Json.Utilities
{
    public static class AotHelper
    {
        public static void EnsureType<T>() where T : new() { }
    }
}
