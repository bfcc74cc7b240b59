using UnityEngine;

/// <summary>
/// Analytics user properties. There is no analytics service here: the calls log their values.
/// </summary>
public class UserPropertyEventHelper
{
	public static UserPropertyEventHelper Instance { get; } = new UserPropertyEventHelper();

	public GameStateMachine GameStateMachine { get; set; }

	public void OnConsumableGameItemSpent(string a_itemType, int a_amount, Origin a_origin)
	{
		Debug.Log("[Analytics] CONSUMABLE_SPENT: " + a_itemType + ", " + a_amount + ", " + a_origin);
	}
}
