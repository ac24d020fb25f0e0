/*
 * Handles user-addition events by rebuilding the card table through the access-control component.
 * The attribute ID is a DataMember, so it is kept when the handler is serialized. The changed user
 * passed in is not used, and a null attribute ID is sent as an empty string.
 */
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    [DataContract]
    public class UserAddHander : IUserChangeHandler
    {
        [DataMember]
        private string attributeid;

        /// <summary>
        /// constructor for this class
        /// </summary>
        /// <param name="attributeid"></param>
        public UserAddHander(string attributeid)
        {
            this.attributeid = attributeid;
        }

        /// <summary>
        /// implementation for user change
        /// </summary>
        /// <param name="user"></param>
        public void DoUserChange(IUser user)
        {
            IAccessControlComponent comp = AccessControlFactory.GetInstance().GetComponent();
            comp.CreateCardTable(attributeid == null ? string.Empty : attributeid);
        }
    }
}
