/*
 * Holds one task's schedule dates, costs, hours, outline position and constraint, and identifies
 * and orders tasks only by TotalKeyPath. CompareTo is the single source of ordering: Equals,
 * GetHashCode, the static Compare and the ==, !=, < and > operators all lead back to TotalKeyPath,
 * so sorted and hashed collections agree on which tasks are the same. The ConstraintType property
 * turns the stored ConstraintTypeDb code into an MS Project PjConstraint value.
 */
using Microsoft.Office.Interop.MSProject;
using System;
using Weltador.Application.Prjmsp.Globals;

namespace Weltador.Application.Prjmsp.Entities
{
    public class MspTask : IComparable<MspTask>
    {
        public int CompareTo(MspTask other)
        {
            // A null other counts as lesser, so this task sorts after it.
            if ((object)other == null)
                return 1;

            // TotalKeyPath must be set on this task, because its CompareTo is called directly and
            // a null key here throws.
            return TotalKeyPath.CompareTo(other.TotalKeyPath);
        }

        public static int Compare(MspTask left, MspTask right)
        {
            // If both are the same instance, 
            if ((object)left == (object)right)
                // they're equal.
                return 0;

            // If only one is null, it is lesser
            if ((object)left == null)
                return -1;

            // With left not null, a null right reaches CompareTo and yields 1, so null sorts below
            // any task. Two nulls were already equal through the same-instance check.
            return left.CompareTo(right);
        }

        public override bool Equals(object obj)
        {
            // Anything that is not an MspTask, including null, is unequal. Otherwise two distinct
            // instances are equal when their key paths compare as 0.
            MspTask other = obj as MspTask;
            if ((object)other == null)
                return false;

            return CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            // Hashes the same key that decides equality, so tasks that are equal by CompareTo land
            // in the same hash bucket.
            return TotalKeyPath.GetHashCode();
        }

        public static bool operator == (MspTask left, MspTask right)
        {
            // Two nulls are equal and a null against a task is unequal. Testing null first keeps
            // left.Equals from being called on null.
            if ((object)left == null)
                return (object)right == null;

            return left.Equals(right);
        }

        public static bool operator !=(MspTask left, MspTask right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Goes through Compare rather than CompareTo, so a null operand is allowed: null &lt; task
        /// is true.
        /// </summary>
        public static bool operator <(MspTask left, MspTask right)
        {
            return Compare(left, right) < 0;
        }

        public static bool operator >(MspTask left, MspTask right)
        {
            return Compare(left, right) > 0;
        }

        internal int TaskId { get; set; }
        internal string ProjectId { get; set; }
        internal string SubprojectId { get; set; }
        internal string ParentSubprojectId { get; set; }
        internal string Description { get; set; }
        internal double? ActivitySeq { get; set; }
        internal string ActivityNo { get; set; }
        
        internal DateTime? BaseLineEarlyStart { get; set; }
        internal DateTime? BaseLineEarlyFinish { get; set; }

        internal DateTime? EarlyStart { get; set; }
        internal DateTime? EarlyFinish { get; set; }
       
        internal DateTime? ActualStart { get; set; }
        internal DateTime? ActualFinish { get; set; }
        internal DateTime? LateStart { get; set; }
        internal DateTime? LateFinish { get; set; }

        internal double? EstimatedCost { get; set; }
        internal double? EstimatedHours { get; set; }

        internal double? ProgressCost { get; set; }

        internal double? PlannedCost { get; set; }
        internal double? PlannedHours { get; set; }

        internal double? UsedCost { get; set; }
        internal double? UsedHours { get; set; }

        internal string State { get; set; }
        internal string ResponsiblePersonName { get; set; }

        internal string Note { get; set; }

        internal short OutlineLevel { get; set; }
        internal int OutlineNumber { get; set; }

        /// <summary>
        /// The only identity and ordering key for tasks; outline number and level do not take part
        /// in comparisons.
        /// </summary>
        internal string TotalKeyPath { get; set; }


        internal PjConstraint ConstraintType
        {
            get
            {
                // A blank or unrecognised code falls through to pjASAP. Each match is an exact,
                // case-sensitive string equality against a Const.Constraint value.
                if (!string.IsNullOrWhiteSpace(this.ConstraintTypeDb))
                {
                    if (this.ConstraintTypeDb == Const.Constraint.START_NOT_EARLIER_THAN)
                    {
                        return PjConstraint.pjSNET;
                    }
                    else if (this.ConstraintTypeDb == Const.Constraint.END_NOT_LATER_THAN)
                    {
                        return PjConstraint.pjFNLT;
                    }
                    else if (this.ConstraintTypeDb == Const.Constraint.MUST_START_ON)
                    {
                        return PjConstraint.pjMSO;
                    }
                    else if (this.ConstraintTypeDb == Const.Constraint.MUST_END_ON)
                    {
                        return PjConstraint.pjMFO;
                    }
                    else if (this.ConstraintTypeDb == Const.Constraint.AS_LATE_AS_POSSIBLE)
                    {
                        return PjConstraint.pjALAP;
                    }
                }

                return PjConstraint.pjASAP;
            }
        }

        internal string ConstraintTypeDb { get; set; }
        internal DateTime? ConstraintDate { get; set; }

        public override string ToString()
        {
            // For example, OutlineNumber 3, OutlineLevel 2 and key "A" print as "[3-2] A".
            return "[" + OutlineNumber.ToString() + "-" + OutlineLevel.ToString() + "] " + TotalKeyPath;
        }
    }
}
