/*
 * Maps OSM XML onto plain classes with XmlSerializer attributes, then builds a GeoDocument in
 * which every way becomes a track. The track's points are the coordinates of the nodes the way
 * references. OsmData owns nodes, ways and relations, and resolves node and way ids through
 * hashtables built on the first lookup. Relations and member lists are deserialized but never
 * turned into geo objects. Coordinates stay as strings until OsmGeoDocument parses them with a
 * fixed culture.
 */
using Obvaria.GeoLibrary.GeoObjects;
using Obvaria.GeoLibrary.GPX;
using NLog;
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Obvaria.GeoLibrary.OSM
{
    [Serializable()]
    [XmlRoot("osm")]
    public class OsmData
    {
        /// <summary>
        /// Each list is filled by XmlSerializer from the repeated child elements named in the
        /// attributes below.
        /// </summary>
        private System.Collections.Generic.List<OsmNode> nodelist;
        private System.Collections.Generic.List<Way> waylist;
        private System.Collections.Generic.List<Relation> relationlist;
        /// <summary>
        /// This is the id-to-node index for getNodeById. It stays empty until the first lookup.
        /// </summary>
        private System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        /// <summary>
        /// This is the id-to-way index for getWayById, built the same lazy way.
        /// </summary>
        private System.Collections.Hashtable waytable = new System.Collections.Hashtable();

        [XmlElement(ElementName = "node")]
        public System.Collections.Generic.List<OsmNode> NodeList
        {
            get { return nodelist; }
            set { nodelist = value; }
        }

        [XmlElement(ElementName = "way")]
        public System.Collections.Generic.List<Way> WayList
        {
            get { return waylist; }
            set { waylist = value; }
        }

        [XmlElement(ElementName = "relation")]
        public System.Collections.Generic.List<Relation> RelationList
        {
            get { return relationlist; }
            set { relationlist = value; }
        }

        [XmlAttribute("version")]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public OsmNode getNodeById(string id)
        {
            // The index is built once, when it is still empty. Nodes added to NodeList after the
            // first lookup are not found. Two nodes with the same id make Hashtable.Add throw
            // ArgumentException.
            if (hashtable.Count == 0)
            {
                foreach (OsmNode node in nodelist)
                {
                    string nodeid = node.ID;
                    hashtable.Add(nodeid, node);
                }
            }
            // An unknown id returns null from the Hashtable indexer, which the way conversion
            // relies on to skip missing nodes.
            return (OsmNode)hashtable[id];
        }

        public Way getWayById(string id)
        {
            if (waytable.Count == 0)
            {
                // The same lazy build and duplicate-id rule apply as for nodes.
                foreach (Way x in waylist)
                {
                    string wayid = x.ID;
                    waytable.Add(wayid, x);
                }
            }

            return (Way)waytable[id];
        }
        /// <summary>
        /// This stays empty when the osm element has no version attribute.
        /// </summary>
        private string version = "";
    }

    [Serializable()]
    public class Way
    {
        private string id;
        /// <summary>
        /// These are the node references in the order they appear in the way, which becomes the
        /// order of track points.
        /// </summary>
        private System.Collections.Generic.List<NodeRef> noderef;
        private System.Collections.Generic.List<Tag> taglist;
        private string nametag;

        [XmlAttribute("id")]
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        [XmlElement(ElementName = "nd")]
        public System.Collections.Generic.List<NodeRef> NodeRef
        {
            get { return noderef; }
            set { noderef = value; }
        }

        [XmlElement(ElementName = "tag")]
        public System.Collections.Generic.List<Tag> Taglist
        {
            get { return taglist; }
            set { taglist = value; }
        }

        [XmlAttribute("version")]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        [XmlAttribute("changeset")]
        public string Changeset
        {
            get { return changeset; }
            set { changeset = value; }
        }

        /// <summary>
        /// Keys are compared case-insensitively and the first match wins. A missing key yields an
        /// empty string.
        /// </summary>
        protected string getValueForKey(string key)
        {
            string rc = "";
            foreach (Tag tag in taglist)
            {
                if (tag.K.ToLower().Equals(key.ToLower()))
                {
                    rc = tag.V;
                    break;
                }
            }
            return rc;
        }

        /// <summary>
        /// The first read is cached, including an empty result, because "" is not null. Later
        /// Taglist changes are not reflected.
        /// </summary>
        public string NAME
        {
            get
            {
                if (nametag == null)
                {
                    nametag = this.getValueForKey("name");
                }
                return nametag;
            }
        }

        protected string version = "";
        protected string changeset = "";


    }

    [Serializable()]
    public class Relation
    {
        private string id;
        private bool visible;
        private System.Collections.Generic.List<Tag> taglist;
        private System.Collections.Generic.List<Member> memberlist;

        private string nametag;

        [XmlAttribute("id")]
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// XmlSerializer reads this from "true" or "false". A missing attribute leaves it false.
        /// </summary>
        [XmlAttribute("visible")]
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        [XmlAttribute("version")]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        [XmlAttribute("changeset")]
        public string Changeset
        {
            get { return changeset; }
            set { changeset = value; }
        }

        [XmlElement(ElementName = "tag")]
        public System.Collections.Generic.List<Tag> Taglist
        {
            get { return taglist; }
            set { taglist = value; }
        }

        [XmlElement(ElementName = "member")]
        public System.Collections.Generic.List<Member> Memberlist
        {
            get { return memberlist; }
            set { memberlist = value; }
        }
    
    /// <summary>
    /// The value is cached on the first read, like Way.NAME.
    /// </summary>
    public string NAME
        {
            get
            {
                if (nametag == null)
                {
                    nametag = this.getValueForKey("name");
                }

                return nametag;
            }
        }

        /// <summary>
        /// Works like Way's lookup, but is public on Relation.
        /// </summary>
        public string getValueForKey(string key)
        {
            string rc = "";
            foreach (Tag tag in taglist)
            {
                if (tag.K.ToLower().Equals(key.ToLower()))
                {
                    rc = tag.V;
                    break;
                }
            }
            return rc;
        }

        protected string version = "";
        protected string changeset = "";

    }

    [Serializable()]
    public class NodeRef
    {
        /// <summary>
        /// Holds the id of a node, resolved through OsmData.getNodeById.
        /// </summary>
        private string reference;

        [XmlAttribute("ref")]
        public string Reference
        {
            get { return reference; }
            set { reference = value; }
        }
    }

    [Serializable()]
    public class Member
    {
        /// <summary>
        /// All three are kept as raw attribute strings and are not interpreted by this code.
        /// </summary>
        private string type;
        private string reference;
        private string role;

        [XmlAttribute("ref")]
        public string Reference
        {
            get { return reference; }
            set { reference = value; }
        }

        [XmlAttribute("type")]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        [XmlAttribute("role")]
        public string Role
        {
            get { return role; }
            set { role = value; }
        }
    }

    [Serializable()]
    public class OsmNode
    {
        private string id;
        /// <summary>
        /// Lat and Lon stay strings here and are parsed later, in OsmGeoDocument.
        /// </summary>
        private string lat;
        private string lon;
        private bool visible;
        /// <summary>
        /// Starting with an empty list lets NAME and getValueForKey work on a node without tag
        /// children.
        /// </summary>
        private System.Collections.Generic.List<Tag> taglist = new System.Collections.Generic.List<Tag>();

        protected string version = "";
        protected string changeset = "";

        private string nametag;

        [XmlElement(ElementName = "tag")]
        public System.Collections.Generic.List<Tag> Taglist
        {
            get { return taglist; }
            set { taglist = value; }
        }

        [XmlAttribute("id")]
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        [XmlAttribute("lat")]
        public string Lat
        {
            get { return lat; }
            set { lat = value; }
        }

        [XmlAttribute("lon")]
        public string Lon
        {
            get { return lon; }
            set { lon = value; }
        }

        [XmlAttribute("visible")]
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        [XmlAttribute("version")]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        [XmlAttribute("changeset")]
        public string Changeset
        {
            get { return changeset; }
            set { changeset = value; }
        }

        public string NAME
        {
            get
            {
                if (nametag == null)
                {
                    // The value is cached on the first read, like Way.NAME.
                    nametag = this.getValueForKey("name");
                }
                return nametag;
            }
        }

        /// <summary>
        /// Keys are compared case-insensitively, first match wins, and a missing key gives an empty
        /// string.
        /// </summary>
        protected string getValueForKey(string key)
        {
            string rc = "";
            foreach (Tag tag in taglist)
            {
                if (tag.K.ToLower().Equals(key.ToLower()))
                {
                    rc = tag.V;
                    break;
                }
            }
            return rc;
        }
    }

    [Serializable()]
    public class Tag
    {
        private string key;
        private string value;

        public Tag() { }

        [XmlAttribute("k")]
        public string K
        {
            get { return key; }
            set { key = value; }
        }

        [XmlAttribute("v")]
        public string V
        {
            get { return value; }
            set { this.value = value; }
        }
    }

    class OSMXMLParser : IGeoParser
    {
        GeoDocument IGeoParser.ParseFile(Stream filestream, string filename)
        {


            // The whole document is deserialized at once, so all nodes must fit in memory before
            // conversion starts.
            XmlSerializer serializer = new XmlSerializer(typeof(OsmData));
            OsmData osmdata = (OsmData)serializer.Deserialize(filestream);
            filestream.Close();
            // The stream is already closed here; conversion works only on the deserialized
            // objects.
            return new OsmGeoDocument(osmdata);
        }
    }

    class OsmGeoDocument : GeoDocument
    {
        //This is the best way, to convert osm lat/lon into gps lat/lon
        protected readonly IFormatProvider format = new CultureInfo("en-GB", false);

        /// <summary>
        /// The format field initializer runs before this body. en-GB uses '.' as the decimal
        /// separator, so "52.5" parses as 52.5 whatever the machine's culture.
        /// </summary>
        internal OsmGeoDocument(OsmData osmdata)
        {
            // Each way produces one track, in file order. Relations are not consulted.
            foreach (Way way in osmdata.WayList)
            {
                System.Collections.Generic.List<NodeRef> noderef = way.NodeRef;
                System.Collections.Generic.List<GeoWaypoint> wpList = new System.Collections.Generic.List<GeoWaypoint>();
                foreach (NodeRef nr in noderef)
                {
                    OsmNode node = osmdata.getNodeById(nr.Reference);
                    // a way in an extract may reference nodes outside it: those are left out
                    if (node == null)
                        continue;
                    // Longitude is passed first. double.Parse throws FormatException for a
                    // malformed coordinate, which aborts the conversion.
                    var wp = new GeoWaypoint(double.Parse(node.Lon, format), double.Parse(node.Lat, format));
                    wpList.Add(wp);
                }

                string description = "";
                // This match is case-sensitive, unlike Way.NAME. The first "name" tag becomes the
                // description, and a way without one gets an empty description.
                foreach (Tag tag in way.Taglist)
                {
                    if (tag.K.Equals("name"))
                    {
                        description = tag.V;
                        break;
                    }
                }

                var track = new GeoTrack();
                track.RoutePoints = wpList;
                track.Description = description;
                // The track is named after the way's numeric id, not its name tag.
                track.Name = way.ID;
                this.TrackList.Add(track);
            }
        }
    }
}
