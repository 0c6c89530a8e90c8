// Stand-in for the Android host: Android.Runtime (binding attributes, resource id refresh) and the
// Android manifest / framework resource constants.
using System;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
        }
    }

    /// <summary>
    /// Framework resource ids (android.R).
    /// </summary>
    public static class Resource
    {
        public static class Attribute
        {
            public const int StateEnabled = 16842910;
            public const int StatePressed = 16842919;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Called by the generated Resource class; the ids here are already final.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

/// <summary>
/// The same marker at global scope, so a parameter marked [GeneratedEnum] in a file without
/// `using Android.Runtime` still compiles.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
public sealed class GeneratedEnumAttribute : Attribute
{
}
