/*
 * Exception type with only a parameterless constructor and no extra data.
 */
using System;

class JAIncorrectPWDException : Exception
{
	public JAIncorrectPWDException()
	{
	}
}
