/*
 * Shared constants: file, path and name strings, codes for constraints, dependencies and lag
 * units, the window messages and minimum opacity used for fading while dragging, and OData URL
 * parts.
 */
using System;

namespace Weltador.Application.Prjmsp.Globals
{
    static class Const
    {
        internal const string COST_RATE_TABLE_NAME = "A";
        internal const string TO_FILE_NAME = "global.mpt";
        /// <summary>
        /// A real CR LF pair, while NEW_LINE_DISABLED holds the same two characters as escaped
        /// backslash text.
        /// </summary>
        internal const string NEW_LINE = "\r\n";
        internal const string NEW_LINE_DISABLED = "\\r\\n";
        internal const string SERVER_ACTIVITY_HANDEL_NAME = "MspOperationManager";
        internal const string MSPROJECT_FILE_EXTENSION = ".mpp";
        internal const string HELP_URL = "/ifsdoc/documentation/en/";
        /// <summary>
        /// Relative path that LogErrors appends to the root it derives from the assembly location.
        /// The trailing backslash lets a file name follow directly.
        /// </summary>
        internal const string ERROR_LOG_PATH = @"Weltador\Projects\MspIntegration\ErrorLogs\";

        /// <summary>
        /// A static field rather than a const, because a DateTime value cannot be a C# constant.
        /// </summary>
        internal static DateTime EARLIEST_DATE = new DateTime(1984, 1, 1, 0, 1, 0);

        /// <summary>
        /// Row-type codes for a sub-project structure: A marks activities and SP marks
        /// sub-projects.
        /// </summary>
        internal static class SubProjectStructure
        {
            internal const string ACTIVITY = "A";
            internal const string SUB_PROJECT = "SP";
        }

        /// <summary>
        /// Same constraint set as WeltadorConstraint: PascalCase names here, upper snake case
        /// there. Keep the two in step.
        /// </summary>
        internal static class Constraint
        {
            internal const string START_NOT_EARLIER_THAN = "StartNotEarlierThan";
            internal const string END_NOT_LATER_THAN = "EndNotLaterThan";
            internal const string MUST_START_ON = "MustStartOn";
            internal const string MUST_END_ON = "MustEndOn";
            internal const string AS_LATE_AS_POSSIBLE = "AsLateAsPossible";
        }

        internal static class WeltadorConstraint
        {
            internal const string START_NOT_EARLIER_THAN = "START_NOT_EARLIER_THAN";
            internal const string END_NOT_LATER_THAN = "END_NOT_LATER_THAN";
            internal const string MUST_START_ON = "MUST_START_ON";
            internal const string MUST_END_ON = "MUST_END_ON";
            internal const string AS_LATE_AS_POSSIBLE = "AS_LATE_AS_POSSIBLE";
        }

        internal static class Dependency
        {
            internal const string START_TO_START = "START_TO_START";
            internal const string START_TO_FINISH = "START_TO_FINISH";
            internal const string FINISH_TO_START = "FINISH_TO_START";
            internal const string FINISH_TO_FINISH = "FINISH_TO_FINISH";
        }
        internal static class LagFormat
        {
            internal const string HOUR = "h";
            internal const string MINUTE = "m";
            internal const string DAY = "d";
            internal const string WEEK = "w";
        }

        /// <summary>
        /// Win32 message ids that DefaultWindowProcedureCommon compares with Message.Msg.
        /// OPACITY_MIN is the form's opacity while the moving messages arrive after a non-client
        /// button-down.
        /// </summary>
        internal static class OpacityConst
        {
            internal const long WM_NCLBUTTONDOWN = 161;
            internal const long WM_NCMOUSEMOVE = 160;
            internal const long WM_MOVING = 534L;
            internal const double OPACITY_MIN = 0.5;
        }

        internal static class OdataSettings
        {
            internal const string INT_PATH = "/int/ifsapplications/projection/v1/";
            internal const string SVC_EXT = ".svc";
        }
    }
}
