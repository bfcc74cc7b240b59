/*
 * Exposes the inspector-assigned transaction manager through a static property, set when Awake
 * runs.
 */
using UnityEngine;

public class AppMain : MonoBehaviour
{
	[SerializeField]
	private TransactionManager m_transactionManager;

	public static TransactionManager CurrentTransactionManager
	{
		get;
		private set;
	}

	private void Awake()
	{
        CurrentTransactionManager = this.m_transactionManager;
	}
}
