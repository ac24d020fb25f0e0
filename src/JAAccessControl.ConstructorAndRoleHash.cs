using System;

partial class JAAccessControl
{
    /// <summary>
    /// Opens no connection yet: the agent logs in to the device on its first call. The base roles
    /// are the colour model's set; SetMonoModel swaps them for the mono set.
    /// </summary>
    public JAAccessControl(String ipaddress, String port, String loginname, String password)
    {
        m_agent = new ClientAgent(ipaddress, port, loginname, password);
        m_baserole = new string[] { "CopyOperator", "ScanOperator", "Print", "Fax", "ColorPrintCopyOperator" };
    }

    /// <summary>
    /// True once the hash of an all-System role set has been stored.
    /// </summary>
    private Boolean IsSetBuildInRole()
    {
        return m_buildinrolehash != null;
    }

    private void SetBuildInRoleHash(String hash)
    {
        m_buildinrolehash = hash;
    }
}
