/*
 * Covers stand-alone parts outside the menus: the login screen and its Parse user, the Google Play
 * test screen's printed sign-in steps, the item table's loading and error reporting, and the sheet
 * cloner's deep copy. Each test boots or loads only the scene or data it needs.
 */
using System;
using System.IO;
using Parse;
using UnityEngine;
using Xunit;

public class OtherTests : GameTest
{
	[Fact]
	public void TheLoginScreenSignsUpFollowsTheUserStartsTheGameAndSignsOutOnQuit()
	{
		Boot();
		Engine.LoadNow("Login");
		LoginManager login = UnityEngine.Object.FindObjectOfType<LoginManager>();
		Input.HoldKey(KeyCode.Space);
		Engine.Run(0.1f);
		Assert.Equal("1.0.0", login.appVersion.text);
		Assert.Equal("DDD", login.currentUserName.text);

		login.GameStart();
		Engine.Step(0.05f);
		Assert.Equal("GameMain", Application.loadedLevelName);

		Engine.LoadNow("Login");
		Engine.Step(0.05f);
		Assert.Equal("DDD", UnityEngine.Object.FindObjectOfType<LoginManager>().currentUserName.text);
		Quit();
		Assert.Null(ParseUser.CurrentUser);
	}

	[Fact]
	public void TheGooglePlayTestScreenPrintsTheSignInSteps()
	{
		string shown = null;
		// Keeps the last text-area line logged; the handler is removed in finally so it never
		// outlives the test.
		Action<string> see = line => { if (line.StartsWith("[GUI TextArea]")) shown = line; };
		Debug.Logged += see;
		try
		{
			Engine.LoadNow("TestGooglePlay");
			Engine.Run(0.2f);
		}
		finally { Debug.Logged -= see; }
		// Timings vary between runs, so each step's duration is matched as digits followed by ms.
		Assert.Matches(@"^\[GUI TextArea\] Authenticate: True, \d+ms, Step:0\nGetServerAuthCode - , Success, \d+ms\nid:local, \d+ms\nuserName:LocalPlayer, \d+ms\n$", shown);
	}

	[Fact]
	public void TheItemTableReadsRecordsByKeyAndABadFileLeavesTheReason()
	{
		Assert.True(Data_Item.Load());
		SData_Item item = Data_Item.Get(SData_Item.E.Test5);
		Assert.Equal(int.MaxValue, item.int32);
		Assert.Equal(long.MaxValue, item.int64);
		Assert.Equal("Test5", item.str);
		// TryGet on Test3 returns false yet leaves LastErrorMsg null, so a key that fails to
		// resolve is not a load error.
		Assert.False(Data_Item.TryGet(SData_Item.E.Test3, ref item));
		Assert.Null(Data_Item.LastErrorMsg);

		string folder = Path.Combine(dataPath, "res");
		Directory.CreateDirectory(Path.Combine(folder, "DataCS"));
		Environment.SetEnvironmentVariable("RESOURCES_PATH", folder);
		try
		{
			// 100 bytes fail the size check; 128 bytes pass it and fail instead on a duplicate key
			// at record 1. In both cases Load returns false and no record can be read.
			foreach (int size in new[] { 100, 128 })
			{
				File.WriteAllBytes(Path.Combine(folder, "DataCS", "Data_Item.bytes"), new byte[size]);
				Restart();
				Assert.False(Data_Item.Load());
				Assert.Contains(size == 100 ? "not a multiple" : "duplicate key in record 1", Data_Item.LastErrorMsg);
				Assert.Null(Data_Item.Get(SData_Item.E.Test1));
			}
		}
		finally { Environment.SetEnvironmentVariable("RESOURCES_PATH", null); }
	}

	/// <summary>
	/// Count is read-only and backed by a private field of the base class, so a copy reading 3
	/// shows the cloner reached fields declared on the base type.
	/// </summary>
	class Counted { int count; public Counted() { } public Counted(int count) { this.count = count; } public int Count { get { return count; } } }
	class NamedCount : Counted { public string name; public NamedCount() { } public NamedCount(int count) : base(count) { } }

	[Fact]
	public void TheSheetClonerCopiesTheBaseClassesPrivateFieldsToo()
	{
		NamedCount copy = UnityQuickSheet.Cloner.DeepCopy(new NamedCount(3) { name = "a" });
		Assert.Equal(3, copy.Count);
		Assert.Equal("a", copy.name);
	}
}
