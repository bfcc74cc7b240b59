using System;
using UnityEngine;

/// <summary>
/// Base of every catalogue item. m_itemID is what GCGameItemReference points at.
/// </summary>
[Serializable]
public abstract class GCGameItemBase
{
	[SerializeField]
	private string m_itemID;

	[SerializeField]
	private GameItemsConfig.CurrencyType m_currencyType;

	[SerializeField]
	private bool m_isIncludedInGame = true;

	public string ItemID
	{
		get
		{
			return this.m_itemID;
		}
	}

	public GameItemsConfig.CurrencyType CurrencyType
	{
		get
		{
			return this.m_currencyType;
		}
	}

	public bool IsIncludedInGame
	{
		get
		{
			return this.m_isIncludedInGame;
		}
	}

	/// <summary>
	/// Where the editor lists the item; subclasses give a "Group/Name" path.
	/// </summary>
	public virtual string EditorItemTypeName
	{
		get
		{
			return this.GetType().Name;
		}
	}
}
