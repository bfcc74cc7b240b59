// Stand-in for the localisation plugin's LocalizedString (the plugin is not here): a term, read as its text from the loaded translation table, or as the term itself when none is loaded.
using System;
using System.Collections.Generic;

namespace I2.Loc
{
	/// <summary>
	/// A localisation term. As a string it is the term's text in the loaded translation table, or the
	/// term itself when the table has no text for it.
	/// </summary>
	[Serializable]
	public struct LocalizedString
	{
		/// <summary>
		/// The loaded translation table (term to text in the current language); empty until the host
		/// loads one.
		/// </summary>
		public static readonly Dictionary<string, string> Translations = new Dictionary<string, string>();

		public string mTerm;

		public LocalizedString(string a_term)
		{
			mTerm = a_term;
		}

		public override string ToString()
		{
			string t_text;
			if (mTerm != null && Translations.TryGetValue(mTerm, out t_text))
			{
				return t_text;
			}
			return mTerm;
		}

		public static implicit operator string(LocalizedString a_string)
		{
			return a_string.ToString();
		}
	}
}
