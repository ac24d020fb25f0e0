/// <summary>
/// Holds a user name and PIN as plain settable properties, without validation.
/// </summary>
class JAUserInfo
{
	private string m_UserName;
	private string m_PIN;

	public string UserName
	{
		get{
			return m_UserName;
		}
		set{
			m_UserName = value;
		}
	}

	public string PIN
	{
		get{
			return m_PIN;
		}
		set{
			m_PIN = value;
		}
	}
}
