// Stand-in for the GeoJSON.Net package, which no registry here serves: the features and
// geometries that the library writes, serialized by Newtonsoft.Json as GeoJSON (RFC 7946), whose
// positions are [longitude, latitude, altitude].
using System;
using System.Collections.Generic;
using System.Linq;
using GeoJSON.Net.Geometry;
using Newtonsoft.Json;

namespace GeoJSON.Net.Geometry
{
    public interface IGeometryObject
    {
    }

    [JsonConverter(typeof(PositionConverter))]
    public class Position
    {
        public Position(double latitude, double longitude, double? altitude = null)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
        public double? Altitude { get; }
    }

    public class Point : IGeometryObject
    {
        public Point(Position coordinates)
        {
            Coordinates = coordinates;
        }

        [JsonProperty("type")]
        public string Type => "Point";

        [JsonProperty("coordinates")]
        public Position Coordinates { get; }
    }

    public class LineString : IGeometryObject
    {
        public LineString(IEnumerable<Position> coordinates)
        {
            Coordinates = coordinates.ToList();
            // RFC 7946: a LineString has two or more positions
            if (Coordinates.Count < 2)
                throw new ArgumentOutOfRangeException(nameof(coordinates), "a LineString needs two or more positions");
        }

        [JsonProperty("type")]
        public string Type => "LineString";

        [JsonProperty("coordinates")]
        public List<Position> Coordinates { get; }
    }

    internal class PositionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(Position);

        /// <summary>
        /// CanRead set to false and the throwing ReadJson make positions write-only in this stub,
        /// whereas GeoJSON.Net can also read GeoJSON positions back into objects.
        /// </summary>
        public override bool CanRead => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var position = (Position)value;
            writer.WriteStartArray();
            writer.WriteValue(position.Longitude);
            writer.WriteValue(position.Latitude);
            if (position.Altitude.HasValue)
            {
                writer.WriteValue(position.Altitude.Value);
            }
            writer.WriteEndArray();
        }
    }
}

namespace GeoJSON.Net.Feature
{
    public class Feature
    {
        public Feature(IGeometryObject geometry, IDictionary<string, object> properties = null)
        {
            Geometry = geometry;
            Properties = properties ?? new Dictionary<string, object>();
        }

        [JsonProperty("type")]
        public string Type => "Feature";

        [JsonProperty("geometry")]
        public IGeometryObject Geometry { get; }

        [JsonProperty("properties")]
        public IDictionary<string, object> Properties { get; }
    }

    public class FeatureCollection
    {
        public FeatureCollection(List<Feature> features)
        {
            Features = features;
        }

        [JsonProperty("type")]
        public string Type => "FeatureCollection";

        [JsonProperty("features")]
        public List<Feature> Features { get; }
    }
}
