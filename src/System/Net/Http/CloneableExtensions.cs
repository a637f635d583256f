/*
 * Lets any ICloneable value be cloned back to its own static type, not object.
 */
using System.Diagnostics.CodeAnalysis;

namespace System.Net.Http
{
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification="This is an extension method")]
    internal static class CloneableExtensions
    {
        internal static T Clone<T>(this T value) where T : ICloneable
        {
            // An incompatible Clone result makes this cast throw.
            return (T)value.Clone();
        }
    }
}
