// Stand-in for the native share plugin (there is no share sheet here): each share is recorded in a list and printed.
using System.Collections.Generic;
using UnityEngine;

public static class NativeShare
{
	/// <summary>
	/// What one Share call would have handed to the platform's share sheet.
	/// </summary>
	public class SharedItem
	{
		public string Body;
		public string FilePath;
		public string Url;
		public string Subject;
		public string MimeType;
		public bool Chooser;
		public string ChooserText;
	}

	/// <summary>
	/// Every share so far, oldest first.
	/// </summary>
	public static readonly List<SharedItem> Shared = new List<SharedItem>();

	public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
	{
		Shared.Add(new SharedItem { Body = body, FilePath = filePath, Url = url, Subject = subject, MimeType = mimeType, Chooser = chooser, ChooserText = chooserText });
		Debug.Log("NativeShare: share \"" + body + "\" subject \"" + subject + "\" file " + filePath + " (" + mimeType + ") url '" + url + "'");
	}
}
