// Stand-in for the localisation plugin's LocalizedString (the plugin is not here): a term, read as the term itself, as
// there is no translation table here.
using System;

namespace I2.Loc
{
	/// <summary>
	/// A localisation term. As a string it is the term itself.
	/// </summary>
	[Serializable]
	public struct LocalizedString
	{
		public string mTerm;

		public override string ToString()
		{
			return mTerm;
		}

		public static implicit operator string(LocalizedString a_string)
		{
			return a_string.mTerm;
		}
	}
}
