/*
 * Checks game rules under xUnit: how items count destroyed buildings before they can drop, how the
 * cash object pool hands out and takes back objects, how localization falls back for unknown
 * languages and keys, and that play is ignored while an ad shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using FlailRider;
using Xunit;
using Object = UnityEngine.Object;

public class RuleTests : GameTest
{
	[Fact]
	public void ItemCountsDestroyedBuildingsBetweenDrops()
	{
		// Needing 2 destructions, canDrop turns true only after the second BuildingDestroyed;
		// Dropped clears it, and Reset drops the earlier count, so one destruction afterwards is
		// not enough.
		Item item = new Item(ItemTypes.Cash) { destroyedBuildingsRequired = 2 };
		Assert.False(item.CanDrop(1));
		Assert.True(item.CanDrop(2));
		item.BuildingDestroyed();
		Assert.False(item.canDrop);
		item.BuildingDestroyed();
		Assert.True(item.canDrop);
		item.Dropped();
		Assert.False(item.canDrop);
		item.BuildingDestroyed();
		item.Reset();
		item.BuildingDestroyed();
		Assert.False(item.canDrop);
	}

	[Fact]
	public void ObjectPoolHandsOutRunsEmptyAndTakesBack()
	{
		ObjectPool pool = ItemDropManager.Instance.GetComponentsInChildren<ObjectPool>().First(p => p.type == ItemTypes.Cash);
		// The cash pool is expected to hold exactly three distinct objects, so a fourth request
		// returns null.
		Collectable[] got = { pool.GetObject(), pool.GetObject(), pool.GetObject() };
		Assert.Equal(3, got.Where(c => c != null).Distinct().Count());
		Assert.Null(pool.GetObject());
		pool.ReturnObject(got[1]);
		Assert.Same(got[1], pool.GetObject());
		// After Reset, objects come out again in their first order, starting with got[0].
		pool.Reset();
		Assert.Same(got[0], pool.GetObject());
		Assert.Same(got[1], pool.GetObject());
	}

	[Fact]
	public void UnknownLanguageGivesZeroLayout()
	{
		Translatable t = s.play.GetComponentInChildren<Translatable>();
		EndReasonText e = ui.endReasonText;
		// The unknown code "xx" must yield zero for every layout value rather than throw.
		Assert.Equal(0, t.GetFontSize("xx"));
		Assert.Equal(0f, t.GetLineSpacing("xx"));
		Assert.Equal(0f, t.GetXCoord("xx"));
		Assert.Equal(0f, Object.FindObjectOfType<TranslatableButton>().GetXCoord("xx"));
		Assert.Equal(0f, Object.FindObjectOfType<LocalizedSteeringInfo>().GetYCoord("xx"));
		Assert.Equal(0, e.GetFontSize("xx"));
		Assert.Equal(0f, e.GetLineSpacing("xx"));
	}

	[Fact]
	public void TranslatableKeepsTextForMissingKeyAndGiftKey()
	{
		Text label = s.play.GetComponentInChildren<Text>();
		Translatable t = label.GetComponent<Translatable>();
		t.translationKey = "NoSuchKey";
		// A missing key logs a message and leaves the text and its x position unchanged.
		Assert.Contains("Key NoSuchKey not found", Log("language de"));
		Assert.Equal("PLAY", label.text);
		Assert.Equal(0f, label.transform.localPosition.x);
		t.translationKey = "NextFreeGiftIn";
		Do("language ja");
		Assert.Equal("PLAY", label.text);
		Assert.Equal("Default", label.font.name);
	}

	[Fact]
	public void PlayIsIgnoredWhileAnAdShows()
	{
		Advertisement.isShowing = true;
		// The finally block clears isShowing even if play throws, so later steps and tests don't
		// see an ad still showing.
		try { Do("play"); }
		finally { Advertisement.isShowing = false; }
		Assert.False(g.roundStarted);
		Assert.True(ui.menuPanel.activeSelf);
		Do("play");
		Assert.True(g.roundStarted);
	}
}
