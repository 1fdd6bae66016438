/*
 * Checks three start-up pieces on their own: English lookup with unknown keys passed back
 * unchanged, GUI rect normalization against the screen's aspect ratio, and the quote-aware split
 * that parses localization rows.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void LocalizationLoadsEnglishAndGivesBackUnknownKeys()
	{
		Support.Fresh();
		Localization.Init("en-us");
		Assert.Equal("Level Select", Localization.Translate("_Level Select"));
		Assert.Equal("A blade that also pops bubbles.", Localization.Translate("_SuperKatana_DESC"));
		Assert.Equal("You have enough credits for an upgrade!\nVisit the Upgrades menu to spend them.", Localization.Translate("_Upgrade_availabe"));
		Assert.Equal("_No such key", Localization.Translate("_No such key"));
		Assert.StartsWith("CREDITS", Localization.GetTranslatedCredits());
	}

	[Fact]
	public void NormalizeStretchesTheWideBackgroundAcrossASixteenByNineScreen()
	{
		Support.Fresh();
		Screen.width = 1366;
		Screen.height = 768;
		BGUI.RecalculateGUIRatio();
		// The rect starts at x -171 and is 1366 wide; at a 1366x768 screen it must map to x 0 at
		// full size, and halving both screen sides halves the result exactly.
		Rect r = BGUI.Normalize(new Rect(-171, 0, 1366, 768));
		Assert.Equal(0f, r.x, 3);
		Assert.Equal(1366f, r.width, 3);
		Assert.Equal(768f, r.height, 3);
		Screen.height = 384;
		Screen.width = 683;
		BGUI.RecalculateGUIRatio();
		Assert.Equal(new Rect(0, 0, 683, 384), BGUI.Normalize(new Rect(-171, 0, 1366, 768)));
	}

	[Fact]
	public void LocalizationSplitKeepsQuotedCommas()
	{
		Assert.Equal(new[] { "key", "a, b" }, "key,\"a, b\"".SplitUnlessInContainer(',', '"'));
		// Leading and trailing separators yield no empty fields, and the container quotes are
		// dropped from each field.
		Assert.Equal(new[] { "a", "b" }, ",a,b,".SplitUnlessInContainer(',', '"'));
		Assert.Equal(new[] { "only" }, "\"only\"".SplitUnlessInContainer(',', '"'));
		Assert.Empty(string.Empty.SplitUnlessInContainer(',', '"'));
	}
}
