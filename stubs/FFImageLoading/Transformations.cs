// Stand-in for the FFImageLoading.Transformations namespace (package not served here): no
// transformation is used, only `using FFImageLoading.Transformations;` must compile, and a
// namespace exists in an assembly only through a type in it.
namespace FFImageLoading.Transformations
{
    internal static class NamespaceMarker
    {
    }
}
