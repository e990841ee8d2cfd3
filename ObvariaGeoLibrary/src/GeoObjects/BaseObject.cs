/*
 * Common base of documents, routes, tracks, waypoints and categories, giving each a fresh GUID
 * identifier, a name, a description, a date, a selection flag and an extension list.
 */
using System;
using System.Collections.Generic;

namespace Obvaria.GeoLibrary.GeoObjects
{
    public abstract class BaseObject
    {
        public BaseObject()
        {
            Identifier = Guid.NewGuid().ToString();
            Name = "";
            Description = "";
            Date = new DateTime();
            // Objects start selected, so exporters include them unless they are deselected.
            Selected = true;
            Extensions = new List<Extension>();
        }

        public string Identifier { get; set; }
        public bool Selected { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public DateTime Date { get; set; }

        public List<Extension> Extensions { get; set; }
    }
}
