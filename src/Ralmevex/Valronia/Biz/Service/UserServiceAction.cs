using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// ユーザ関連サービス
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(ConfigurationName = "UserServiceAction")]
    public class UserServiceAction:
        BizAction
    {

        #region ユーザ情報管理系サービス

        /// <summary>
        /// ユーザ情報を追加する
        /// </summary>
        /// <param name="displayName">ユーザ表示名</param>
        /// <param name="userType">ユーザ区分</param>
        /// <param name="propertys">ユーザ属性情報</param>
        /// <param name="authIdentity">ユーザ特定情報</param>
        /// <param name="authKey">ユーザ特定キー</param>
        /// <returns>追加したユーザ情報</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUser AddUser(
            string displayName,
            UserType userType,
            Dictionary<string, string> propertys,
            string authIdentity,
            string authKey,
            string key,
            string value,
            string DisplayName,
            string LanguageCode,
            string ICCardInfo,
            string sessionID
            )
        {
            AddUserAction action = new AddUserAction(displayName, userType, propertys, authIdentity, authKey, key, value, DisplayName, LanguageCode, ICCardInfo);
            action.Run();
            return action.GetResult<IUser>();
        }


        /// <summary>
        /// ユーザ情報を編集する
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="userName">ユーザ名</param>
        /// <param name="userType">ユーザ区分</param>
        /// <param name="propertys">ユーザ特定情報</param>
        /// <param name="authIdentity">ユーザ特定情報</param>
        /// <param name="authKey">ユーザ特定キー</param>
        /// <returns>編集後のユーザ情報</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUser EditUser(
            string userId,
            string userName,
            string userType,
            Dictionary<string, string> propertys,
            string authIdentity,
            string authKey,
            string key,
            string value,
            string DisName,
            string LanCode,
            string CardInfo,
            string sessionID
            )
        {
            EditUserAction action = new EditUserAction(userId, userName, userType, propertys, authIdentity, authKey,key,value,DisName,LanCode,CardInfo);
            action.Run();
            return action.GetResult<IUser>();
        }

        /// <summary>
        /// ユーザ情報を削除する
        /// </summary>
        /// <param name="userID">ユーザID</param>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public void DeleteUser(int userID, string sessionID)
        {
            DeleteUserAction action = new DeleteUserAction(userID);
            action.Run();
        }

        /// <summary>
        /// ユーザグループを追加する
        /// </summary>
        /// <param name="displayName">ユーザグループ表示名</param>
        /// <param name="propertys">ユーザ属性情報</param>
        /// <param name="parentGroupId">キャビネットid</param>
        /// <returns>追加したユーザグループ</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUserGroup AddUserGroup(string displayName, Dictionary<string, string> propertys, string parentGroupId, string sessionID)
        {
            AddUserGroupAction action = new AddUserGroupAction(displayName, propertys, parentGroupId);
            action.Run();
            return action.GetResult<IUserGroup>();
        }
        /// <summary>
        /// ユーザグループにユーザを追加する
        /// </summary>
        /// <param name="groupId">追加先ユーザグループid</param>
        /// <param name="userIds">ユーザid</param>
        /// <returns>処理ユーザグループ</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUserGroup AddUserToUserGroup(int groupId, List<int> userIds, string sessionID)
        {
            AddUserToUserGroupAction action = new AddUserToUserGroupAction(groupId, userIds);
            action.Run();
            return action.GetResult<IUserGroup>();
        }

        /// <summary>
        /// ユーザグループに下位ユーザグループを追加する
        /// </summary>
        /// <param name="parentGroupId">追加先ユーザグループid</param>
        /// <param name="childGroupId">下位ユーザグループid</param>
        /// <returns>処理ユーザグループ</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUserGroup AddSubGroupToUserGroup(int parentGroupId, int childGroupId, string sessionID)
        {
            AddSubGroupToUserGroupAction action = new AddSubGroupToUserGroupAction(parentGroupId, childGroupId);
            action.Run();
            return action.GetResult<IUserGroup>();
        }

        /// <summary>
        /// ユーザグループ情報を編集する
        /// </summary>
        /// <param name="groupId">ユーザグループid</param>
        /// <param name="groupName">ユーザグループ名</param>
        /// <param name="propertys">ユーザグループ属性情報</param>
        /// <param name="parentGroupId">上位ユーザグループid</param>
        /// <returns>編集後のユーザグループ</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUserGroup EditUserGroup(int groupId, string groupName, Dictionary<string, string> propertys, string parentGroupId, string sessionID)
        {
            EditUserGroupAction action = new EditUserGroupAction(groupId, groupName, propertys, parentGroupId);
            action.Run();
            return action.GetResult<IUserGroup>();
        }

        /// <summary>
        /// ユーザグループ情報を削除する
        /// </summary>
        /// <param name="groupId">ユーザグループid</param>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public void DeleteUserGroup(int groupId, string sessionID)
        {
            DeleteUserGroupAction action = new DeleteUserGroupAction(groupId);
            action.Run();
        }

        /// <summary>
        /// ユーザ情報を取得する
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <returns>ユーザ情報</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUser GetUser(int userId, string sessionID)
        {
            GetUserAction action = new GetUserAction(userId);
            action.Run();
            return action.GetResult<IUser>();
        }

        /// <summary>
        /// ユーザ一覧を取得する
        /// </summary>
        /// <returns>ユーザ一覧</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public List<IUser> GetAllUser(string sessionID)
        {
            GetAllUserAction action = new GetAllUserAction();
            action.Run();
            return action.GetResult<List<IUser>>();
        }


        /// <summary>
        /// ADユーザ機能がONであればＡＤユーザを、機能がＯＦＦであればローカルユーザを一覧を取得する
        /// </summary>
        /// <returns>ユーザ一覧</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public List<IUser> GetFilterAllUser(string sessionID)
        {
            GetFilterAllUserAction action = new GetFilterAllUserAction();

            action.Run();
            return action.GetResult<List<IUser>>();
        }

        /// <summary>
        /// ユーザグループIDによりユーザグループのユーザを取得する
        /// </summary>
        /// <returns>ユーザグループのユーザ一覧</returns>
        [OperationContract(Name = "GetUserByGroup")]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public List<IUser> GetUserByGroup(int groupId, string sessionID)
        {

            GetUserByGroupAction action = new GetUserByGroupAction(groupId);
            action.Run();
            return action.GetResult<List<IUser>>();
        }
        /// <summary>
        /// ADのグループ名によりそのグループに所属するユーザ情報を取得
        /// </summary>
        /// <param name="adGroupName">ADのグループ名</param>
        /// <returns></returns>
        [OperationContract(Name = "GetADGroupMemberFromADDomain")]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public List<IUser> GetADGroupMemberFromADDomain(string adGroupName, string sessionID)
        {
            GetADGroupMemberFromADDomainAction action = new GetADGroupMemberFromADDomainAction(adGroupName);
            action.Run();
            return action.GetResult<List<IUser>>();

        }


        /// <summary>
        /// 当画面で登録した属性情報を保存する
        /// </summary>
        /// <param name="attributeNames">属性情報リスト</param>
        /// <param name="oldattributeNames">サービスリストに保存している既存属性情報</param>
        /// <returns>IC利用者属性情報は外部からの登録属性情報として保存できたら,true</returns>                                              
        [OperationContract(Name = "AddIcCardUserAttribute")]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public bool AddIcCardUserAttribute(List<string> attributeNames, List<string> oldattributeNames, string sessionID)
        {
            AddIcCardUserAttributeAction action = new AddIcCardUserAttributeAction(attributeNames, oldattributeNames);
            action.Run();
            return action.GetResult<bool>();
        }

        

        /// <summary>
        /// カード情報データベースに、カードロット単位の言語コードを保存する
        /// </summary>
        /// <param name="attributeLan">画面情報　：　カードロット ⇒ 言語コード</param>
        /// <param name="attributecard">データベース情報　：　カードID ⇒ カードロット</param>
        /// <returns></returns>
        [OperationContract(Name = "APICardLanAttributeSyn")]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public string APICardLanAttributeSyn(string attributeLan, string attributecard, string sessionID)
        {
            APICardLanAttributeSynAction action = new APICardLanAttributeSynAction(attributeLan, attributecard);
            action.Run();
            return action.GetResult<string>();
        }



        /// <summary>
        /// ユーザグループを空にする
        /// </summary>
        /// <param name="groupId">ユーザグループid</param>
        /// <param name="userId">ユーザid</param>
        /// <returns></returns>
        [OperationContract(Name = "DeleteUserGroupAllMember")]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUserGroup DeleteUserGroupAllMember(int groupId, string userId, string sessionID)
        {
            DeleteUserGroupAllMemberAction action = new DeleteUserGroupAllMemberAction(groupId, userId);
            action.Run();
            return action.GetResult<IUserGroup>();

        }

        /// <summary>
        /// ユーザグループ一覧を取得する
        /// </summary>
        /// <returns>ユーザグループ一覧</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public List<IUserGroup> GetAllUserGroup(string sessionID)
        {
            GetAllUserGroupAction action = new GetAllUserGroupAction();
            action.Run();
            return action.GetResult<List<IUserGroup>>();
        }
        /// <summary>
        /// ADユーザグループ機能がONであればＡＤユーザグループを、機能がＯＦＦであればローカルユーザグループを一覧を取得する
        /// </summary>
        /// <returns>ユーザグループ一覧</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public List<IUserGroup> GetFilterAllUserGroup(string sessionID)
        {

            GetFilterAllUserGroupAction action = new GetFilterAllUserGroupAction();

            action.Run();
            return action.GetResult<List<IUserGroup>>();
        }

        /// <summary>
        /// ユーザグループ情報を取得する
        /// </summary>
        /// <param name="groupId">ユーザグループid</param>
        /// <returns>ユーザグループ</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUserGroup GetUserGroup(int groupId, string sessionID)
        {
            GetUserGroupAction action = new GetUserGroupAction(groupId);
            action.Run();
            return action.GetResult<IUserGroup>();
        }

        /// <summary>
        /// ユーザグループ名よりユーザグループ情報を取得する
        /// </summary>
        /// <param name="groupName">ユーザグループ名</param>
        /// <returns>ユーザグループ</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUserGroup GetUserGroupByName(string groupName, string sessionID)
        {
            GetUserGroupByNameAction action = new GetUserGroupByNameAction(groupName);
            action.Run();
            return action.GetResult<IUserGroup>();
        }
        #endregion

        #region ログイン

        /// <summary>
        /// ログイン処理を実行する
        /// </summary>
        /// <param name="userName">ユーザ名</param>
        /// <param name="password">パスワード</param>
        /// <returns>ログインユーザ情報</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public IUser Login(string userName, string password, string sessionID)
        {
            password = Action.Action.DecryptedPasswordData(password);
             
            //認証
            var authCom = ((Common.Authentication.AuthenticationFactory)Common.Authentication.AuthenticationFactory.GetInstance()).GetComponent();
                                               
            var authAccount = new Common.Authentication.AuthenticateAccount() { UserName = userName };
            var authPass = new Common.Authentication.AuthenticatePassword() { Password = password };
            var observer = new AuthenticationObserver();
            authCom.UserAuthenticate(authAccount, authPass, 0, observer);

            //セッション
            var sessionCom = ((Common.Session.SessionFactory)Common.Session.SessionFactory.GetInstance()).GetComponent();
            
            var session = sessionCom.CreateSession(sessionID);

            User.User user = observer.User as User.User;
            if (user != null)
            {
                user.InitPermission();
                //承認OKであればユーザ情報をセッションに
                session.SetProperty("User", user);

                if (user.GetUserKind() == UserKind.AD)
                {
                    var log = new LoginLog(observer.User.GetUserID(), LoginType.AdUser, LoginAction.Login);
                    log.Save();
                }
                else
                {
                    var log = new LoginLog(observer.User.GetUserID(), LoginType.LocalUser, LoginAction.Login);
                    log.Save();
                }
                return user;
            }
            return null;
        }

        /// <summary>
        /// ログアウト処理を実行する
        /// </summary>
        /// <param name="userId">ユーザID</param>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public void Logout(int userId, string sessionId)
        {
            //セッション削除
            var sessionCom = ((Common.Session.SessionFactory)Common.Session.SessionFactory.GetInstance()).GetComponent();
            var session = sessionCom.GetSession(sessionId);

            var userCom = UserFactory.GetInstance().GetComponent();
            IUser user = userCom.GetUser(userId);
            if (user != null && user.GetUserKind() == UserKind.AD)
            {
                var log = new LoginLog(userId, LoginType.AdUser, LoginAction.Logout);
                log.Save();
            }
            else
            {
                var log = new LoginLog(userId, LoginType.LocalUser, LoginAction.Logout);
                log.Save();
            }
            
            

            sessionCom.DestroySession(sessionId);
        }

        /// <summary>
        /// セッション情報を削除する
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [DoLog]
        public void DestroySession(string sessionID)
        {
            //現在のセッション情報を削除する
            var sessionCom = ((Common.Session.SessionFactory)Common.Session.SessionFactory.GetInstance()).GetComponent();
            
            sessionCom.DestroySession(sessionID);
        }

        /// <summary>
        /// ログインアカウントを追加する
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="name">ユーザ名</param>
        /// <param name="password">パスワード</param>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [ServiceKnownType(typeof(LoginAccount))]
        [DoLog]
        public void AddLoginAccount(int userId, string name, string password, string sessionID)
        {
            AddLoginAccountAction action = new AddLoginAccountAction(userId, name, password);
            action.Run();
        }

        /// <summary>
        /// ログイン方法、認証識別情報よりユーザ情報を取得する
        /// </summary>
        /// <param name="loginType">ログイン方法</param>
        /// <param name="authIdentify">認証識別情報</param>
        /// <returns>ユーザ情報</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [ServiceKnownType(typeof(LoginAccount))]
        [DoLog]
        public IUser GetUserByLoginAccount(Common.User.LoginType loginType, string authIdentify, string sessionID)
        {
            GetUserByLoginTypeAuthIdentifyAction action = new GetUserByLoginTypeAuthIdentifyAction(loginType, authIdentify);
            action.Run();
            return action.GetResult<IUser>();
        }

        /// <summary>
        /// ユーザ名よりユーザ情報を取得する
        /// </summary>
        /// <param name="userName">ユーザ名</param>
        /// <returns>ユーザ情報</returns>
        [OperationContract]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(User.User))]
        [ServiceKnownType(typeof(User.UserGroup))]
        [ServiceKnownType(typeof(LoginAccount))]
        [DoLog]
        public IUser GetUserByUserName(string userName, string sessionID)
        {
            GetUserByUserNameAction action = new GetUserByUserNameAction(userName);
            action.Run();
            return action.GetResult<IUser>();
        }




        #endregion

        #region プロテクト

        /// <summary>
        /// 　プロテクト対象
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        /// <remarks>
        ///同期　ユーザー情報
        /// </remarks>
        [OperationContract(Name = "SynchronizeUser")]
        [DoLog]
        public Dictionary<string, string> SynchronizeUser(string sessionID)
        {
            SynchronizeADUserAction action = new SynchronizeADUserAction();
            action.Run();
            return action.GetResult<Dictionary<string, string>>();

        }

        /// <summary>
        /// プロテクト対象
        /// </summary>
        /// <param name="formater">ユーザリスト形式</param>
        /// <param name="userId">ユーザid（ｘｍｌリスト形式の場合、パーソナリティ設定値シーケンスに取得したリストを保存するため使用する）</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>形式指定のユーザリスト</returns>
        /// <remarks>
        ///ユーザ形式でユーザー情報
        /// </remarks>
        [OperationContract(Name = "GetUserList")]
        [DoLog]
        public string GetUserList(string formater, int userId, string sessionID)
        {
            GetUserListAction action = new GetUserListAction(formater, userId, sessionID);
            action.Run();
            return action.GetResult<string>();
        }

        #endregion
        #region プロテクト

        /// <summary>
        /// 対象ユーザが所属するグループを取得する（サブユーザによる）
        /// </summary>
        /// <param name="userId">ユーザid</param>
        /// <param name="sessionID">セッションid</param>
        /// <returns>ユーザグループ</returns>
        [OperationContract(Name = "GetUserGroupByUser")]
        [DoLog]
        public List<IUserGroup> GetUserGroupByUser(int userId, string sessionID)
        {

            GetUserGroupByUserAction action = new GetUserGroupByUserAction(userId, sessionID);
            action.Run();
            return action.GetResult<List<IUserGroup>>();

        }


        /// <summary>
        /// 対象ユーザリストが所属するグループ名辞書を取得する
        /// </summary>
        /// <param name="userId">対象ユーザリスト</param>
        /// <param name="sessionID">セッションid</param>
        /// <returns>対象ユーザリストが所属するグループ名辞書</returns>
        [OperationContract(Name = "GetUserGroupNameByUser")]
        [DoLog]
        public Dictionary<int, string> GetUserGroupNameByUser(List<int> userId, string sessionID)
        {

            GetUserGroupNameByUserAction action = new GetUserGroupNameByUserAction(userId, sessionID);
            action.Run();
            return action.GetResult<Dictionary<int, string>>();

        }

        /// <summary>
        /// 対象ユーザリストが所属するグループ名辞書を取得する
        /// 優先、ユーザグループリストに所属しないユーザリスト
        /// 次、ユーザグループリストに所属するユーザリスト
        /// </summary>
        /// <param name="userId">対象ユーザリスト</param>
        /// <param name="sessionID">セッションid</param>
        /// <returns>戻り値：　対象ユーザリストが所属するグループ名</returns>
        [OperationContract(Name = "GetUserGroupNameByUserList")]
        [DoLog]
        public Dictionary<int, string> GetUserGroupNameByUserList(List<int> userId, string sessionID)
        {

            GetUserGroupNameByUserListAction action = new GetUserGroupNameByUserListAction(userId, sessionID);
            action.Run();
            return action.GetResult<Dictionary<int, string>>();

        }

        /// <summary>
        /// 全ユーザグループにある当ユーザを削除する（サブユーザによる）
        /// </summary>
        /// <param name="userId">当ユーザId</param>
        /// <param name="sessionID">セッションid</param>
        [OperationContract(Name = "DeleteUserFromAllGroup")]
        [DoLog]

        public void DeleteUserFromAllGroup(int userId, string sessionID)
        {

            DeleteUserFromAllGroupAction action = new DeleteUserFromAllGroupAction(userId, sessionID);
            action.Run();
        }
        #endregion
    }
}
