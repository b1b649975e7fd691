/*
 * Carries a wizard type and a project id, plus one flag each for subproject structure, resources,
 * allocations, actual hours, dependencies and constraints. Every flag is false until it is set.
 */
using static Weltador.Application.Prjmsp.Globals.Enums;

namespace Weltador.Application.Prjmsp.Entities
{
    public class WindowProgressInformation
    {
        public WizardType WizardType { get; set; }
        public string ProjectId { get; set; }
        public bool IsSubprojectStructureChecked { get; set; }
        public bool IsResourcesChecked { get; set; }
        public bool IsResourceAllocationsChecked { get; set; }
        public bool IsResourceActualHoursChecked { get; set; }
        public bool IsDependenciesChecked { get; set; }
        public bool IsConstraintsChecked { get; set; }
    }
}
