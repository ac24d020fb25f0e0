/*
 * Manages PIN-based user accounts on a device service reached through m_agent. Public methods
 * register, delete, list and update users, and translate between an integer permission bitmask and
 * the device's role-name lists. Most of them first call ValidateDeviceSetting, which switches the
 * device to local PIN authentication with a minimum PIN length of 1. It also caches the device's
 * role names in m_buildinrole and rejects devices that have custom roles or lack a base role.
 * Users are located by PIN through GetUserInfo, and role lists pass through ReplaceUserRole and
 * the two ConvertACLtoRoleList overloads before being written back. Typed service faults are
 * mapped from their FaultType strings to JA exceptions, and an unreachable endpoint becomes
 * JAConnectErrorException.
 */
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography;
using System.Text;

partial class JAAccessControl : IDisposable
{
    /// <summary>
    /// Filled by GetModelName from the device's basic info, together with m_model.
    /// </summary>
    private String m_serial = null;
    private String m_model = null;
    /// <summary>
    /// Compared by IsContainCustomRole against a fresh MD5 of the sorted, concatenated role names;
    /// when they are equal, the per-role type lookups are skipped.
    /// </summary>
    private String m_buildinrolehash = null;
    /// <summary>
    /// Role names last read from the device. ValidateDeviceSetting refreshes this on every call,
    /// while ReplaceUserRole fetches it only when it is null. IsContainCustomRole sorts the same
    /// array in place, so after validation it is held in sorted order.
    /// </summary>
    private String[] m_buildinrole = null;
    /// <summary>
    /// Roles a new user starts from before attribute bits take some away; SetMonoModel sets it to
    /// four roles. It is iterated with no null check, so it must be set before
    /// ValidateDeviceSetting reaches its base-role check or ConvertACLtoRoleList runs.
    /// </summary>
    private String[] m_baserole = null;
    /// <summary>
    /// Client for the device service; every device read and write in this class goes through it,
    /// and Dispose(true) disposes it and sets it to null.
    /// </summary>
    private ClientAgent m_agent = null;
    /// <summary>
    /// Set true by SetMonoModel. When true, ConvertRoleListtoACL and the two-argument
    /// ConvertACLtoRoleList ignore the color bit, and InfoUserIDAttribute reports 0x0401 instead of
    /// 0x0403.
    /// </summary>
    private bool m_ismono = false;

    unsafe private char* m_logdll;

    /// <summary>
    /// Brings the device into the state the rest of this class relies on, or throws. Any
    /// authentication mode other than local or none raises JAServerAuthException before anything is
    /// changed. Otherwise the method writes local PIN authentication with minimum length 1 when the
    /// device is not already set that way, then re-reads the role names into m_buildinrole. It
    /// throws JACustomRoleException if no names come back or a custom role exists, and
    /// JANoSupportACLException if any m_baserole entry is absent.
    /// </summary>
    void ValidateDeviceSetting()
    {
        // Compared against IsContainCustomRole, so the code below continues only when that check returns
        // false, meaning no custom roles are present.
        const bool kCustomRoleFound = true;
        // Declared outside the try so the finally block can dispose it after a partial failure.
        Velrotro.ZenroRix.OutputManagement.Proxy.authenticationSettingType security = null;

        try
        {
            security = m_agent.GetSecuritySetting();
            // Accepting None here lets an unauthenticated device be switched to local PIN mode
            // below, while any external mode is refused without modification.
            if ((security.UserAuthenticationMode != Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationModeNameType.MFPLocalAuthentication) &&
                (security.UserAuthenticationMode != Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationModeNameType.None))
            {
                throw new JAServerAuthException();
            }

            // The else-if chain stops at the first failing check. PINAuthentication is therefore
            // dereferenced only after PIN mode is known to be specified and not NONE.
            bool update = false;
            if (security.UserAuthenticationMode == Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationModeNameType.None)
            {
                update = true;
            }
            else if (security.PINAuthenticationModeSpecified == false)
            {
                update = true;
            }
            else if (security.PINAuthenticationMode == Velrotro.ZenroRix.OutputManagement.Proxy.pINAuthenticationModeNameType.NONE)
            {
                update = true;
            }
            else if (security.PINAuthentication.MinimumPINLengthSpecified == false)
            {
                update = true;
            }
            else if (security.PINAuthentication.MinimumPINLength != 1)
            {
                update = true;
            }

            // Example: local authentication, PIN mode PIN and a minimum length specified as 4
            // passes every earlier test but fails the length test, so this block rewrites the
            // minimum to 1 in one SetSecuritySetting call.
            if (update == true)
            {
                security.UserAuthenticationMode = Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationModeNameType.MFPLocalAuthentication;
                security.PINAuthenticationModeSpecified = true;
                security.PINAuthenticationMode = Velrotro.ZenroRix.OutputManagement.Proxy.pINAuthenticationModeNameType.PIN;
                // With the XmlSerializer Specified convention, a false flag leaves the LDAP server
                // field out of the written settings.
                security.UserAuthentication.RoleBasedAccess.LDAPServerSpecified = false;
                // PINAuthentication can be missing when the device had no PIN settings, so it is
                // created before the minimum length is assigned.
                if (security.PINAuthentication == null)
                {
                    security.PINAuthentication = new Velrotro.ZenroRix.OutputManagement.Proxy.pINAuthenticationSettingType();
                }
                security.PINAuthentication.MinimumPINLength = 1;
                // The whole settings object read above is sent back, so every field not touched
                // here is written back as the device returned it.
                m_agent.SetSecuritySetting(security);
            }

            if (m_buildinrole != null)
            {
                m_buildinrole = null;
                m_buildinrole = null;
            }
            // Read fresh on each validation, so ReplaceUserRole later works with the device's
            // current role set rather than an older one.
            String[] buildinrole = m_agent.GetRoleNames();
            m_buildinrole = buildinrole;

            // IsContainCustomRole sorts buildinrole in place, which also sorts m_buildinrole,
            // because both refer to the same array.
            if ((buildinrole != null) && (IsContainCustomRole(buildinrole) != kCustomRoleFound))
            {
                // Every base role must exist on the device. With SetMonoModel's list, for example,
                // a device without a Fax role fails with JANoSupportACLException.
                foreach(String element in m_baserole)
                {
                    if (IsContainRole(m_buildinrole, element) != true)
                    {
                        throw new JANoSupportACLException();
                    }
                }
            }
            else
            {
                // Reached both when the device returned no role names and when a role of
                // non-system type was found.
                throw new JACustomRoleException();
            }
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (security != null)
            {
                // Proxy objects are disposed only when their runtime type implements IDisposable;
                // the same pattern recurs in the finally blocks throughout this class.
                IDisposable disposable = security as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Returns the full info of the device user whose PIN equals pin, or throws
    /// JANotRegistException. Users whose name is 1 to 9 digits and equals pin are checked first,
    /// one at a time. After that, users with non-numeric names are fetched in one request, then
    /// numeric-named users with other names in another. Only accounts with a UserID under 5
    /// characters count. An eligible PIN user holding the Guest role raises JACustomRoleException
    /// as soon as it is met, even before a match.
    /// </summary>
    private Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType GetUserInfo(String pin)
    {
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType ret = null;

        Regex regex = null;
        List<String> NoPinList = null;
        List<String> NotNoPinList = null;
        bool IsMatch = false;

        try
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType[] ulist = m_agent.GetUserList();
            {
                // Example: "1234" matches, while "12a" and the ten-digit "1234567890" do not.
                // RegistUserID names users with their PIN's decimal string, so a name equal to pin
                // is the most likely hit and is tried first.
                regex = new Regex("^\\d{1,9}$");

                String[] userids = new String[1];

                NoPinList = new List<String>();
                NotNoPinList = new List<String>();

                foreach (Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType user in ulist)
                {
                    // Non-numeric names go to NoPinList and numeric names other than pin go to
                    // NotNoPinList; a numeric name equal to pin is fetched at once.
                    if (regex.IsMatch(user.Name) == true)
                    {
                        // A matching name is not enough: the fetched PIN must also equal pin.
                        // Otherwise the scan continues, and this user is not added to either
                        // fallback list.
                        if (user.Name == pin)
                        {
                            userids = new String[1];
                            userids.SetValue(user.UserID, 0);
                            Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] userinfolist = m_agent.GetUserInfo(userids);
                            if ((userinfolist != null) && (userinfolist.Length == 1))
                            {
                                Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType uservalue = userinfolist[0];
                                // The test used throughout this file for a PIN user it handles:
                                // UserID under 5 characters, and PIN non-null, non-empty, under 10
                                // characters and not "0".
                                if ((uservalue.UserID != null) && (uservalue.UserID.Length < 5))
                                {
                                    if ((uservalue.PIN != null) && (uservalue.PIN != "") && (uservalue.PIN.Length < 10) && (uservalue.PIN != "0") && (IsContainRole(uservalue.RoleList, "Guest") == true))
                                    {
                                        throw new JACustomRoleException();
                                    }
                                    if (uservalue.PIN == pin)
                                    {
                                        ret = uservalue;
                                        IsMatch = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            NotNoPinList.Add(user.UserID);
                        }
                    }
                    else
                    {
                        NoPinList.Add(user.UserID);
                    }
                }
                // Fallback order is non-numeric names first, then other numeric names; within each
                // group the first user whose PIN equals pin is returned.
                if (IsMatch == false)
                {
                    if (NoPinList.Count > 0)
                    {
                        // One request fetches the info for every queued user ID, rather than one
                        // call per user.
                        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] userinfolist = m_agent.GetUserInfo(NoPinList.ToArray());
                        foreach (Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType uservalue in userinfolist)
                        {
                            if ((uservalue.UserID != null) && (uservalue.UserID.Length < 5))
                            {
                                if ((uservalue.PIN != null) && (uservalue.PIN != "") && (uservalue.PIN.Length < 10) && (uservalue.PIN != "0") && (IsContainRole(uservalue.RoleList, "Guest") == true))
                                {
                                    throw new JACustomRoleException();
                                }
                                if (uservalue.PIN == pin)
                                {
                                    ret = uservalue;
                                    IsMatch = true;
                                    break;
                                }
                            }
                        }
                        if (IsMatch == true)
                        {
                            return ret;
                        }
                    }
                    if (NotNoPinList.Count > 0)
                    {
                        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] userinfolist = m_agent.GetUserInfo(NotNoPinList.ToArray());
                        foreach (Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType uservalue in userinfolist)
                        {
                            if ((uservalue.UserID != null) && (uservalue.UserID.Length < 5))
                            {
                                if ((uservalue.PIN != null) && (uservalue.PIN != "") && (uservalue.PIN.Length < 10) && (uservalue.PIN != "0") && (IsContainRole(uservalue.RoleList, "Guest") == true))
                                {
                                    throw new JACustomRoleException();
                                }
                                if (uservalue.PIN == pin)
                                {
                                    ret = uservalue;
                                    IsMatch = true;
                                    break;
                                }
                            }
                        }
                        if (IsMatch == true)
                        {
                            return ret;
                        }
                    }
                    // Neither fallback group held the PIN, so the user is treated as not
                    // registered.
                    throw new JANotRegistException();
                }
            }

            // Reached only when the name-equals-pin pass found the user and broke out of the loop.
            return ret;
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (ret != null)
            {
                IDisposable disposable = ret as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (regex != null)
            {
                IDisposable disposable = regex as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (NotNoPinList != null)
            {
                IDisposable disposable = NotNoPinList as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (NoPinList != null)
            {
                IDisposable disposable = NoPinList as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Reports whether the device uses its own local authentication. Unlike ValidateDeviceSetting,
    /// it changes no settings and treats every other mode, including None, as false.
    /// </summary>
    private Boolean IsEnableLocalAuthentication()
    {
        Boolean ret = false;
        Velrotro.ZenroRix.OutputManagement.Proxy.authenticationSettingType security = null;
        try
        {
            security = m_agent.GetSecuritySetting();
            if (security.UserAuthenticationMode == Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationModeNameType.MFPLocalAuthentication)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (security != null)
            {
                IDisposable disposable = security as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Linear, case-sensitive ordinal search of rolelist for rolename. rolelist must not be null,
    /// because its Length is read.
    /// </summary>
    private Boolean IsContainRole(String[] rolelist, String rolename)
    {
        Boolean ret = false;
        try
        {
            for (int i = 0; i < rolelist.Length; i++)
            {
                if (rolelist[i] == rolename)
                {
                    ret = true;
                    break;
                }
            }
        }
        finally
        {
        }
        return ret;
    }

    /// <summary>
    /// Builds the attribute bitmask from a role list: 0x0001 when Print is missing; otherwise
    /// 0x0002 when the model is color and ColorPrintCopyOperator is missing; plus 0x0400 when
    /// CopyOperator is missing. Example: a color-model user with Print and CopyOperator but no
    /// ColorPrintCopyOperator yields 0x0002. A user with none of the three yields 0x0401, because
    /// the color bit is not reported once printing is denied.
    /// </summary>
    private int ConvertRoleListtoACL(String[] prerolelist)
    {
        int attribute = 0;

        try
        {
            //プリントができない
            if (IsContainRole(prerolelist, "Print") == false)
            {
                attribute |= 0x0001;
            }
            //カラープリントができない
            else if ((m_ismono != true) && (IsContainRole(prerolelist, "ColorPrintCopyOperator") == false))
            {
                attribute |= 0x0002;
            }
            // ユーザーIDを使ってコピーができない
            if (IsContainRole(prerolelist, "CopyOperator") == false)
            {
                attribute |= 0x0400;
            }

            return attribute;
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
        }
    }

    /// <summary>
    /// Starts from m_baserole without duplicates and removes the roles named by the set bits,
    /// reversing ConvertRoleListtoACL. Bit 0x0002 is applied only when 0x0001 is clear. Example:
    /// with the mono base list and attribute 0x0400, the result is ScanOperator, Print, Fax. The
    /// mono list has no ColorPrintCopyOperator, so 0x0002 removes nothing there.
    /// </summary>
    private String[] ConvertACLtoRoleList(int attribute)
    {
        List<String> mylist = null;

        try
        {
            mylist = new List<String>();

            foreach (string role in m_baserole)
            {
                // Deduplicating keeps each base role once, so the single List.Remove below, which
                // removes only the first occurrence, takes the role out completely.
                if (mylist.Contains(role) != true)
                {
                    mylist.Add(role);
                }
            }

            //プリントができない
            if ((attribute & 0x0001) != 0)
            {
                mylist.Remove("Print");
            }
            //カラープリントができない
            else if ((attribute & 0x0002) != 0)
            {
                mylist.Remove("ColorPrintCopyOperator");
            }
            // ユーザーIDを使ってコピーができない
            if ((attribute & 0x0400) != 0)
            {
                mylist.Remove("CopyOperator");
            }

            return mylist.ToArray();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (mylist != null)
            {
                IDisposable disposable = mylist as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Merges the user's current roles with m_baserole, leaving out ScanOperator and Fax from the
    /// base list, then removes the roles the bits deny. Bits only take roles away, so a
    /// ScanOperator or Fax the user already had is kept. Example: current roles Print and Fax with
    /// the mono base list add CopyOperator, then attribute 0x0400 removes it again, giving Print,
    /// Fax.
    /// </summary>
    private String[] ConvertACLtoRoleList(int attribute, String[] prerolelist)
    {
        List<String> mylist = null;

        try
        {
            mylist = new List<String>();

            // The current roles come first in their given order; base roles are appended only if
            // not already present.
            foreach (string role in prerolelist)
            {
                mylist.Add(role);
            }
            foreach (string role in m_baserole)
            {
                if ((role != "ScanOperator") && (role != "Fax") && (mylist.Contains(role) != true))
                {
                    mylist.Add(role);
                }
            }

            //プリントができない
            if ((attribute & 0x0001) != 0)
            {
                mylist.Remove("Print");
            }
            //カラープリントができない
            else if ((m_ismono != true) && ((attribute & 0x0002) != 0))
            {
                mylist.Remove("ColorPrintCopyOperator");
            }
            // ユーザーIDを使ってコピーができない
            if ((attribute & 0x0400) != 0)
            {
                mylist.Remove("CopyOperator");
            }

            return mylist.ToArray();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (mylist != null)
            {
                IDisposable disposable = mylist as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Replaces the User role in a role list with the device's roles whose enabled permissions all
    /// lie within User's enabled permissions. A qualifying role must enable at least one permission
    /// and none outside User's set. Example: if User enables A and B, a role enabling only A is
    /// added, one enabling A and C is not, and one enabling nothing is not. The result is
    /// prerolelist without User, followed by qualifying roles it lacks.
    /// </summary>
    private String[] ReplaceUserRole(String[] prerolelist)
    {
        Boolean CustomRoleFoundFlg = true;
        Boolean matchflg = false;
        Velrotro.ZenroRix.OutputManagement.Proxy.roleSettingType role = null;
        List<String> userpermissions = null;
        List<String> rolelist = null;
        List<String> retrolelist = null;

        try
        {
            role = m_agent.GetRole("User");
            userpermissions = new List<String>();
            retrolelist = new List<String>();
            foreach (Velrotro.ZenroRix.OutputManagement.Proxy.privilegeType privilege in role.Privilege)
            {
                foreach (Velrotro.ZenroRix.OutputManagement.Proxy.nameEnableType permission in privilege.Permission)
                {
                    if (permission.Enable == true)
                    {
                        userpermissions.Add(permission.Name);
                    }
                }
            }

            // The callers in this class run ValidateDeviceSetting first, which fills
            // m_buildinrole, so this fetch and check happen only when it is still null.
            if (m_buildinrole == null )
            {
                String[] buildinrole = m_agent.GetRoleNames();
                m_buildinrole = buildinrole;

                if ((buildinrole == null) || (IsContainCustomRole(buildinrole) == CustomRoleFoundFlg))
                {
                    throw new JACustomRoleException();
                }
            }

            // One GetRole call is made per role on the device, so the cost grows with the number
            // of roles.
            foreach(String element in m_buildinrole)
            {
                if (element != "User")
                {
                    role = m_agent.GetRole(element);
                    Boolean outflg = false;
                    matchflg = false;
                    foreach (Velrotro.ZenroRix.OutputManagement.Proxy.privilegeType privilege in role.Privilege)
                    {
                        foreach (Velrotro.ZenroRix.OutputManagement.Proxy.nameEnableType permission in privilege.Permission)
                        {
                            if (permission.Enable == true)
                            {
                                // One enabled permission outside User's set disqualifies the
                                // whole role. matchflg is reset for each role.
                                if (userpermissions.Contains(permission.Name) == true)
                                {
                                    matchflg = true;
                                }
                                else
                                {
                                    outflg = true;
                                    break;
                                }
                            }
                        }
                        if (outflg == true)
                        {
                            break;
                        }
                    }
                    if ((matchflg == true) && (outflg == false))
                    {
                        // Each role is added at most once here.
                        retrolelist.Add (element);
                    }
                }
            }

            rolelist = new List<String>();

            // User itself is dropped; the roles collected above take its place.
            foreach (String role2 in prerolelist)
            {
                if (role2 != "User")
                {
                    rolelist.Add(role2);
                }
            }

            foreach (String role2 in retrolelist)
            {
                if (rolelist.Contains(role2) == false)
                {
                    rolelist.Add(role2);
                }
            }

            return rolelist.ToArray();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (role != null)
            {
                IDisposable disposable = role as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (userpermissions != null)
            {
                IDisposable disposable = userpermissions as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (retrolelist != null)
            {
                IDisposable disposable = retrolelist as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (rolelist != null)
            {
                IDisposable disposable = rolelist as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Hashes the ASCII bytes of inputString with MD5 and returns the digest as 32 lowercase hex
    /// digits, turning BitConverter's "A1-B2-..." form into "a1b2...". Non-ASCII characters are
    /// encoded as '?' before hashing. Here it serves only to tell whether the device's role-name
    /// set has changed.
    /// </summary>
    private String GetMD5String(String inputString)
    {
        MD5CryptoServiceProvider md5CSP = null;

        try
        {
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(inputString);
            md5CSP = new MD5CryptoServiceProvider ();
            
            return BitConverter.ToString(md5CSP.ComputeHash(inputBytes)).Replace("-", "").ToLower();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (md5CSP != null)
            {
                md5CSP.Dispose();
            }
        }
    }

    /// <summary>
    /// Returns true when any role in rolelist is not a system-type role; a role whose type is not
    /// sent counts as non-system. It sorts rolelist in place. With no stored hash it checks every
    /// role; with a stored hash it checks the roles only when the hash of the joined sorted names
    /// differs. When all roles are system roles, the new hash is stored, so an unchanged set later
    /// costs no GetRole calls.
    /// </summary>
    private Boolean IsContainCustomRole(String[] rolelist)
    {
        Boolean roleresultflg = false;
        String message = String.Empty;
        String roleresult = String.Empty; ;

        Velrotro.ZenroRix.OutputManagement.Proxy.roleSettingType role = null;

        try
        {
            // Sorting makes the hash independent of the order in which the device lists the names:
            // "User","Admin" and "Admin","User" both join to "AdminUser".
            System.Array.Sort(rolelist);

            // まだハッシュ値がない場合は生成する
            if (IsSetBuildInRole() == false)
            {
                foreach (String roleelm in rolelist)
                {
                    role = m_agent.GetRole(roleelm);
                    // TypeSpecified false means the device sent no type for this role, and the
                    // role is treated as custom.
                    if ((role.TypeSpecified != true) || (role.Type != Velrotro.ZenroRix.OutputManagement.Proxy.roleTypeEnumType.System))
                    {
                        if (role != null)
                        {
                            IDisposable dispose = role as IDisposable;
                            if (dispose != null)
                            {
                                dispose.Dispose();
                            }
                            role = null;
                        }                        
                        // One non-system role settles the answer, so the loop stops and no hash is
                        // stored.
                        roleresultflg = true;
                        break;
                    }
                    else
                    {
                        if (role != null)
                        {
                            IDisposable dispose = role as IDisposable;
                            if (dispose != null)
                            {
                                dispose.Dispose();
                            }
                            role = null;
                        }
                    }
                }
                if (roleresultflg == false)
                {
                    message = String.Join(String.Empty, rolelist);
                    roleresult = GetMD5String(message);
                    SetBuildInRoleHash(roleresult);
                }

                if (role != null)
                {
                    IDisposable dispose2 = role as IDisposable;
                    if (dispose2 != null)
                    {
                        dispose2.Dispose();
                    }
                    role = null;
                }
            }
            // ある場合は比較を行う
            else
            {
                message = String.Join(String.Empty, rolelist);
                roleresult = GetMD5String(message);
                // Equal hashes mean this sorted name set was already verified as all-system, so no
                // roles are fetched and false is returned.
                if (String.Compare(m_buildinrolehash, roleresult) != 0)
                {
                    foreach (String roleelm in rolelist)
                    {
                        role = m_agent.GetRole(roleelm);
                        if ((role.TypeSpecified != true) || (role.Type != Velrotro.ZenroRix.OutputManagement.Proxy.roleTypeEnumType.System))
                        {
                            if (role != null)
                            {
                                IDisposable dispose = role as IDisposable;
                                if (dispose != null)
                                {
                                    dispose.Dispose();
                                }
                                role = null;
                            }
                            roleresultflg = true;
                            break;
                        }
                        else
                        {
                            if (role != null)
                            {
                                IDisposable dispose = role as IDisposable;
                                if (dispose != null)
                                {
                                    dispose.Dispose();
                                }
                                role = null;
                            }
                        }
                    }
                    if (roleresultflg == false)
                    {
                        message = String.Join(String.Empty, rolelist);
                        roleresult = GetMD5String(message);
                        SetBuildInRoleHash(roleresult);
                    }
                }

                if (role != null)
                {
                    IDisposable dispose2 = role as IDisposable;
                    if (dispose2 != null)
                    {
                        dispose2.Dispose();
                    }
                    role = null;
                }
            }
        }
        finally
        {
            // Disposes a role that an exception left fetched but not yet released inside one of
            // the loops.
            if (role != null)
            {
                IDisposable dispose2 = role as IDisposable;
                if (dispose2 != null)
                {
                    dispose2.Dispose();
                }
                role = null;
            }
        }

        return roleresultflg;
    }

    /// <summary>
    /// With disposing true, drops the cached role arrays, disposes m_agent and sets it to null;
    /// with false it does nothing. A second call skips the agent because the field is already null.
    /// </summary>
    protected virtual void Dispose(Boolean disposing)
    {
        if (disposing == true)
        {
            if (m_buildinrole != null)
            {
                m_buildinrole = null;
            }
            if (m_baserole != null)
            {
                m_baserole = null;
            }
            if (m_agent != null)
            {

                m_agent.Dispose();
                m_agent = null;
            }
        }
    }

    /// <summary>
    /// Switches to the monochrome role set: the base roles become CopyOperator, ScanOperator, Print
    /// and Fax, and m_ismono makes the color bit be ignored. Registrations and validations after
    /// this call use this list.
    /// </summary>
    public void SetMonoModel()
    {
        if (m_baserole != null)
        {
            m_baserole = null;
        }

        m_baserole = new string[] { "CopyOperator", "ScanOperator", "Print", "Fax" };

        m_ismono = true;
    }

    #region ユーザー管理API

    //	◎ユーザＩＤ管理
    //
    // ユーザーＩＤ登録
    public int RegistUserID(int pin, int attribute)
    {
        // Creates a device user named with the decimal pin, with roles from
        // ConvertACLtoRoleList(attribute) and an empty password, then looks the user up by name
        // and sets its PIN to the same string. If the second step throws, the new user is deleted
        // before the exception propagates, so no half-created account remains. Returns 1 on
        // success; failures surface as JA exceptions, for example JALimitReachedException when the
        // device reports its user limit.
        Velrotro.ZenroRix.OutputManagement.Proxy.createUserResponse res = null;
        Velrotro.ZenroRix.OutputManagement.Proxy.createUser para = null;
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType param = null;
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] deluserinfo = null;

        int ret = 1;

        try
        {
            // Any bit inside 0xAFC is rejected: for example, 0x0401 passes, while 0x0004 or 0x0800
            // throws JABadParameterException before the device is touched.
            if ((attribute & 0xAFC) != 0)
            {
                throw new JABadParameterException();
            }

            // Validation comes first so m_baserole is known to exist on the device before its
            // roles are assigned to the new user.
            ValidateDeviceSetting();

            String[] roletmp = ConvertACLtoRoleList(attribute);

            param = new Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType();
            // Name and PIN end up as the same string; for example, pin 42 gives "42". GetUserInfo
            // relies on this by trying digit names equal to the PIN first.
            String username = pin.ToString();
            param.Name = username;
            param.RoleList = roletmp;
            param.Password = "";
            // The create request carries no PIN; it is set by a second call once the device has
            // assigned the new user's UserID.
            m_agent.CreateUser(param);

            try
            {
                Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType[] userlist = m_agent.GetUserList();
                // Looks the new user up by name to learn the UserID that GetUserInfo and
                // SetUserInfo need.
                for (int count = 0; count < userlist.GetLength(0); count++)
                {
                    Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType user = userlist[count];
                    if (user.Name == username)
                    {
                        String[] userids = new String[1];
                        userids.SetValue(user.UserID, 0);
                        deluserinfo = m_agent.GetUserInfo(userids);
                        if ((deluserinfo != null) && (deluserinfo.Length == 1))
                        {
                            deluserinfo[0].PIN = username;
                            m_agent.SetUserInfo(deluserinfo);
                            break;
                        }
                        else
                        {
                            throw new JAInternalErrorException();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Rollback: deletes by the known UserID when the info fetch succeeded, otherwise
                // finds the user by name again.
                if ((deluserinfo != null) && (deluserinfo.Length == 1))
                {
                    m_agent.DeleteUser(deluserinfo[0].UserID);
                }
                else
                {
                    Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType[] userlist = m_agent.GetUserList();
                    for (int count = 0; count < userlist.GetLength(0); count++)
                    {
                        Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType user = userlist[count];
                        if (user.Name == username)
                        {
                            m_agent.DeleteUser(user.UserID);
                            break;
                        }
                    }
                }
                throw exception;
            }
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            // FaultType strings select the exception. Both the "User exists" and "PIN exists"
            // descriptions become JAAlreadyRegistException, and any unlisted fault becomes
            // JAInternalErrorException.
            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_COMMON_LIMIT_REACHED")
            {
                throw new JALimitReachedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_COMMON_PAR_INVALID_VALUE")
            {
                if (mdetail.Description == "User exists")
                {
                    throw new JAAlreadyRegistException();
                }
                else if (mdetail.Description == "PIN exists")
                {
                    throw new JAAlreadyRegistException();
                }
                else
                {
                    throw new JAInternalErrorException();
                }
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            // An unreachable service endpoint is reported as JAConnectErrorException, the same
            // mapping every public method here uses.
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (param != null)
            {
                IDisposable disposable = param as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (para != null)
            {
                IDisposable disposable = para as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (res != null)
            {
                IDisposable disposable = res as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        return ret;
    }

    // ユーザーＩＤ削除
    public int DeleteUserID(int pin)
    {
        // Deletes the user that GetUserInfo finds by PIN. A PIN with no eligible user raises
        // JANotRegistException, and meeting a Guest-role PIN user raises JACustomRoleException, in
        // both cases before anything is deleted.
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType userinfo = null;

        int ret = 1;

        try
        {
            ValidateDeviceSetting();

            userinfo = GetUserInfo(pin.ToString());

            m_agent.DeleteUser(userinfo.UserID);
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_DEVICE_BUSY")
            {
                throw new JADeviceBusyException();
            }
            else if (mdetail.FaultType == "ERR_EBS_COMMON_PAR_INVALID_VALUE")
            {
                // Only the exact description "User does not exist" maps to JANotRegistException;
                // other invalid-value faults become JAInternalErrorException.
                if (mdetail.Description == "User does not exist")
                {
                    throw new JANotRegistException();
                }
                else
                {
                    throw new JAInternalErrorException();
                }
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (userinfo != null)
            {
                IDisposable disposable = userinfo as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        return ret;
    }

    // 全てのユーザーＩＤ削除
    public int DeleteAllUserID()
    {
        // Deletes every user with a UserID under 5 characters and a PIN that is non-empty, not "0"
        // and under 10 characters; other accounts stay. Deletions are separate calls, so a fault
        // partway through leaves the earlier ones done. Unlike the listing methods, it does not
        // refuse Guest-role users.
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] userinfo = null;
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType userelm = null;

        int ret = 1;

        try
        {
            ValidateDeviceSetting();

            // An empty ID array is the request this class uses whenever it needs the info of every
            // user at once.
            userinfo = m_agent.GetUserInfo(new String[0]);

            for (int count = 0; count < userinfo.Length; count++)
            {
                userelm = userinfo[count];

                if ((userelm.UserID != null) && (userelm.UserID.Length < 5))
                {
                    if ((userelm.PIN != null) && (userelm.PIN != "") && (userelm.PIN != "0") && (userelm.PIN.Length < 10))
                    {
                        m_agent.DeleteUser(userelm.UserID);
                    }
                }
            }
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_DEVICE_BUSY")
            {
                throw new JADeviceBusyException();
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
        }

        return ret;
    }

    // ユーザーＩＤ属性設定
    public int SetUserIDAttribute(int pin, int attribute)
    {
        // Rewrites one user's roles from an attribute bitmask. The user is found by PIN, and a
        // User role is expanded by ReplaceUserRole into the narrower roles it covers. The
        // two-argument ConvertACLtoRoleList then merges in base roles and removes the ones the
        // bits deny, and the result is written back with groups cleared.
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType userinfo = null;

        int ret = 1;

        try
        {
            if ((attribute & 0xAFC) != 0)
            {
                throw new JABadParameterException();
            }

            ValidateDeviceSetting();

            userinfo = GetUserInfo(pin.ToString());

            // After expansion the list no longer contains User, so ConvertACLtoRoleList and later
            // ConvertRoleListtoACL work on concrete roles only.
            if (IsContainRole(userinfo.RoleList, "User") == true)
            {
                userinfo.RoleList = ReplaceUserRole(userinfo.RoleList);
            }

            // SINGLECOPY対応
            userinfo.RoleList = ConvertACLtoRoleList(attribute, userinfo.RoleList);

            // Any group memberships are replaced by an empty list in the same write.
            if ((userinfo.GroupList != null) && (userinfo.GroupList.Length > 0))
            {
                userinfo.GroupList = new String[0];
            }

            // SetUserInfo takes an array; this one-element array updates just this user.
            Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] userlist = new Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[1];
            userlist.SetValue(userinfo, 0);

            m_agent.SetUserInfo(userlist);
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_COMMON_PAR_INVALID_VALUE")
            {
                if (mdetail.Description == "User does not exist")
                {
                    throw new JANotRegistException();
                }
                else
                {
                    throw new JAInternalErrorException();
                }
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (userinfo != null)
            {
                IDisposable disposable = userinfo as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        return ret;
    }

    // ユーザーＩＤ属性取得
    public int InfoUserIDAttribute(ref int attribute)
    {
        // Reports the attribute bits this class supports, not any user's setting: 0x0403 (print,
        // color, copy) on color models and 0x0401 on mono models. The device is validated first.
        int ret = 1;

        try
        {
            ValidateDeviceSetting();

            // SINGLECOPY対応
            if (m_ismono != true)
            {
                attribute = 0x0403;
            }
            else
            {
                attribute = 0x0401;
            }
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
        }

        return ret;
    }

    // ユーザーID全件取得
    public int InfoUserID(ref int[] userid, ref int size)
    {
        // Returns the PINs of all eligible PIN users as integers, using a size query. If userid is
        // null or shorter than the count, userid becomes null and only size is set; otherwise
        // userid is replaced by a new array holding exactly size entries. Example: with 3 users, a
        // 2-element array yields null and size 3, and a second call with 3 or more slots returns
        // the PINs.
        List<int> userlist = null;

        int ret = 1;

        try
        {
            ValidateDeviceSetting();

            Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] serveruserinfo = m_agent.GetUserInfo(new String[0]);

            userlist = new List<int>();

            foreach (Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType userelm in serveruserinfo)
            {
                if ((userelm.UserID != null) && (userelm.UserID.Length < 5))
                {
                    if ((userelm.PIN != null) && (userelm.PIN != "") && (userelm.PIN.Length < 10) && (userelm.PIN != "0"))
                    {
                        if (IsContainRole(userelm.RoleList, "Guest") == true)
                        {
                            throw new JACustomRoleException();
                        }
                        else
                        {
                            // A PIN of at most 9 digits is at most 999999999, so it fits an int; a
                            // PIN containing non-digit characters makes Int32.Parse throw
                            // FormatException.
                            userlist.Add(Int32.Parse(userelm.PIN));
                        }
                    }
                }
            }

            int num = userlist.Count;
            // The caller's array is only used for its length; on success it is replaced, not
            // filled.
            if ((userid == null) || (userid.Length < num))
            {
                userid = null;
                size = num;
            }
            else
            {
                size = num;
                userid = userlist.ToArray();
            }
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (userlist != null)
            {
                IDisposable disposable = userlist as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        return ret;
    }

    // ユーザーＩＤ属性取得
    public int GetUserIDAttribute(int pin, ref int attribute)
    {
        // Converts the roles of the user found by PIN into the attribute bitmask with
        // ConvertRoleListtoACL, which sets bits for the roles the user lacks.
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType userinfo = null;

        int ret = 1;

        try
        {
            ValidateDeviceSetting();

            userinfo = GetUserInfo(pin.ToString());

            attribute = ConvertRoleListtoACL(userinfo.RoleList);
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;
            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_COMMON_PAR_INVALID_VALUE")
            {
                if (mdetail.Description == "User does not exist")
                {
                    throw new JANotRegistException();
                }
                else
                {
                    throw new JAInternalErrorException();
                }
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (userinfo != null)
            {
                IDisposable disposable = userinfo as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Reports the maximum number of users after validating the device. When ssdmodel is false the
    /// limit is 10000. When it is true, the limit is 10000 if any component reports status
    /// "Installed", and 100 otherwise, including when no component info comes back.
    /// </summary>
    public int InfoMaxUserID(ref int maxuser, Boolean ssdmodel)
    {
        int ret = 1;

        Boolean ssdflg = false;

        try
        {
            ValidateDeviceSetting();

            if (ssdmodel != true)
            {
                maxuser = 10000;
            }
            else
            {
                Velrotro.ZenroRix.OutputManagement.Proxy.abstractComponentType[] componet = m_agent.GetComponentInfo();
                if (componet != null && componet.Length > 0)
                {
                    foreach (Velrotro.ZenroRix.OutputManagement.Proxy.abstractComponentType elm in componet)
                    {
                        // Any single installed component raises the limit; components are not told
                        // apart by kind here.
                        if (elm.Status == "Installed")
                        {
                            ssdflg = true;
                            break;
                        }
                    }

                    if (ssdflg == true)
                    {
                        maxuser = 10000;
                    }
                    else
                    {
                        maxuser = 100;
                    }
                }
                else
                {
                    maxuser = 100;
                }
            }
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
        }

        return ret;
    }

    //	◎ユーザ情報管理
    //
    // ユーザＩＤ＋ユーザ名login情報登録  
    public int SetUserIDUserName(JAUserInfo[] userlist)
    {
        // Updates login names and PINs for a batch of entries in one SetUserInfo call. If an
        // eligible PIN user already has an entry's name, it gets the entry's PIN, and whichever
        // eligible user currently holds that PIN is queued with an empty PIN. If no user has the
        // name, the user holding the entry's PIN is renamed. Any unresolved entry throws before
        // anything is written.
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType tmp = null;
        List<Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType> setuserlist = null;
        List<Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType> noconvertuserlist = null;

        int ret = 1;

        try
        {
            ValidateDeviceSetting();

            Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] serveruserinfo = m_agent.GetUserInfo(new String[0]);

            noconvertuserlist = new List<Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType>();
            setuserlist = new List<Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType>();

            // A Guest-role PIN user anywhere on the device aborts the whole batch before any
            // change is made.
            foreach (Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType serveruser in serveruserinfo)
            {
                if ((serveruser.UserID != null) && (serveruser.UserID.Length < 5))
                {
                    if ((serveruser.PIN != null) && (serveruser.PIN != "") && (serveruser.PIN != "0") && (serveruser.PIN.Length < 10))
                    {
                        if (IsContainRole(serveruser.RoleList, "Guest") == true)
                        {
                            throw new JACustomRoleException();
                        }
                    }
                }
            }

            foreach (JAUserInfo userelm in userlist)
            {
                Boolean foundflg = false;
                foreach (Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType serveruser in serveruserinfo)
                {
                    if ((serveruser.UserID != null) && (serveruser.UserID.Length < 5))
                    {
                        // A name that matches an account without a usable PIN raises
                        // JAAlreadyRegistException, because the name is already taken.
                        if (userelm.UserName == serveruser.Name)
                        {
                            if ((serveruser.PIN != null) && (serveruser.PIN != "") && (serveruser.PIN != "0") && (serveruser.PIN.Length < 10))
                            {
                                tmp = new Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType();

                                tmp.ContactInfo = serveruser.ContactInfo;
                                tmp.Department = serveruser.Department;
                                tmp.Domain = serveruser.Domain;
                                tmp.EMailId = serveruser.EMailId;
                                tmp.Extension = serveruser.Extension;
                                tmp.ExternalUser = serveruser.ExternalUser;
                                tmp.ExternalUserSpecified = serveruser.ExternalUserSpecified;
                                tmp.FirstName = serveruser.FirstName;
                                tmp.GroupList = serveruser.GroupList;
                                tmp.LastName = serveruser.LastName;
                                tmp.Name = serveruser.Name;
                                tmp.Password = serveruser.Password;
                                // Only the PIN changes; every other field is copied from the
                                // device record, and a User role is expanded by ReplaceUserRole.
                                tmp.PIN = userelm.PIN;
                                tmp.Preference = serveruser.Preference;
                                tmp.RoleList = serveruser.RoleList;
                                tmp.Security = serveruser.Security;
                                tmp.ServerType = serveruser.ServerType;
                                tmp.ServerTypeSpecified = serveruser.ServerTypeSpecified;
                                tmp.Status = serveruser.Status;
                                tmp.UserID = serveruser.UserID;

                                if (IsContainRole(tmp.RoleList, "User") == true)
                                {
                                    tmp.RoleList = ReplaceUserRole(tmp.RoleList);
                                }

                                noconvertuserlist.Add(tmp);

                                Boolean duplicateflg = false;
                                // Finds the current holder of the requested PIN and queues a copy
                                // with an empty PIN. Example: user A with PIN 111 asks for 222,
                                // held by user B; B is queued with "" and A with 222. If nobody
                                // holds the PIN, JANotRegistException is thrown.
                                foreach (Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType deluser in serveruserinfo)
                                {
                                    if ((deluser.UserID != null) && (deluser.UserID.Length < 5))
                                    {
                                        if ((deluser.PIN != null) && (deluser.PIN != "") && (deluser.PIN != "0") && (deluser.PIN.Length < 10))
                                        {
                                            if (userelm.PIN == deluser.PIN)
                                            {
                                                tmp = new Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType();

                                                tmp.ContactInfo = deluser.ContactInfo;
                                                tmp.Department = deluser.Department;
                                                tmp.Domain = deluser.Domain;
                                                tmp.EMailId = deluser.EMailId;
                                                tmp.Extension = deluser.Extension;
                                                tmp.ExternalUser = deluser.ExternalUser;
                                                tmp.ExternalUserSpecified = deluser.ExternalUserSpecified;
                                                tmp.FirstName = deluser.FirstName;
                                                tmp.GroupList = deluser.GroupList;
                                                tmp.LastName = deluser.LastName;
                                                tmp.Name = deluser.Name;
                                                tmp.Password = deluser.Password;
                                                tmp.PIN = "";
                                                tmp.Preference = deluser.Preference;
                                                tmp.RoleList = deluser.RoleList;
                                                tmp.Security = deluser.Security;
                                                tmp.ServerType = deluser.ServerType;
                                                tmp.ServerTypeSpecified = deluser.ServerTypeSpecified;
                                                tmp.Status = deluser.Status;
                                                tmp.UserID = deluser.UserID;

                                                setuserlist.Add(tmp);

                                                duplicateflg = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (duplicateflg == false)
                                {
                                    throw new JANotRegistException();
                                }

                                foundflg = true;
                                break;
                            }
                            else
                            {
                                throw new JAAlreadyRegistException();
                            }
                        }
                    }
                }
                // No user has the requested name, so the eligible user holding userelm.PIN is
                // renamed to userelm.UserName and keeps its PIN; if nobody holds it,
                // JANotRegistException is thrown.
                if (foundflg == false)
                {
                    foreach (Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType serveruser in serveruserinfo)
                    {
                        if ((serveruser.UserID != null) && (serveruser.UserID.Length < 5))
                        {
                            if (userelm.PIN == serveruser.PIN)
                            {
                                if ((serveruser.PIN != null) && (serveruser.PIN != "") && (serveruser.PIN != "0") && (serveruser.PIN.Length < 10))
                                {
                                    tmp = new Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType();

                                    tmp.ContactInfo = serveruser.ContactInfo;
                                    tmp.Department = serveruser.Department;
                                    tmp.Domain = serveruser.Domain;
                                    tmp.EMailId = serveruser.EMailId;
                                    tmp.Extension = serveruser.Extension;
                                    tmp.ExternalUser = serveruser.ExternalUser;
                                    tmp.ExternalUserSpecified = serveruser.ExternalUserSpecified;
                                    tmp.FirstName = serveruser.FirstName;
                                    tmp.GroupList = serveruser.GroupList;
                                    tmp.LastName = serveruser.LastName;
                                    tmp.Name = userelm.UserName;
                                    tmp.Password = serveruser.Password;
                                    tmp.PIN = userelm.PIN;
                                    tmp.Preference = serveruser.Preference;
                                    tmp.RoleList = serveruser.RoleList;
                                    tmp.Security = serveruser.Security;
                                    tmp.ServerType = serveruser.ServerType;
                                    tmp.ServerTypeSpecified = serveruser.ServerTypeSpecified;
                                    tmp.Status = serveruser.Status;
                                    tmp.UserID = serveruser.UserID;

                                    if (IsContainRole(tmp.RoleList, "User") == true)
                                    {
                                        tmp.RoleList = ReplaceUserRole(tmp.RoleList);
                                    }

                                    noconvertuserlist.Add(tmp);

                                    foundflg = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (foundflg == false)
                    {
                        throw new JANotRegistException();
                    }
                }
            }

            // Cleared-PIN records go first in the single request, followed by the renamed or
            // re-PINned users; nothing is written unless every entry was resolved.
            setuserlist.AddRange(noconvertuserlist);
            m_agent.SetUserInfo(setuserlist.ToArray());
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_COMMON_PAR_INVALID_VALUE")
            {
                if (mdetail.Description == "User does not exist")
                {
                    throw new JANotRegistException();
                }
                else if (mdetail.Description == "PIN exists")
                {
                    throw new JAAlreadyRegistException();
                }
                else
                {
                    throw new JAInternalErrorException();
                }
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (noconvertuserlist != null)
            {
                IDisposable disposable = noconvertuserlist as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (setuserlist != null)
            {
                IDisposable disposable = setuserlist as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (tmp != null)
            {
                IDisposable disposable = tmp as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        return ret;
    }

    // ユーザＩＤ＋ユーザ名login情報取得
    public int GetUserIDUserName(ref JAUserInfo[] jauserlist, ref int size)
    {
        // Returns name and PIN pairs of eligible PIN users, gated by size. If size is below the
        // required character count, only size is raised to that count and jauserlist is left as it
        // was. Otherwise jauserlist is replaced and size keeps the caller's value. A Guest-role
        // PIN user raises JACustomRoleException.
        int datasize = 0;
        JAUserInfo jauserinfo = null;
        List<JAUserInfo> userlist = null;
        int ret = 1;
        try
        {
            ValidateDeviceSetting();

            Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] serveruserinfo = m_agent.GetUserInfo(new String[0]);

            userlist = new List<JAUserInfo>();

            foreach (Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType userelm in serveruserinfo)
            {
                if ((userelm.UserID != null) && (userelm.UserID.Length < 5))
                {
                    if ((userelm.PIN != null) && (userelm.PIN != "") && (userelm.PIN.Length < 10) && (userelm.PIN != "0"))
                    {
                        if (IsContainRole(userelm.RoleList, "Guest") == true)
                        {
                            throw new JACustomRoleException();
                        }

                        jauserinfo = new JAUserInfo();
                        jauserinfo.UserName = userelm.Name;
                        jauserinfo.PIN = userelm.PIN;
                        userlist.Add(jauserinfo);
                        // Each user adds its name length + 1 + PIN length + 2, and one more is
                        // added at the end. Example: users "ab"/"12" and "c"/"345" give 7 + 7 + 1
                        // = 15.
                        datasize += userelm.Name.Length;
                        datasize += 1;
                        datasize += userelm.PIN.Length;
                        datasize += 2;
                    }
                }
            }

            datasize += 1;

            // size is both the caller's capacity on input and the required count on output.
            if (size < datasize)
            {
                size = datasize;
            }
            else
            {
                jauserlist = userlist.ToArray();
            }
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (jauserinfo != null)
            {
                IDisposable disposable = jauserinfo as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            if (userlist != null)
            {
                IDisposable disposable = userlist as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        return ret;
    }

    // ユーザＩＤ情報取得
    public int GetUserID(ref JAUserInfo[] jauserlist)
    {
        // Fills in the PIN of each JAUserInfo in jauserlist, in place, matched by user name. A
        // usable PIN is copied, otherwise "0" is written. Names with no device user, or whose info
        // does not come back as exactly one record, keep their PIN. Requires local authentication,
        // and, unlike most methods here, it does not call ValidateDeviceSetting, so it changes no
        // device settings.
        Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] userinfo = null;

        int ret = 1;

        try
        {
            if (IsEnableLocalAuthentication())
            {
                Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType[] ulist = m_agent.GetUserList();
                {
                    // One single-slot array is reused for every lookup; SetValue overwrites its
                    // only element each time.
                    String[] userids = new String[1];
                    foreach (JAUserInfo user in jauserlist)
                    {
                        foreach (Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType listeduser in ulist)
                        {
                            if (listeduser.Name == user.UserName)
                            {
                                userids.SetValue(listeduser.UserID, 0);
                                userinfo = m_agent.GetUserInfo(userids);
                                // break leaves only the inner loop, so processing moves on to the
                                // next requested name.
                                if ((userinfo == null) || (userinfo.Length != 1)) break;
                                if ((userinfo[0].PIN != null) && (userinfo[0].PIN != "") && (userinfo[0].PIN.Length < 10) && (userinfo[0].PIN != "0"))
                                {
                                    user.PIN = userinfo[0].PIN;
                                    break;
                                }
                                user.PIN = "0";
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                throw new JAServerAuthException();
            }
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
        }

        return ret;
    }

    // モデル名取得
    public String GetModelName()
    {
        // Reads basic device info, caches the serial number and model in m_serial and m_model, and
        // returns the model. It calls no validation first.
        Velrotro.ZenroRix.OutputManagement.Proxy.deviceBasicInfoType basicinfo = null;

        try
        {
            basicinfo = m_agent.GetBasicDeviceInfo();
            m_serial = basicinfo.MFPSerialNumber;
            m_model = basicinfo.CopierModel;

            return basicinfo.CopierModel;
        }
        catch (System.ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e)
        {
            Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType mdetail = e.Detail;

            if (mdetail.FaultType == "ERR_EBS_AUTH_INVALID_CREDENTIALS")
            {
                throw new JALoginFailedException();
            }
            else if (mdetail.FaultType == "ERR_EBS_AUTH_ACCOUNT_LOCK")
            {
                throw new JALoginFailedException();
            }
            else
            {
                throw new JAInternalErrorException();
            }
        }
        catch (System.ServiceModel.EndpointNotFoundException ee)
        {
            throw new JAConnectErrorException();
        }
        catch (Exception exception)
        {
            throw exception;
        }
        finally
        {
            if (basicinfo != null)
            {
                IDisposable disposable = basicinfo as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Releases m_agent through Dispose(true) and tells the GC that no finalizer run is needed.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion ユーザー管理API
}
