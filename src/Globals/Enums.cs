/*
 * Groups the program's enumerations: entity kinds, wizard direction, service kinds, OData filter
 * functions and progress stages. Each member is pinned to an explicit integer.
 */
using System.Windows.Forms;

namespace Weltador.Application.Prjmsp.Globals
{
   public static class Enums
   {
      /// <summary>
      /// Weltador entities take 0 to 6 and Msp entities 7 to 14; values are pinned, so inserting a
      /// member does not shift the others.
      /// </summary>
      public enum EntityType : int
      {
         WeltadorProject = 0,
         WeltadorSubProject = 1,
         WeltadorActivity = 2,
         WeltadorActivityDependency = 3,
         WeltadorResource = 4,
         WeltadorResourceAssignment = 5,
         WeltadorResourceCost = 6,
         MspProject = 7,
         MspTask = 8,
         MspActivityConstraint = 9,
         MspActivityDependency = 10,
         MspActivityResource = 11,
         MspResource = 12,
         MspResourceAssignment = 13,
         MspResourceCost = 14,
      }

      /// <summary>
      /// Export is 0, so a default-initialised WizardType reads as Export.
      /// </summary>
      public enum WizardType : int
      {
         Export = 0,
         Import = 1
      }

      /// <summary>
      /// Four services numbered 0 to 3. The default value is ProjectIntegration.
      /// </summary>
      public enum WeltadorService:int
      {
         ProjectIntegration=0,
         ActivityDependencyIntegration=1,
         ActivityResourceAssignmentIntegration=2,
         MspIntegration=3
      }

      /// <summary>
      /// Member names are lowercase, so ToString() yields eq, contains, startswith or endswith
      /// exactly as OData filter functions are spelled.
      /// </summary>
      public enum OdataFunction : int
      {
         eq = 0,
         contains = 1,
         startswith = 2,
         endswith = 3,
      }

      /// <summary>
      /// Internal, unlike the other enums here, so it is visible only within this assembly. Stages
      /// are numbered 0 to 21 in declaration order; for example, DependenciesDeleting is 16.
      /// </summary>
      internal enum ProgressState
      {
         WaitingForServerResponse=0,
         ProjectInfoLoading=1,
         ProjectInfoLoaded=2,
         SubProjectsAndActivitiesLoading=3,
         SubProjectsAndActivitiesDeleteCheck=4,
         SubProjectsAndActivitiesDeleting=5,
         SubProjectsAndActivitiesAdding=6,
         SubProjectsAndActivitiesLoaded=7,
         ResourcesLoading=8,
         ResourcesLoaded=9,
         ResourceAllocationsLoading=10,
         ResourceAllocationsLoaded=11,
         ConstraintsLoading=12,
         ConstraintsLoaded=13,
         DependenciesLoading=14,
         DependenciesDeleteCheck=15,
         DependenciesDeleting=16,
         DependenciesAdding=17,
         DependenciesUpdating=18,
         DependenciesLoaded=19,
         TaskProgressLoading = 20,
         TaskProgressLoaded = 21,
      }
   }
}
