/*
 * Exception type with only a parameterless constructor and no extra data.
 */
using System;

class JACustomRoleException : Exception
{
	public JACustomRoleException()
	{
	}
}
