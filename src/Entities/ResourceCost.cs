/*
 * Holds a resource's cost together with the date it is valid from, keyed by ResourceId and
 * ResourceTypeClient. ToString prints an unset Cost as an empty string.
 */
using System;

namespace Weltador.Application.Prjmsp.Entities
{
    class ResourceCost
    {
        public string ResourceId { get; set; }
        public string ResourceTypeClient { get; set; }
        
        public double? Cost { get; set; }

        public DateTime? ValidFrom { get; set; }

        public override string ToString()
        {
            return ResourceId + " | " + ResourceTypeClient + " | " + Cost.ToString();
        }
    }
}
