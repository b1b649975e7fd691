/*
 * Holds one activity's scheduling constraint and its free and total slack, and turns an MS Project
 * constraint kind into the matching Weltador constraint code. ConstraintType and ConstraintDate
 * have private setters, so SetConstraintType is the only way to fill them and they are always set
 * as a pair.
 */
using System;
using Weltador.Application.Prjmsp.Globals;
using Microsoft.Office.Interop.MSProject;

namespace Weltador.Application.Prjmsp.Entities
{
   class ActivityConstraint
   {
      //Exists in dto_activity_constraint
      internal double ActivitySeq { get; set; }

      //Exists in dto_activity_constraint
      internal string ProjectID { get; set; }

      //Exists in dto_activity_constraint
      internal string SubProjectID { get; set; }

      //Exists in dto_activity_constraint
      internal string ActivityNo { get; set; }

      //Exists in dto_activity_constraint
      internal string ConstraintType { get; private set; }

      //Exists in dto_activity_constraint
      internal DateTime? ConstraintDate { get; private set; }

      //Exists in dto_activity_constraint
      internal double? FreeSlack { get; set; }

      //Exists in dto_activity_constraint
      internal double? TotalSlack { get; set; }

      /// <summary>
      /// Only five MS Project constraint kinds are recognised. Each one stores its Weltador code
      /// and the given date together. Any other PjConstraint value leaves both properties as they
      /// were, which on a new instance means both stay null.
      /// </summary>
      internal void SetConstraintType(PjConstraint type, DateTime? date)
      {
         // PjConstraint is an enum, so these equality tests cannot throw. The date is stored as
         // passed, including null.
         if (type == PjConstraint.pjSNET)
         {
            ConstraintType = Const.WeltadorConstraint.START_NOT_EARLIER_THAN;
            ConstraintDate = date;
         }
         else if (type == PjConstraint.pjFNLT)
         {
            ConstraintType = Const.WeltadorConstraint.END_NOT_LATER_THAN;
            ConstraintDate = date;
         }
         else if (type == PjConstraint.pjMSO)
         {
            ConstraintType = Const.WeltadorConstraint.MUST_START_ON;
            ConstraintDate = date;
         }
         else if (type == PjConstraint.pjMFO)
         {
            ConstraintType = Const.WeltadorConstraint.MUST_END_ON;
            ConstraintDate = date;
         }
         else if (type == PjConstraint.pjALAP)
         {
            ConstraintType = Const.WeltadorConstraint.AS_LATE_AS_POSSIBLE;
            ConstraintDate = date;
         }
      }

   }
}
