// Stand-in for Microsoft.Office.Interop.MSProject (the interop library of Microsoft Project), for
// running and testing the add-in here: the enumerations, holding only the names the add-in uses.
namespace Microsoft.Office.Interop.MSProject
{
   public enum PjConstraint
   {
      pjASAP = 0,
      pjALAP = 1,
      pjMSO = 2,
      pjMFO = 3,
      pjSNET = 4,
      pjFNLT = 7
   }

   // The order matters: the add-in sorts links by type, and a new ActivityDependency holds the
   // default (first) value.
   public enum PjTaskLinkType
   {
      pjFinishToFinish = 0,
      pjFinishToStart = 1,
      pjStartToFinish = 2,
      pjStartToStart = 3
   }

   public enum PjUnit
   {
      pjHour,
      pjDay
   }

   public enum PjFormatUnit
   {
      pjMinutes,
      pjHours,
      pjDays,
      pjWeeks
   }

   public enum PjTaskFixedType
   {
      pjFixedUnits = 0,
      pjFixedDuration = 1,
      pjFixedWork = 2
   }

   public enum PjCalculation
   {
      pjManual = 0,
      pjAutomatic = -1
   }

   public enum PjField
   {
      pjTaskID,
      pjTaskIndicators,
      pjTaskManual,
      pjTaskText1,
      pjTaskText2,
      pjTaskName,
      pjTaskStart,
      pjTaskFinish,
      pjTaskActualStart,
      pjTaskActualFinish,
      pjTaskDuration,
      pjTaskText6,
      pjTaskText7,
      pjTaskPredecessors,
      pjTaskNotes,
      pjTaskNumber1,
      pjTaskNumber4,
      pjTaskNumber5,
      pjTaskNumber6,
      pjTaskNumber7,
      pjTaskNumber8,
      pjTaskPercentComplete,
      pjTaskText4
   }

   public enum PjCustomField
   {
      pjCustomTaskText1,
      pjCustomTaskText2,
      pjCustomTaskText4,
      pjCustomTaskText6,
      pjCustomTaskText7,
      pjCustomTaskNumber1,
      pjCustomTaskNumber4,
      pjCustomTaskNumber5,
      pjCustomTaskNumber6,
      pjCustomTaskNumber7,
      pjCustomTaskNumber8
   }

   public enum PjAlignment
   {
      pjLeft
   }

   public enum PjGanttBarLink
   {
      pjNoGanttBarLinks,
      pjToEndGanttBarLinks
   }

   public enum PjOrganizer
   {
      pjTables
   }

   public enum PjViewType
   {
      pjGanttChartView
   }
}
