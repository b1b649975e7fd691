
/*
 * Plain record of a project resource. ToString shows ResourceId and ResourceTypeClient joined by "
 * | ", the same pair ResourceAssignment and ResourceCost use to refer to a resource.
 */
namespace Weltador.Application.Prjmsp.Entities
{
    public class Resource
    {
        internal string ProjectId { get; set; }
        internal string ResourceId { get; set; }
        internal string ResourceTypeClient { get; set; }
        internal string Description { get; set; }
        internal string Category { get; set; }

        public override string ToString()
        {
            return ResourceId + " | " + ResourceTypeClient;
        }
    }
}
