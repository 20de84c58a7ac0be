// Stand-in for the Facebook SDK's Facebook.Unity namespace, which GeneralSettings names in a using
// and calls nothing from; a namespace exists only through a type, so it holds this empty one.
namespace Facebook.Unity
{
    internal static class FacebookSdkStandIn { }
}
