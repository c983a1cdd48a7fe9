using System.Linq;
using UnityEngine;
using Xunit;

// The plain slips of issue 10: each test fails without its mend.
public class SlipTests : GameTest
{
	[Fact]
	public void BackKeyManagerDeactivatesEveryRegisteredButtonWhenDestroyed()
	{
		Boot();
		GameObject[] buttons = Enumerable.Range(0, 4).Select(i => new GameObject("Button" + i, typeof(UIButton), typeof(AndroidKeyButton))).ToArray();
		Assert.Equal(4, Singleton<AndroidKeyManager>.Instance.buttons.Count);

		Object.DestroyImmediate(Singleton<AndroidKeyManager>.Instance);

		Assert.All(buttons, b => Assert.False(b.activeSelf));
	}
}
