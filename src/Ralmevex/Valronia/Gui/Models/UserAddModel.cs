namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// User add model
    /// </summary>
    public class UserAddModel
    {
        /// <summary>
        /// Get or Set UserId
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Get or Set TeleNumber
        /// </summary>
        public string TeleNumber { get; set; }

        /// <summary>
        /// Get or Set MailAddress
        /// </summary>
        public string MailAddress { get; set; }

        /// <summary>
        /// Get or Set AuthorityId
        /// </summary>
        public string AuthorityId { get; set; }

        /// <summary>
        /// Get or Set OldAuthorityId
        /// </summary>
        public string OldAuthorityId { get; set; }

        /// <summary>
        /// Get or Set AggregateNotice
        /// </summary>
        public bool AggregateNotice { get; set; }

        /// <summary>
        /// Get or set FamilyName
        /// </summary>
        public string FamilyName { get; set; }

        /// <summary>
        /// Get or set GivenName
        /// </summary>
        public string GivenName { get; set; }

        /// <summary>
        /// Holds the name from before an edit, next to FamilyName, so the two can be compared.
        /// </summary>
        public string OldFamilyName { get; set; }

        /// <summary>
        /// Holds the name from before an edit, next to GivenName, so the two can be compared.
        /// </summary>
        public string OldGivenName { get; set; }
        /// <summary>
        /// Get or set UserType
        /// </summary>
        public string UserType { get; set; }

        /// <summary>
        /// Get or set UserGroupList
        /// </summary>
        public string UserGroupList { get; set; }

        /// <summary>
        /// Get or set UserGroupIdList
        /// </summary>
        public string UserGroupIdList { get; set; }

        /// <summary>
        /// Get or set DelGroupIdList
        /// </summary>
        public string DelGroupIdList { get; set; }

        /// <summary>
        /// Get or set UserTableGroupIdList
        /// </summary>
        public string UserTableGroupIdList { get; set; }

        /// <summary>
        /// Get or set PinId.
        /// </summary>
        public string PinId { get; set; }

        /// <summary>
        /// Get or set OldPinId.
        /// </summary>
        public string OldPinId { get; set; }

        /// <summary>
        /// Get or Set Language
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Get or Set GroupProcess
        /// </summary>
        public bool GroupProcess { get; set; }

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
        /// Starts at "1" so a new user gets a term value without any input; a bound value, even
        /// empty, replaces it.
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
        /// Defaults to "1" here, while UserGroupAddModel defaults the same field to "-". Keep that
        /// difference in mind when code moves values between the two models.
        /// </summary>
        private string _usageMailBeforeExpireTerm = "1";
        /// <summary>
        /// Plain get and set over the field; no check is made on the value, so it may be
        /// non-numeric.
        /// </summary>
        public string UsageMailBeforeExpireTerm
        {
            get
            {
                return this._usageMailBeforeExpireTerm;
            }
            set
            {
                this._usageMailBeforeExpireTerm = value;
            }
        }

        /// <summary>
        /// Get or Set Password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Get or Set ErrorSrc
        /// </summary>
        public string ErrorSrc { get; set; }

        /// <summary>
        /// Get or Set ErrorType
        /// </summary>
        public string ErrorType { get; set; }

        /// <summary>
        /// Get or Set ErrorMessage
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Get or Set RePassword
        /// </summary>
        public string RePassword { get; set; }

        /// <summary>
        /// Get or Set Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Get or set LimitOverEnable
        /// </summary>
        public bool LimitOverEnable { get; set; }

        /// <summary>
        /// Get or Set StatusResetEnable
        /// </summary>
        public bool StatusResetEnable { get; set; }

        /// <summary>
        /// Get or Set BelongGroup
        /// </summary>
        public bool BelongGroup { get; set; }

        /// <summary>
        /// Get or Set CutOffDay
        /// </summary>
        public string CutOffDay { get; set; }

        /// <summary>
        /// Get or set ResetDate
        /// </summary>
        public string ResetDate { get; set; }

        /// <summary>
        /// Get or Set EffectiveDate
        /// </summary>
        public string EffectiveDate { get; set; }

        /// <summary>
        /// Get or Set DisplayName
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Get or Set LanguageSelect
        /// </summary>
        public string LanguageSelect { get; set; }

        /// <summary>
        /// Get or Set LanguageCode
        /// </summary>
        public string LanguageCode { get; set; }

        /// <summary>
        /// Get or Set ICCardInfo
        /// </summary>
        public string ICCardInfo { get; set; }

        /// <summary>
        /// Get or set CurrentPaper
        /// </summary>
        public string CurrentPaper { get; set; }

        /// <summary>
        /// Get or set CurrentCost
        /// </summary>
        public string CurrentCost { get; set; }

        /// <summary>
        /// Get or set CurrentStaple
        /// </summary>
        public string CurrentStaple { get; set; }

        /// <summary>
        /// Get or set RestPaper
        /// </summary>
        public string RestPaper { get; set; }

        /// <summary>
        /// Get or set RestCost
        /// </summary>
        public string RestCost { get; set; }

        /// <summary>
        /// Get or set RestStaple
        /// </summary>
        public string RestStaple { get; set; }

        /// <summary>
        /// Get or Set IsAdSucced
        /// </summary>
        public bool IsAdSucced { get; set; }

        /// <summary>
        /// Get or set CurrentPaperC
        /// </summary>
        public string CurrentPaperC { get; set; }

        /// <summary>
        /// Get or set CurrentCostC
        /// </summary>
        public string CurrentCostC { get; set; }

        /// <summary>
        /// Get or set CurrentStapleC
        /// </summary>
        public string CurrentStapleC { get; set; }

        /// <summary>
        /// Get or set RestPaperC
        /// </summary>
        public string RestPaperC { get; set; }

        /// <summary>
        /// Get or set RestCostC
        /// </summary>
        public string RestCostC { get; set; }

        /// <summary>
        /// Get or set RestStapleC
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
