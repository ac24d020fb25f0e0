using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Sets a user setting without synchronization.
    /// </summary>
    public class SetUserSettingNoSyncAction : Action
    {
        #region Fields

        /// <summary>
        /// Store User Id
        /// </summary>
        private readonly int userId;
        
        /// <summary>
        /// Store Key
        /// </summary>
        private readonly string key;
        
        /// <summary>
        /// Store Value
        /// </summary>
        private readonly string value;

        #endregion

        #region Construct

        /// <summary>
        /// Initializes a new instance of the <see cref="SetUserSettingNoSyncAction"/> class.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public SetUserSettingNoSyncAction(int userId, string key, string value)
        {
            // These values are only stored here and are applied when DoExecute runs.
            this.userId = userId;
            this.key = key;
            this.value = value;
        }

        #endregion

        #region Act

        /// <summary>
        /// Action work.
        /// </summary>
        /// <param name="act">Parent action.</param>
        public override void DoExecute(Action act)
        {
            IUserComponent _component = UserFactory.GetInstance().GetComponent();
            IUser _user = _component.GetUser(this.userId);
            // The setting is written straight to the fetched user with no sync step. If GetUser
            // returns null for this id, this line throws NullReferenceException.
            _user.SetUserSetting(this.key, this.value);
        }

        #endregion
    }
}
