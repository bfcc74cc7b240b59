using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owned-once item whose purchase also grants its contents (the first-time bundle, store packs, social rewards).
/// </summary>
[Serializable]
public class GCBundleGameItem : GCNonConsumableGameItem
{
	[Serializable]
	public class Content
	{
		public string m_itemID;
		public int m_amount;
	}

	[SerializeField]
	private List<Content> m_contents = new List<Content>();

	public List<Content> Contents
	{
		get
		{
			return this.m_contents;
		}
	}
}
