namespace Weltador.Application.Prjmsp.Entities
{
    public class ResourceAssignment
    {
        internal double? ActivitySeq { get; set; }
        internal string ResourceId { get; set; }
        internal string ResourceTypeClient { get; set; }
        internal double? QtyPlanned { get; set; }
        internal double? QtyUsed { get; set; }

        internal string ProjectId { get; set; }
        internal string SubprojectId { get; set; }
        internal string ActivityNo { get; set; }
        internal string Status { get; set; }

        /// <summary>
        /// Identifies by ActivitySeq when set, else by project, subproject and activity number,
        /// then names the resource and the planned quantity, each after " | ". An unset QtyPlanned
        /// prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            string tmp = string.Empty;
            if (ActivitySeq.HasValue)
            {
                tmp = ActivitySeq.ToString();
            }
            else
            {
                tmp = ProjectId + " | " + SubprojectId + " | " + ActivityNo;
            }

            tmp += " | " + ResourceId + " | " + ResourceTypeClient;
            if (ActivitySeq.HasValue)
                tmp += " | " + QtyPlanned.ToString();
            else
                tmp += " | " + QtyPlanned.ToString();

            return tmp;
        }
    }
}
