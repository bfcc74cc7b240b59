/*
 * Tests SaveLoadManager round trips in TestGame.SaveFolder, which Host.Reset prepares before each
 * test. Data saved under a key loads back equal and is stored encrypted as the key plus
 * _Config.gcg under Data. The backup copy is read when the main file is flagged in PlayerPrefs or
 * was locked during a save. The tests share this folder and static state, so the assembly
 * attribute turns off parallel test runs.
 */
using System;
using System.IO;
using PriraRen.SaveLoad;
using PriraRen.SaveLoad.Cryptography;
using StandInHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveLoadManagerTests
{
	[Serializable]
	public class Record
	{
		public string Name;
		public int Count;
	}

	public SaveLoadManagerTests()
	{
		// xUnit builds a new instance for every test, so this reset runs before each one.
		Host.Reset(TestGame.SaveFolder);
	}

	[Fact]
	public void SavedObjectLoadsBackEqualAndEncrypted()
	{
		SaveLoadManager.SaveFile("record", new Record { Name = "crate", Count = 7 });

		Record t_loaded = SaveLoadManager.LoadFile<Record>("record");

		Assert.Equal("crate", t_loaded.Name);
		Assert.Equal(7, t_loaded.Count);
		string t_onDisk = File.ReadAllText(Path.Combine(TestGame.SaveFolder, "Data", "record_Config.gcg"));
		Assert.DoesNotContain("crate", t_onDisk);
		Assert.Contains("crate", Encryption.DecryptData(t_onDisk));
	}

	[Fact]
	public void MainFileLeftInUseIsPassedOverForTheBackup()
	{
		SaveLoadManager.SaveFile("flagged", new Record { Name = "backup", Count = 1 });
		// The main file is overwritten with different encrypted content and flagged with a
		// PlayerPrefs value of 1 under the same key, so the load has to return the backup's
		// "backup".
		File.WriteAllText(Path.Combine(TestGame.SaveFolder, "Data", "flagged_Config.gcg"), Encryption.EncryptData("{\"Name\":\"half written\"}"));
		PlayerPrefs.SetInt("flagged", 1);

		Assert.Equal("backup", SaveLoadManager.LoadFile<Record>("flagged").Name);
	}

	[Fact]
	public void MainFileWriteCutShortIsPassedOverAfterTheProcessEnds()
	{
		SaveLoadManager.SaveFile("cut", new Record { Name = "old" });
		// FileShare.None keeps the main file locked for the length of the second save. After the
		// reset, the load still returns "new".
		using (new FileStream(Path.Combine(TestGame.SaveFolder, "Data", "cut_Config.gcg"), FileMode.Open, FileAccess.Read, FileShare.None))
		{
			SaveLoadManager.SaveFile("cut", new Record { Name = "new" });
		}
		Host.Reset(TestGame.SaveFolder);

		Assert.Equal("new", SaveLoadManager.LoadFile<Record>("cut").Name);
	}

	[Fact]
	public void FileNeverSavedLoadsAsNull()
	{
		// A key that was never saved loads as null rather than throwing.
		Assert.Null(SaveLoadManager.LoadFile<Record>("never_saved"));
	}
}
