/*
 * Declares saving string content under a file name, with the outcome reported through a bool
 * callback instead of a return value.
 */
using System;

namespace GetContactList.Portable
{
	public interface ISave
	{
		void SaveFile(string fileName, string content, Action<bool> resultCallback);
	}
}
