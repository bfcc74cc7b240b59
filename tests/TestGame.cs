using System.Collections.Generic;
using System.IO;
using DalmeTor.StartUp;
using StandInHost;
using UnityEngine.Purchasing;

/// <summary>
/// Boots the game for a test the way example/ does, on one save folder for the whole run (SaveLoadManager keeps the
/// first persistentDataPath it sees):
/// <list type="bullet">
/// <item><c>NewPlayer()</c>: deletes the save folder's files (saves and PlayerPrefs), resets the stand-ins' test controls
/// and records (the store unpaid with no products, the debug overrides off, no notification or tapped one, share,
/// restore or sign-in), and the store's account, then boots both scenes.</item>
/// <item><c>NewInstall()</c>: deletes the save folder's files and boots both scenes; the stand-ins, the store's account
/// with them, stay as they are (the player installs the game again).</item>
/// <item><c>Restart()</c>: boots both scenes again on the same save folder (the player opens the game again).</item>
/// <item><c>Record(message)</c>: the data of every later send of that message, one entry per send, in order; it
/// goes on recording through Restart (so the start's own sends can be recorded), until the next NewPlayer.</item>
/// <item><c>Send(message, data)</c>: sends on the game's MessageService, as a button or panel would.</item>
/// <item><c>State</c>: the game's current GameState.</item>
/// </list>
/// Anything else comes from the host: <c>Host.Find&lt;T&gt;()</c>, <c>Host.Run(seconds)</c>, <c>Host.SendMessage</c>.
/// </summary>
public static class TestGame
{
	public static readonly string SaveFolder = Directory.CreateTempSubdirectory("game-tests-").FullName;

	private static readonly List<(string, List<object[]>)> s_recorders = new List<(string, List<object[]>)>();

	public static GameState State
	{
		get { return Host.Find<GameStateMachine>().CurrentState; }
	}

	public static void NewPlayer()
	{
		s_recorders.Clear();
		AppStore.Pays = false;
		AppStore.Products.Clear();
		AppStore.Restores = 0;
		AppStore.NewAccount();
		SROptions.Current.LootboxTimeOverride = -1;
		SROptions.Current.WorkOrderOverride = -1;
		LocalNotificationDevice.Pending.Clear();
		LocalNotificationDevice.OpenedAction = null;
		NativeShare.Shared.Clear();
		SignInService.Attempts.Clear();
		NewInstall();
	}

	public static void NewInstall()
	{
		foreach (string t_file in Directory.GetFiles(SaveFolder, "*", SearchOption.AllDirectories))
		{
			File.Delete(t_file);
		}
		Restart();
	}

	public static void Restart()
	{
		Host.Reset(SaveFolder);
		ServiceLocator.Reset();
		Host.Load(Scenes.Boot);
		foreach ((string t_message, List<object[]> t_sent) in s_recorders)
		{
			Subscribe(t_message, t_sent);
		}
		while (!GCStartUpManager.Instance.StartupFinished)
		{
			Host.Frame();
		}
		Host.Load(Scenes.Game);
		Host.Run(1f);
	}

	public static List<object[]> Record(string a_message)
	{
		List<object[]> t_sent = new List<object[]>();
		s_recorders.Add((a_message, t_sent));
		Subscribe(a_message, t_sent);
		return t_sent;
	}

	private static void Subscribe(string a_message, List<object[]> a_sent)
	{
		ServiceLocator.GetService<MessageService>().Subscribe(a_message, (object[] a_data) => a_sent.Add(a_data));
	}

	public static void Send(string a_message, params object[] a_data)
	{
		ServiceLocator.GetService<MessageService>().Send(a_message, a_data);
	}
}
