using System;
using System.Xml.Serialization;

namespace Obvaria.GeoLibrary.GPX.gpx11 {
    /// <summary>
    /// fixType
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum fixType {

        /// <summary>
        /// No fix.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute(Name = "none")]
        none,

        /// <summary>
        /// 2D fix.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute(Name = "2d")]
        _2d,

        /// <summary>
        /// 3D fix.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute(Name = "3d")]
        _3d,

        /// <summary>
        /// DGPS fix.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute(Name = "dgps")]
        dgps,

        /// <summary>
        /// Military signal fix.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute(Name = "pps")]
        pps,
    }


}
