// Stand-in for the Standard Assets cross-platform input namespace: Neighbor only names it in a using.
namespace UnityStandardAssets.CrossPlatformInput
{
    static class CrossPlatformInputNamespace { }
}
