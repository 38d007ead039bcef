/*
 * Plays whole game scenarios with the GameTest helpers Do, Find, Only and Log, then checks the
 * state they leave in the game, interface, vehicle and store. The scenarios cover round timing and
 * ending, crashes and destruction, pickups and power-ups, pause and warp, restarting, translation,
 * purchases and button animation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using FlailRider;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests : GameTest
{
	/// <summary>
	/// The end-of-round reason label; its text shows both the reason a round ended and the current
	/// language.
	/// </summary>
	Text Reason => ui.endReasonText.GetComponent<Text>();

	[Fact]
	public void RoundRunsOutOfTime()
	{
		Do("play", "hit Building_Medium");
		float start = g.time;
		Do("wait 10");
		// The clock counts down: ten seconds of waiting takes 10 off g.time, within 0.1.
		Assert.Equal(start - 10, g.time, 0.1f);
		// After 58 more seconds, 68 in all since the hit, the round is still running; one more
		// second ends it.
		Do("wait 48");
		Assert.False(g.roundOver);
		Do("wait 1");
		Assert.True(g.roundOver);
		Assert.Equal("TIME OVER!", Reason.text);
		// The end panel appears with a delay: it is hidden when the round ends and shown within
		// the next two seconds.
		Assert.False(ui.roundEndPanel.activeSelf);
		Do("wait 2");
		Assert.True(ui.roundEndPanel.activeSelf);
		Assert.Equal(1, FlailRider.Player.Instance.totalRunsPlayed);
		// One destroyed building gives a top score of 1.
		Assert.Equal(1, FlailRider.Player.Instance.topScores[0]);
		// Losing health once the round is over must neither wreck the car nor count a second run.
		g.RemoveHealth(1);
		Do("wait 3");
		Assert.False(g.wrecked);
		Assert.Equal(1, FlailRider.Player.Instance.totalRunsPlayed);
	}

	[Fact]
	public void CrashIntoSolidBuildingWrecks()
	{
		Do("play", "crash Building_Sign");
		// A sign doesn't wreck the car, while the medium building does and ends the round; that
		// building's collider stays enabled because it wasn't destroyed.
		Assert.False(g.wrecked);
		Do("crash Building_Medium");
		Assert.True(g.wrecked);
		Assert.True(g.roundOver);
		Assert.True(car.wreckParticles.isPlaying);
		Assert.True(Find("Building_Medium").boxColl.enabled);
		Assert.Equal("WRECKED!", Reason.text);
		Do("wait 2");
		Assert.True(ui.roundEndPanel.activeSelf);
	}

	[Fact]
	public void FlailDestroysBuilding()
	{
		Building b = Find("Building_Medium"), tree = Find("Building_Tree");
		Do("play", "hit Building_Medium", "hit Building_Tree");
		Assert.True(b.explosion.isPlaying);
		Assert.False(b.boxColl.enabled);
		// Two destroyed buildings give a score of 2, and the percentage label shows a whole
		// number.
		Assert.Equal(2, g.score);
		Assert.Equal("2", ui.textScore.text);
		Assert.Equal("17%", ui.textPercentDestroyed.text);
		Assert.All(b.renderers, r => Assert.Same(Materials.Instance.buildingDestroyed, r.sharedMaterial));
		// A destroyed tree hides its mesh and shows its trunk sprite instead.
		Assert.False(tree.treeMesh.enabled);
		Assert.True(tree.treetrunkSprite.enabled);
	}

	[Fact]
	public void DroppedPickupsAreCollected()
	{
		Only(ItemTypes.Cash);
		Do("play", "hit Building_Sign", "hit Building_Medium");
		Collectable cash = Object.FindObjectOfType<CollectableCash>();
		Do("pickup Cash");
		Assert.Equal(1, FlailRider.Player.Instance.coins);
		// Collected cash goes back to its pool: it is flagged pooled and its parent object is
		// deactivated.
		Assert.True(cash.pooled);
		Assert.False(cash.transform.parent.gameObject.activeSelf);
		Only(ItemTypes.BigCash);
		Do("hit Building_Large", "pickup BigCash");
		// Coins read 6 after one Cash and one BigCash; Cash gave 1 above, so BigCash adds 5.
		Assert.Equal("6", ui.textCoins.text);
		Only(ItemTypes.Clock);
		Do("hit Building_Huge", "wait 10");
		float before = g.time;
		Do("pickup Clock");
		// A clock pickup raises the remaining time by 9.5 seconds, within 0.1.
		Assert.Equal(before + 9.5f, g.time, 0.1f);
		Do("hit Building_Tree", "pickup Clock");
		Assert.Equal(59.5f, g.time, 0.1f);
	}

	[Fact]
	public void SpeedBoostCountsDownAndEnds()
	{
		Only(ItemTypes.Speed);
		Do("play", "hit Building_Sign", "hit Building_Medium", "pickup Speed");
		Assert.True(g.speedMode);
		Assert.True(ui.speedBar.activeSelf);
		// Picking up Speed switches the car to speedModeDrag.
		Assert.Equal(car.speedModeDrag, car.rb.drag);
		float left = g.speedTime;
		Do("wait 1");
		// speedTime falls by one per second, within 0.05.
		Assert.Equal(left - 1, g.speedTime, 0.05f);
		Do("crash Building_Large");
		// In speed mode a crash into a large building destroys it instead of wrecking the car.
		Assert.False(g.wrecked);
		Assert.False(Find("Building_Large").boxColl.enabled);
		Do("wait 4");
		// After 4 more seconds, 5 in all since the pickup, speed mode is over and drag is back at
		// normalDrag.
		Assert.False(g.speedMode);
		Assert.False(ui.speedBar.activeSelf);
		Assert.Equal(car.normalDrag, car.rb.drag);
		MeshRenderer body = g.selectedVehicle.GetComponentInChildren<MeshRenderer>();
		// The body must end visible and with the normal material.
		Assert.True(body.enabled);
		Assert.Same(Materials.Instance.normal, body.sharedMaterial);
	}

	[Fact]
	public void FreezeBigFlailAndLaserStartAndEnd()
	{
		Flail f = s.flail;
		Vector3 scale = f.transform.localScale;
		GameObject laser = f.GetComponentsInChildren<LaserBeam>(true)[0].gameObject;
		AudioSource audio = AudioEffects.Instance.audioSource_POWERUPS;
		Do("play", "hit Building_Sign");
		Only(ItemTypes.Freeze);
		Do("hit Building_Medium", "pickup Freeze");
		// Freeze swaps the ground texture and moves the car to ice drag.
		Assert.Same(g.groundTextureFreeze, g.groundRenderer.material.mainTexture);
		Assert.Equal(car.iceDrag, car.rb.drag);
		Assert.Equal("FREEZE!", ui.textFeedback.text);
		Only(ItemTypes.BigFlail);
		Do("hit Building_Large", "pickup BigFlail");
		// BigFlail multiplies the flail's scale by bigFlailScale; Vector3 == allows an error of
		// 1e-5.
		Assert.True(f.transform.localScale == scale * f.bigFlailScale);
		Only(ItemTypes.Laser);
		Do("hit Building_Huge", "pickup Laser");
		Assert.True(f.laserMode);
		Assert.True(laser.activeSelf);
		Assert.True(audio.isPlaying);
		int score = g.score;
		// With the laser on, a building it touches is destroyed and adds to the score.
		Do("laser Building_Tree");
		Assert.False(Find("Building_Tree").boxColl.enabled);
		Assert.True(g.score > score);
		// Five seconds later all three effects are over: ground texture, drag, flail scale, laser
		// and its sound are back as before.
		Do("wait 5");
		Assert.Same(g.groundTexture, g.groundRenderer.material.mainTexture);
		Assert.Equal(car.normalDrag, car.rb.drag);
		Assert.True(f.transform.localScale == scale);
		Assert.False(f.laserMode);
		Assert.False(laser.activeSelf);
		Assert.False(audio.isPlaying);
	}

	[Fact]
	public void PauseHoldsTimeUntilResumed()
	{
		Do("play", "pause");
		float t = g.time;
		Do("wait 2");
		Assert.True(g.Paused);
		Assert.True(ui.pauseMenu.activeSelf);
		Assert.True(car.rb.isKinematic);
		// While paused the clock is held: two seconds of waiting leave g.time unchanged.
		Assert.Equal(t, g.time);
		Do("resume");
		Assert.False(g.Paused);
		Assert.False(ui.pauseMenu.activeSelf);
		// After resuming the clock runs again, so the time falls below t.
		Assert.True(g.time < t);
		// Back toggles the pause on and off.
		Do("back");
		Assert.True(g.Paused);
		Do("back");
		Assert.False(g.Paused);
		// Losing focus pauses; a second loss keeps the game paused instead of toggling it back.
		Do("focus off", "focus off");
		Assert.True(g.Paused);
	}

	[Fact]
	public void WarpSwapsStagesAndIgnoresBack()
	{
		Stage[] stages = g.terraformer.GetComponentsInChildren<Stage>();
		Transform first = stages[0].GetComponentInChildren<Building>().transform.parent;
		Transform next = stages[1].GetComponentInChildren<Building>().transform.parent;
		// Before play the second stage is warped out, with its buildings' parent flattened to y
		// scale 0.
		Assert.Equal(0f, next.localScale.y);
		Do("play");
		float t = g.time;
		Do("warp");
		// During the warp the game is paused and the clock held, while the first stage is still
		// shrinking.
		Assert.True(g.PausedDuringWarp);
		Assert.Equal(t, g.time);
		Assert.InRange(first.localScale.y, 0.1f, 0.9f);
		// Back during the warp opens no pause; within half a second the warp is over, the first
		// stage flat and the next at full height.
		Do("back", "wait 0.5");
		Assert.False(g.Paused);
		Assert.False(g.PausedDuringWarp);
		Assert.Equal(0f, first.localScale.y);
		Assert.Equal(1f, next.localScale.y);
		// Once the warp is over, back pauses again.
		Do("back");
		Assert.True(g.Paused);
	}

	[Fact]
	public void PlayAgainStartsAFreshRound()
	{
		Only(ItemTypes.Cash);
		Vector3 spawn = s.vehicle.transform.position;
		// The crash ends the round, and again, after the end panel has shown, starts a new one.
		Do("play", "hit Building_Sign", "hit Building_Medium", "crash Building_Large", "wait 2", "again", "wait 1");
		// Every building is whole again, pickups are gone, the clock is back at 60 and the
		// percentage at 0.
		Assert.All(Object.FindObjectsOfType<Building>(), b => Assert.True(b.boxColl.enabled));
		Assert.All(Find("Building_Medium").renderers, r => Assert.Same(Materials.Instance.normal, r.sharedMaterial));
		Assert.Empty(Object.FindObjectsOfType<Collectable>());
		Assert.Equal(60f, g.time);
		Assert.Equal("0%", ui.textPercentDestroyed.text);
		// The car stands on one of the spawn points, and not where it started the first round.
		Assert.Contains(g.spawn, p => p.position == s.vehicle.transform.position);
		Assert.False(spawn == s.vehicle.transform.position);
		Assert.True(ui.menuPanel.activeSelf);
	}

	[Fact]
	public void LanguageToggleTranslatesTextsFontsAndPositions()
	{
		Text play = s.play.GetComponentInChildren<Text>();
		Transform shop = Object.FindObjectOfType<TranslatableButton>().transform;
		RectTransform steering = Object.FindObjectOfType<LocalizedSteeringInfo>().GetComponent<RectTransform>();
		// German changes both the texts and the positions of some labels.
		Do("language de");
		Assert.Equal("SPIELEN", play.text);
		Assert.Equal(12f, play.transform.localPosition.x);
		Assert.Equal("ZEIT UM!", Reason.text);
		Assert.Equal(120f, shop.localPosition.x);
		Assert.Equal(-220f, steering.anchoredPosition.y);
		Do("language ja");
		// Japanese also switches font, font size and line spacing.
		Assert.Equal("プレイ", play.text);
		Assert.Equal("NotoSansJP", play.font.name);
		Assert.Equal(28, play.fontSize);
		Assert.Equal(1.2f, play.lineSpacing);
		Assert.Equal("タイムオーバー！", Reason.text);
		Assert.Equal(40, Reason.fontSize);
		Assert.Equal(110f, shop.localPosition.x);
		Assert.Equal(-210f, steering.anchoredPosition.y);
		Do("play", "pause");
		// Text shown later, such as the pause menu, is translated as well.
		Assert.Equal("一時停止", ui.pauseMenu.transform.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void StoreUnlocksVehiclesAndSendsPurchaseCounts()
	{
		// The only test writing the store's purchases, which last for the whole run.
		VehicleID V(int id) => VehicleSelection.Instance.vehicles.Find(v => v.id == id);
		string[] Events(string log) => log.Split('\n').Where(l => l.StartsWith("[Analytics]")).Select(l => l.Trim()).ToArray();
		// Without payment, buying fails, nothing is unlocked or recorded, and the price is still
		// reported.
		Assert.Contains("Purchase for item id 48 failed", Log("buy 48"));
		Assert.False(V(48).unlocked);
		Assert.Empty(SIS.DBManager.GetAllPurchased());
		Assert.Equal("$0.99", FlailRiderIAP.GetPrice(48));
		SIS.IAPManager.paid = true;
		try
		{
			// Buying 0 first logs that purchase count 1 is not handled; buying 48 then sends one
			// FirstIAP event with runs 0, unlocks the car and selects it.
			Assert.Contains("Purchase Count 1 not handled", Log("buy 0"));
			Assert.Equal(new[] { "[Analytics] FirstIAP vehicle=Car48 runs=0" }, Events(Log("buy 48")));
			Assert.True(V(48).unlocked);
			Assert.Same(V(48), g.selectedVehicle);
			// A prize doesn't unlock 49 by itself; restore then reads the store's records and
			// unlocks it.
			Do("prize 49");
			Assert.False(V(49).unlocked);
			Do("restore");
			Assert.True(V(49).unlocked);
			// Buying 49 sends both SecondIAP and GoldenCarIAP.
			Assert.Equal(new[] { "[Analytics] SecondIAP vehicle=GoldenCar", "[Analytics] GoldenCarIAP runs=0" }, Events(Log("buy 49")));
			// An extra recorded purchase makes the next buy a third-or-later one.
			SIS.DBManager.SetToPurchased("filler");
			Assert.Equal(new[] { "[Analytics] ThirdPlusIAP vehicle=Car0" }, Events(Log("buy 0")));
			Assert.Equal(4, FlailRider.Player.Instance.vehiclesBought);
			// Buying gift, which is not a vehicle, leaves vehiclesBought at 4.
			SIS.IAPManager.PurchaseProduct("gift");
			Assert.Equal(4, FlailRider.Player.Instance.vehiclesBought);
		}
		finally
		{
			// Reset in finally, because the flag is static and would otherwise reach later tests.
			SIS.IAPManager.paid = false;
		}
	}

	[Fact]
	public void IceAndTimeRunningOut()
	{
		PingPongTransform ping = ui.textTime.GetComponent<PingPongTransform>();
		AudioSource tick = AudioEffects.Instance.audioSource_UI;
		Only(ItemTypes.Clock);
		Do("play", "ice on");
		// Ice on and off switch drag between iceDrag and normalDrag.
		Assert.Equal(car.iceDrag, car.rb.drag);
		Do("ice off");
		Assert.Equal(car.normalDrag, car.rb.drag);
		Do("hit Building_Sign", "hit Building_Medium", "wait 50");
		// With under ten seconds left the time label pulses, the tick-tock clip loops and the
		// label moves from x 28 to 48; a clock pickup undoes all three.
		Assert.True(g.time < 10);
		Assert.True(ping.enabled);
		Assert.True(tick.isPlaying && tick.loop);
		Assert.Same(AudioEffects.Instance.aC_ticktock, tick.clip);
		Assert.Equal(48f, ui.textTimeRect.localPosition.x);
		Do("pickup Clock");
		Assert.False(ping.enabled);
		Assert.False(tick.isPlaying);
		Assert.Equal(28f, ui.textTimeRect.localPosition.x);
	}

	[Fact]
	public void ButtonLabelFollowsPressAndFlashButtonSwapsSprites()
	{
		RectTransform label = s.play.GetComponentInChildren<ButtonTextAnimator>().GetComponent<RectTransform>();
		// Each press or release shows after one frame: pressed, the label drops to y 2; released,
		// it returns to 8.
		s.play.OnPointerDown();
		Engine.Frame(Program.FrameTime);
		Assert.Equal(2f, label.anchoredPosition.y);
		s.play.OnPointerUp();
		Engine.Frame(Program.FrameTime);
		Assert.Equal(8f, label.anchoredPosition.y);
		Image gift = s.flashButton.GetComponent<Image>();
		List<Sprite> shown = new List<Sprite> { gift.sprite };
		// shown gets a new entry at each sprite change, so 7 or 8 entries mean 6 or 7 swaps
		// between the two sprites in 60 frames.
		for (int i = 0; i < 60; i++)
		{
			Engine.Frame(Program.FrameTime);
			if (gift.sprite != shown[shown.Count - 1])
				shown.Add(gift.sprite);
		}
		Assert.InRange(shown.Count, 7, 8);
		Assert.All(shown, x => Assert.Contains(x, new[] { s.flashButton.sprite1, s.flashButton.sprite2 }));
	}
}
