// Stand-in for the Android host: Java.Lang (the base of every Android object) and the Java.Net and
// Java.Util namespaces that Tortezo.Mobile.Droid imports.
using System;

namespace Java.Lang
{
    /// <summary>
    /// Base of every Android object. Disposing releases nothing here.
    /// </summary>
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface ICharSequence
    {
    }
}

namespace Java.Net
{
    /// <summary>
    /// Keeps the namespace that Tortezo.Mobile.Droid imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceUsed
    {
    }
}

namespace Java.Util
{
    /// <summary>
    /// Keeps the namespace that Tortezo.Mobile.Droid imports; nothing in it is used.
    /// </summary>
    internal static class NamespaceUsed
    {
    }
}
