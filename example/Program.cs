using System;
using System.IO;
using DalmeTor.StartUp;
using StandInHost;

/// <summary>
/// The host's part: boots the game as Unity would (boot scene, then game scene), runs a few seconds of frames and
/// prints the state the game is in. The save folder is the first argument, or a folder under the system temp.
/// </summary>
public static class Program
{
	public static void Main(string[] a_args)
	{
		string t_saveFolder = a_args.Length > 0 ? a_args[0] : Path.Combine(Path.GetTempPath(), "game-save");
		Host.Reset(t_saveFolder);
		Host.Load(Scenes.Boot);
		while (!GCStartUpManager.Instance.StartupFinished)
		{
			Host.Frame();
		}
		Host.Load(Scenes.Game);
		Host.Run(3f);
		Console.WriteLine("Current state: " + Host.Find<GameStateMachine>().CurrentState);
	}
}
