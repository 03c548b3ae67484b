/*
 * Declares an internal class with no fields or behavior.
 */
using System.Resources;

internal class ResourceFinder
{
    /// <summary>
    /// Constructing an instance sets nothing up.
    /// </summary>
    public ResourceFinder() { }
}
