// Stand-in for the native share plugin (there is no share sheet here): each share is recorded in a list and printed.
using System.Collections.Generic;
using UnityEngine;

public static class NativeShare
{
	/// <summary>
	/// The file that one Share call handed to the platform's share sheet, and its type.
	/// </summary>
	public class SharedItem
	{
		public string FilePath;
		public string MimeType;
	}

	/// <summary>
	/// Every share so far, oldest first.
	/// </summary>
	public static readonly List<SharedItem> Shared = new List<SharedItem>();

	public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
	{
		Shared.Add(new SharedItem { FilePath = filePath, MimeType = mimeType });
		Debug.Log("NativeShare: share \"" + body + "\" subject \"" + subject + "\" file " + filePath + " (" + mimeType + ") url '" + url + "'");
	}
}
