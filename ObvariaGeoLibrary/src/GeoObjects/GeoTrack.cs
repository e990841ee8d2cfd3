/*
 * A route subtype with no members of its own, kept in TrackList.
 */
namespace Obvaria.GeoLibrary.GeoObjects {

    public class GeoTrack : GeoRoute
    {
       

    }

}
