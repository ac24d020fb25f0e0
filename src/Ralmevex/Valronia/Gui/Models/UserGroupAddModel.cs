namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// User group add model
    /// </summary>
    public class UserGroupAddModel
    {
        /// <summary>
        /// Get or Set GroupId
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// Get or Set MailAddress
        /// </summary>
        public string MailAddress { get; set; }

        /// <summary>
        /// Get or Set AggregateNotice
        /// </summary>
        public bool AggregateNotice { get; set; }

        /// <summary>
        /// Get or Set GroupName
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Get or Set OldGroupName
        /// </summary>
        public string OldGroupName { get; set; }

        /// <summary>
        /// Get or Set GroupType
        /// </summary>
        public string GroupType { get; set; }

        /// <summary>
        /// Get or Set Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Get or Set UserList
        /// </summary>
        public string UserList { get; set; }

        /// <summary>
        /// Get or Set UserIdList
        /// </summary>
        public string UserIdList { get; set; }

        /// <summary>
        /// Get or Set UserTableIdList
        /// </summary>
        public string UserTableIdList { get; set; }

        /// <summary>
        /// Get or Set DelUserIdList
        /// </summary>
        public string DelUserIdList { get; set; }

        /// <summary>
        /// Get or Set PaperEnable
        /// </summary>
        public bool PaperEnable { get; set; }

        /// <summary>
        /// Get or Set CostEnable
        /// </summary>
        public bool CostEnable { get; set; }

        /// <summary>
        /// Get or Set StapleEnable
        /// </summary>
        public bool StapleEnable { get; set; }

        /// <summary>
        /// Get or Set Paper
        /// </summary>
        public string Paper { get; set; }

        /// <summary>
        /// Get or Set Cost
        /// </summary>
        public string Cost { get; set; }

        /// <summary>
        /// Get or Set Staple
        /// </summary>
        public string Staple { get; set; }

        /// <summary>
        /// Get or Set ExceedLimitMail
        /// </summary>
        public bool ExceedLimitMail { get; set; }

        /// <summary>
        /// Get or Set ResetMail
        /// </summary>
        public bool ResetMail { get; set; }

        /// <summary>
        /// Get or Set TermUnit
        /// </summary>
        public string TermUnit { get; set; }

        /// <summary>
        /// Same "1" default as UserAddModel.Term; a bound value, even empty, replaces it.
        /// </summary>
        private string term = "1";
        /// <summary>
        /// Get or Set Term
        /// </summary>
        public string Term
        {
            get
            {
                return this.term;
            }
            set
            {
                this.term = value;
            }
        }

        /// <summary>
        /// Get or Set ExpireDay
        /// </summary>
        public string ExpireDay { get; set; }

        /// <summary>
        /// Get or Set ExpireMonth
        /// </summary>
        public string ExpireMonth { get; set; }

        /// <summary>
        /// Get or Set CarryOver
        /// </summary>
        public bool CarryOver { get; set; }

        /// <summary>
        /// Get or Set UsageMailBeforeExpireEnable
        /// </summary>
        public bool UsageMailBeforeExpireEnable { get; set; }

        /// <summary>
        /// Defaults to "-", not "1" as in UserAddModel, so code that reads this value as a number
        /// must handle the dash.
        /// </summary>
        private string usageMailBeforeExpireTerm = "-";
        /// <summary>
        /// Stores any string without checking it; nothing here ties it to
        /// UsageMailBeforeExpireEnable.
        /// </summary>
        public string UsageMailBeforeExpireTerm
        {
            get
            {
                return this.usageMailBeforeExpireTerm;
            }
            set
            {
                this.usageMailBeforeExpireTerm = value;
            }
        }

        /// <summary>
        /// Get or Set ErrorType
        /// </summary>
        public string ErrorType { get; set; }

        /// <summary>
        /// Get or Set ErrorSrc
        /// </summary>
        public string ErrorSrc { get; set; }

        /// <summary>
        /// Get or Set ErrorMessage
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Get or Set LimitOverEnable
        /// </summary>
        public bool LimitOverEnable { get; set; }

        /// <summary>
        /// Get or Set StatusResetEnable
        /// </summary>
        public bool StatusResetEnable { get; set; }

        /// <summary>
        /// Get or Set GaiaAdmins
        /// </summary>
        public bool GaiaAdmins { get; set; }

        /// <summary>
        /// Get or Set CutOffDay
        /// </summary>
        public string CutOffDay { get; set; }

        /// <summary>
        /// Get or Set ResetDate
        /// </summary>
        public string ResetDate { get; set; }

        /// <summary>
        /// Get or Set EffectiveDate
        /// </summary>
        public string EffectiveDate { get; set; }

        /// <summary>
        /// Get or Set CurrentPaper
        /// </summary>
        public string CurrentPaper { get; set; }

        /// <summary>
        /// Get or Set CurrentCost
        /// </summary>
        public string CurrentCost { get; set; }

        /// <summary>
        /// Get or Set CurrentStaple
        /// </summary>
        public string CurrentStaple { get; set; }

        /// <summary>
        /// Get or Set RestPaper
        /// </summary>
        public string RestPaper { get; set; }

        /// <summary>
        /// Get or Set RestCost
        /// </summary>
        public string RestCost { get; set; }

        /// <summary>
        /// Get or Set RestStaple
        /// </summary>
        public string RestStaple { get; set; }

        /// <summary>
        /// Get or Set IsAdSucced
        /// </summary>
        public bool IsAdSucced { get; set; }

        /// <summary>
        /// Get or Set CurrentPaperC
        /// </summary>
        public string CurrentPaperC { get; set; }

        /// <summary>
        /// Get or Set CurrentCostC
        /// </summary>
        public string CurrentCostC { get; set; }

        /// <summary>
        /// Get or Set CurrentStapleC
        /// </summary>
        public string CurrentStapleC { get; set; }

        /// <summary>
        /// Get or Set RestPaperC
        /// </summary>
        public string RestPaperC { get; set; }

        /// <summary>
        /// Get or Set RestCostC
        /// </summary>
        public string RestCostC { get; set; }

        /// <summary>
        /// Get or Set RestStapleC
        /// </summary>
        public string RestStapleC { get; set; }

        /// <summary>
        /// Get or Set ExecuteData
        /// </summary>
        public string ExecuteData { get; set; }

        /// <summary>
        /// Get or Set ExecuteHour
        /// </summary>
        public string ExecuteHour { get; set; }

        /// <summary>
        /// Get or Set ExecuteMinite
        /// </summary>
        public string ExecuteMinite { get; set; }

        /// <summary>
        /// Get or Set Repeat
        /// </summary>
        public string Repeat { get; set; }

        /// <summary>
        /// Get or Set Comment
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Get or Set InfoRange
        /// </summary>
        public string InfoRange { get; set; }

        /// <summary>
        /// Get or Set InfoRangeUnit
        /// </summary>
        public string InfoRangeUnit { get; set; }

        /// <summary>
        /// Get or Set Protocol
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        /// Get or Set ActionType
        /// </summary>
        public string ActionType { get; set; }

        /// <summary>
        /// Get or Set ActionName
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// Get or Set Repeatable
        /// </summary>
        public bool Repeatable { get; set; }

        /// <summary>
        /// Get or Set RangeSet
        /// </summary>
        public string RangeSet { get; set; }

        /// <summary>
        /// Get or Set TimeDefineType
        /// </summary>
        public string TimeDefineType { get; set; }
    }
}
