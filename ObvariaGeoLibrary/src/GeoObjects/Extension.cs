/*
 * An abstract base with no members, which cannot be created and can only be derived from.
 */
namespace Obvaria.GeoLibrary.GeoObjects
{
    public abstract class Extension
    {
    }
}
