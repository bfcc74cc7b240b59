using System;

/// <summary>
/// Points at a catalogue item by its id; GameItemsConfig.GetItemData resolves it.
/// </summary>
[Serializable]
public class GCGameItemReference
{
	public string m_itemID;
}
