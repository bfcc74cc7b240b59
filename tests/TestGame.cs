using System;
using System.IO;

/// <summary>
/// What the tests share: one save folder for the whole run (SaveLoadManager keeps the first persistentDataPath it sees).
/// </summary>
public static class TestGame
{
	public static readonly string SaveFolder = Directory.CreateTempSubdirectory("game-tests-").FullName;
}
