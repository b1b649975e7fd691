/*
 * Represents one link from a predecessor activity to a successor activity. It keeps both the
 * database spelling of the link type and the MS Project PjTaskLinkType. SetMspDependencyType
 * converts from the database side, and SetDependencyTypeDB converts from the MS Project side.
 * CompareTo is the single ordering rule: Equals, ==, !=, < and > all route through it. It looks at
 * only four fields: successor sequence, predecessor sequence, MS Project link type and lag.
 * GetHashCode combines the same four, so equal instances hash alike. Project ids, sub-project ids
 * and activity numbers play no part in ordering or equality.
 */
using System;
using Weltador.Application.Prjmsp.Globals;
using Microsoft.Office.Interop.MSProject;

namespace Weltador.Application.Prjmsp.Entities
{
   public class ActivityDependency : IComparable<ActivityDependency>
   {
      #region Properties

      //Exists in dto_activity_r_activity
      internal string ProjectId { get; set; }

      //Exists in dto_activity_r_activity
      internal string FromProjectId { get; set; }

      //Exists in dto_activity_r_activity
      internal string ToProjectId { get; set; }

      //Exists in dto_activity_r_activity
      internal string FromSubProjectId { get; set; }

      //Exists in dto_activity_r_activity
      internal string FromActivityNo { get; set; }

      //Exists in dto_activity_r_activity
      internal double PredecessorActivitySeq { get; set; }

      //Exists in dto_activity_r_activity
      internal string ToSubProjectId { get; set; }

      //Exists in dto_activity_r_activity
      internal string ToActivityNo { get; set; }

      //Exists in dto_activity_r_activity
      internal double SuccessorActivitySeq { get; set; }

      //Exists in dto_activity_r_activity
      internal string DependencyType { get; private set; }

      /// <summary>
      /// Database spelling of the link type, such as Const.Dependency.FINISH_TO_START.
      /// </summary>
      internal string DependencyTypeDb { get; private set; }

      /// <summary>
      /// If neither setter has assigned it, this holds the enum's default value, and CompareTo and
      /// GetHashCode use that value.
      /// </summary>
      internal PjTaskLinkType MspDependencyType { get; private set; }

      //Exists in dto_activity_r_activity
      internal double LagInHours { get; set; }

      #endregion

      /// <summary>
      /// The database string is recorded even when it is blank or not one of the four known
      /// spellings. In those cases MspDependencyType keeps its previous value. DependencyType is
      /// not assigned here; only SetDependencyTypeDB sets it.
      /// </summary>
      internal void SetMspDependencyType(string DBvalue)
      {
         DependencyTypeDb = DBvalue;
         // A null or whitespace value skips the matching, so Equals is never called on a null
         // string.
         if (!String.IsNullOrWhiteSpace(DBvalue))
         {
            // String.Equals compares ordinally and case-sensitively, so the stored value must
            // match the constant exactly.
            if (DBvalue.Equals(Const.Dependency.FINISH_TO_FINISH))
            {
               MspDependencyType = PjTaskLinkType.pjFinishToFinish;
            }
            else if (DBvalue.Equals(Const.Dependency.FINISH_TO_START))
            {
               MspDependencyType = PjTaskLinkType.pjFinishToStart;
            }
            else if (DBvalue.Equals(Const.Dependency.START_TO_FINISH))
            {
               MspDependencyType = PjTaskLinkType.pjStartToFinish;
            }
            else if (DBvalue.Equals(Const.Dependency.START_TO_START))
            {
               MspDependencyType = PjTaskLinkType.pjStartToStart;
            }
         }
      }

      /// <summary>
      /// Sets both link-type spellings starting from an MS Project value. A value outside the four
      /// handled types leaves DependencyTypeDb unchanged (null on a new instance).
      /// </summary>
      internal void SetDependencyTypeDB(PjTaskLinkType dependencyType)
      {
         MspDependencyType = dependencyType;
         if (dependencyType == PjTaskLinkType.pjFinishToFinish)
         {
            DependencyTypeDb = Const.Dependency.FINISH_TO_FINISH;
         }
         else if (dependencyType == PjTaskLinkType.pjFinishToStart)
         {
            DependencyTypeDb = Const.Dependency.FINISH_TO_START;
         }
         else if (dependencyType == PjTaskLinkType.pjStartToFinish)
         {
            DependencyTypeDb = Const.Dependency.START_TO_FINISH;
         }
         else if (dependencyType == PjTaskLinkType.pjStartToStart)
         {
            DependencyTypeDb = Const.Dependency.START_TO_START;
         }
         // This is assigned after the branches, so once this method returns DependencyType always
         // equals DependencyTypeDb.
         DependencyType = DependencyTypeDb;
      }

      /// <summary>
      /// Orders by successor sequence first, then predecessor sequence, then link type, then lag.
      /// For example, (successor 5, predecessor 2) sorts before (successor 5, predecessor 3), and
      /// both sort before (successor 6, predecessor 1). A null argument makes this instance
      /// greater, so nulls sort first.
      /// </summary>
      public int CompareTo(ActivityDependency other)
      {
         // This uses the overloaded == operator. That operator casts to Object before testing for
         // null, so the check does not recurse back into CompareTo.
         if (other == null)
         {
            // This is greater
            return 1;
         }

         // double.CompareTo treats NaN as equal to NaN and smaller than any number, so the
         // ordering stays total.
         int result = this.SuccessorActivitySeq.CompareTo(other.SuccessorActivitySeq);

         if (result == 0)
         {
            result = this.PredecessorActivitySeq.CompareTo(other.PredecessorActivitySeq);
         }

         if (result == 0)
         {
            result = this.MspDependencyType.CompareTo(other.MspDependencyType);
         }

         if (result == 0)
         {
            result = this.LagInHours.CompareTo(other.LagInHours);
         }
         return result;
      }

      /// <summary>
      /// A null-tolerant comparer. It returns 0 for the same reference or for two nulls, and -1
      /// when only the left side is null. Otherwise it defers to CompareTo, which returns 1 for a
      /// null right side.
      /// </summary>
      public static int Compare(ActivityDependency left, ActivityDependency right)
      {
         //If both are null, or both are same instance, return 0.
         if (Object.ReferenceEquals(left, right))
         {
            return 0;
         }

         //If *left* is null, return a negative number.
         if (left == null)
         {
            return -1;
         }

         return left.CompareTo(right);
      }

      /// <summary>
      /// Check equality
      /// </summary>
      public override bool Equals(Object obj)
      {
         // The as cast yields null for any other type, so an object that is not an
         // ActivityDependency is never equal to this one.
         ActivityDependency other = obj as ActivityDependency;
         if (other == null)
         {
            return false;
         }

         // Two instances are equal when they sort to the same position, even if fields such as
         // ProjectId, FromActivityNo or DependencyTypeDb differ.
         return this.CompareTo(other) == 0;
      }

      /// <summary>
      /// Override GetHashCode
      /// </summary>
      public override int GetHashCode()
      {
         // The hash starts at 13, and for each field it is multiplied by 7 and the field's hash is
         // added. Overflow wraps silently in the default unchecked context. Every hashed field is
         // settable, so changing one after the instance is placed in a hash-based collection
         // changes its hash.
         int hash = 13;
         hash = (hash * 7) + this.SuccessorActivitySeq.GetHashCode();
         hash = (hash * 7) + this.PredecessorActivitySeq.GetHashCode();
         hash = (hash * 7) + this.MspDependencyType.GetHashCode();
         hash = (hash * 7) + this.LagInHours.GetHashCode();

         return hash;
      }

      /// <summary>
      /// Check equality
      /// </summary>
      public static bool operator ==(ActivityDependency left, ActivityDependency right)
      {
         // Casting to Object makes this a reference null test rather than a recursive call to this
         // operator.
         if ((Object)left == null)
         {
            //return true if right is also null.
            return (Object)right == null;
         }
         // At this point left is not null, and Equals returns false when right is null.
         return left.Equals(right);
      }

      /// <summary>
      /// Check equality
      /// </summary>
      public static bool operator !=(ActivityDependency left, ActivityDependency right)
      {
         return !(left == right);
      }

      /// <summary>
      /// Check equality
      /// </summary>
      public static bool operator <(ActivityDependency left, ActivityDependency right)
      {
         // Going through Compare means a null left operand does not throw: null < non-null is
         // true.
         return ActivityDependency.Compare(left, right) < 0;
      }

      /// <summary>
      /// Check equality
      /// </summary>
      public static bool operator >(ActivityDependency left, ActivityDependency right)
      {
         return ActivityDependency.Compare(left, right) > 0;
      }

      /// <summary>
      /// ToString
      /// </summary>
      public override string ToString()
      {
         // For example, successor 12, predecessor 7, finish-to-start and lag 8 give "[To: 12-From:
         // 7] pjFinishToStart/8". The doubles are formatted with the current culture, so a lag of
         // 1.5 may appear as "1,5".
         return "[To: "+ this.SuccessorActivitySeq.ToString() 
            + "-From: " + this.PredecessorActivitySeq.ToString() 
            + "] " + this.MspDependencyType.ToString() 
            + "/" + this.LagInHours.ToString();
      }
   }
}
