/*
 * Runs a round of play. Awake and Start cache the scene singletons, fill the building property
 * table and call Reset, which returns the round time to its default and moves the vehicle to a
 * random spawn. StartGame turns on physics and sets roundStarted, and from then Update counts the
 * timer down and runs speed mode every frame until the timer reaches zero or RemoveHealth wrecks
 * the vehicle. Either ending starts the EndRound coroutine. Both pause modes, the menu pause and
 * the warp pause, stop Update's timer, and while paused the back button is routed to a different
 * handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using FlailRider;

//
// In game manager class
//      - All in game logic
//          - Logic that is being handled: scoring/round timer/environment destruction/vehicle logic
//
public class GameManager : MonoBehaviour 
{
	// Private variables
    private static GameManager instance;
	/// <summary>
	/// Singletons cached in Awake. Every later method uses these fields, so they must be assigned
	/// before Start calls Reset.
	/// </summary>
	private FlailRider.Player player;
	private UI ui;
	private VehicleMovement vehicle;
    private FlailRiderAnalytics analytics;
    private AudioEffects audioFx;
    private Screenshotter screenshotter;
    private Music music;
    private Materials materials;

	// Public variables
	public VehicleID selectedVehicle;
	public int score;
	public int topScore;
	public int cash;
	public int health;
    public Transform[] spawn;
    /// <summary>
    /// Index of the previous spawn point. Awake sets it to 8, so the first Reset can use any index
    /// unless spawn has more than 8 entries.
    /// </summary>
    int lastSpawn;
	[HideInInspector]
	public bool timeRunningOutSoundPlaying;
	/// <summary>
	/// speedTime is the seconds of speed mode left, capped at 10 by SpeedMode. speedTimeRounded is
	/// the same value kept to one decimal place for the speed bar.
	/// </summary>
	public float speedTime, speedTimeRounded;
    /// <summary>
    /// Once time drops below this many seconds, GameTime starts the tick-tock loop and the
    /// time-text animation.
    /// </summary>
    public const float timeRunningOutPoint = 10f;
	public bool speedMusicPaused;
	public float speedTimeFlashInterval = 0.1f;
	public PingPongTransform vehicleModelPingPong;
	public Vector3 startingPosition;
	public GameObject _DestroyableEnvironmentParent;
	
	// Public bool values
	public bool roundStarted;
	public bool roundOver;
	public bool wrecked;
	public bool speedMode;
	public bool timeTextRepositioned;
	private bool paused;
	private bool pausedDuringWarp;

    public bool resetting;

    public Terraformer terraformer;
    public MeshRenderer groundRenderer;
    public Texture groundTextureFreeze;
    public Texture groundTexture;
    public Material[] mats;


    // Properties

    public Dictionary<string, BuildingProperty> buildingProperties;

    /// <summary>
    /// Seconds left in the round. GameTime counts it down, AddTime raises it up to 60, and
    /// ResetTimeCounting eases it back to defaultRoundTime.
    /// </summary>
    public float time
    {
        get;
        private set;
    }

    public float timeRounded
    {
        get;
        private set;
    }

    /// <summary>
    /// Seconds of active play, counted only while the round is not over. StartGame sets it to zero,
    /// and EndRound hands it to analytics.
    /// </summary>
    public float roundDuration
    {
        get;
        private set;
    }

    /// <summary>
    /// Target value of ResetTimeCounting. AddTime caps time at a literal 60, not at this field.
    /// </summary>
    public float defaultRoundTime = 60f;

	#region -- Start/Update --

    /// <summary>
    /// Order matters here. audioFx must be cached before SetupBuildingProperties, which reads its
    /// explosion clips. The terraformer is looked up in the scene if it was not assigned in the
    /// Inspector. firstRun is set to true so that the first Reset uses the startup transition and
    /// skips disabling the UI.
    /// </summary>
    void Awake()
	{
		player = Player.Instance;
		ui = UI.Instance;
		analytics = FlailRiderAnalytics.Instance;
		vehicle = VehicleMovement.Instance;
		audioFx = AudioEffects.Instance;

        screenshotter = Screenshotter.Instance;

        music = Music.Instance;
        materials = Materials.Instance;

        if (terraformer == null)
        {
            terraformer = FindObjectOfType<Terraformer>();
        }

        terraformer.Setup();

        lastSpawn = 8;
        SetupBuildingProperties();

        firstRun = true;

        VehicleMovement.Instance.Setup();

        vehicle.FlailSetup();

        
	}

	/// <summary>
	/// Starts the city background music only if the normal track is not already playing. It then
	/// sets up vehicle selection and the laser before Reset places the vehicle for the first round.
	/// </summary>
	void Start()
	{
        if (!Music.Instance.bgm_normal.isPlaying)
        {
            Music.Instance.bgm_normal.clip = Music.Instance.bgmCity;
            Music.Instance.bgm_normal.Play();
        }
        
        VehicleSelection.Instance.Setup();
        LaserBeam.Instance.SetLaserStartPoint();
        Reset();
            
        Application.backgroundLoadingPriority = ThreadPriority.Low;


	}

	#endregion

    /// <summary>
    /// Builds the lookup table of score, shake, pause effect, drop flags, speed-time bonus and
    /// explosion sound, keyed by building type name. Dictionary.Add throws on a repeated key, so
    /// each name may appear only once.
    /// </summary>
    void SetupBuildingProperties()
    { 
        buildingProperties = new Dictionary<string, BuildingProperty>();
        // Create Building Properties for each building/foliage type
        BuildingProperty Building_SignSmall = new BuildingProperty();
        Building_SignSmall.SetScore(1);
        Building_SignSmall.SetShake(false, 0.25f, 0.1f);
        Building_SignSmall.canBeDestroyedByCar = true;
        Building_SignSmall.canDropCash = true;
        Building_SignSmall.speedTimeBonus = 0.01f;
        Building_SignSmall.explosionSound = audioFx.explosionSmall;
        buildingProperties.Add("Building_SignSmall", Building_SignSmall);
        // - - - - 
        BuildingProperty Building_Sign = new BuildingProperty();
        Building_Sign.SetScore(1);
        Building_Sign.SetShake(false, 0.25f, 0.25f);
        Building_Sign.canBeDestroyedByCar = true;
        Building_Sign.canDropSpeed = true;
        Building_Sign.canDropClock = true;
        Building_Sign.speedTimeBonus = 0.05f;
        Building_Sign.explosionSound = audioFx.explosionSmall;
        buildingProperties.Add("Building_Sign", Building_Sign);
        // - - - -
        BuildingProperty Building_Medium = new BuildingProperty();
        Building_Medium.SetScore(1);
        Building_Medium.SetShake(true, 0.45f, 0.65f);
        Building_Medium.SetPauseEffect(true, 0.05f);
        Building_Medium.canBeDestroyedByCar = false;
        Building_Medium.canDropCash = true;
        Building_Medium.canDropSpeed = true;
        Building_Medium.canDropClock = true;
        Building_Medium.canDropSpecial = true;
        Building_Medium.speedTimeBonus = 0.15f;
        Building_Medium.explosionSound = audioFx.explosionMedium;
        buildingProperties.Add("Building_Medium", Building_Medium);
        // - - - - 
        BuildingProperty Building_Large = new BuildingProperty();
        Building_Large.SetScore(1);
        Building_Large.SetShake(true, 0.45f, 0.65f);
        Building_Large.SetPauseEffect(true, 0.05f);
        Building_Large.canBeDestroyedByCar = false;
        Building_Large.canDropCash = true;
        Building_Large.canDropSpeed = true;
        Building_Large.canDropClock = true;
        Building_Large.canDropSpecial = true;
        Building_Large.speedTimeBonus = 0.18f;
        Building_Large.explosionSound = audioFx.explosionMedium;
        buildingProperties.Add("Building_Large", Building_Large);
        // - - - - 
        BuildingProperty Building_Huge = new BuildingProperty();
        Building_Huge.SetScore(1);
        Building_Huge.SetShake(true, 0.45f, 0.85f);
        Building_Huge.SetPauseEffect(true, 0.05f);
        Building_Huge.canBeDestroyedByCar = false;
        Building_Huge.canDropSpeed = true;
        Building_Huge.canDropCash = true;
        Building_Huge.canDropClock = true;
        Building_Huge.canDropSpecial = true;
        Building_Huge.speedTimeBonus = 0.25f;
        Building_Huge.explosionSound = audioFx.explosionBig;
        buildingProperties.Add("Building_Huge", Building_Huge);
        // - - - - 
        BuildingProperty Building_Factory = new BuildingProperty();
        Building_Factory.SetScore(1);
        Building_Factory.SetShake(true, 0.45f, 0.75f);
        Building_Factory.SetPauseEffect(true, 0.05f);
        Building_Factory.canBeDestroyedByCar = false;
        Building_Factory.canDropCash = true;
        Building_Factory.canDropSpeed = true;
        Building_Factory.canDropSpecial = true;
        Building_Factory.speedTimeBonus = 0.17f;
        Building_Factory.explosionSound = audioFx.explosionBig;
        buildingProperties.Add("Building_Factory", Building_Factory);

        // - - - -
        // - - - - 
        BuildingProperty Building_FactoryContainer = new BuildingProperty();
        Building_FactoryContainer.SetScore(1);
        Building_FactoryContainer.SetShake(true, 0.2f, 0.3f);
        Building_FactoryContainer.SetPauseEffect(true, 0.015f);
        Building_FactoryContainer.canBeDestroyedByCar = false;
        Building_FactoryContainer.canDropCash = true;
        Building_FactoryContainer.speedTimeBonus = 0.1f;
        Building_FactoryContainer.explosionSound = audioFx.explosionSmall;
        buildingProperties.Add("Building_FactoryContainer", Building_FactoryContainer); 
        // - - - -
        // - - - -
        BuildingProperty Building_FactoryPipe = new BuildingProperty();
        Building_FactoryPipe.SetScore(1);
        Building_FactoryPipe.SetShake(false, 0.2f, 0.4f);
        Building_FactoryPipe.SetPauseEffect(true, 0.02f);
        Building_FactoryPipe.canBeDestroyedByCar = false;
        Building_FactoryPipe.canDropCash = true;
        Building_FactoryPipe.speedTimeBonus = 0.15f;
        Building_FactoryPipe.explosionSound = audioFx.explosionMedium;
        buildingProperties.Add("Building_FactoryPipe", Building_FactoryPipe);
        // - - - -
        BuildingProperty Building_ParkBench = new BuildingProperty();
        Building_ParkBench.SetScore(1);
        Building_ParkBench.SetShake(false, 0.2f, 0.1f);
        Building_ParkBench.canBeDestroyedByCar = true;
        Building_ParkBench.speedTimeBonus = 0.1f;
        Building_ParkBench.explosionSound = audioFx.explosionSmall;
        buildingProperties.Add("Building_ParkBench", Building_ParkBench);
        // - - - -
        BuildingProperty Building_Streetlamp = new BuildingProperty();
        Building_Streetlamp.SetScore(1);
        Building_Streetlamp.SetShake(false, 0.2f, 0.1f);
        Building_Streetlamp.canBeDestroyedByCar = true;
        Building_Streetlamp.speedTimeBonus = 0.1f;
        Building_Streetlamp.explosionSound = audioFx.explosionSmall;
        buildingProperties.Add("Building_Streetlamp", Building_Streetlamp);
        // - - - -
        BuildingProperty Building_Tree = new BuildingProperty();
        Building_Tree.SetScore(1);
        Building_Tree.SetShake(false, 0.1f, 0.05f);
        Building_Tree.canBeDestroyedByCar = true;
        Building_Tree.canDropClock = true;
        Building_Tree.speedTimeBonus = 0.1f;
        Building_Tree.explosionSound = audioFx.explosionTree;
        buildingProperties.Add("Building_Tree", Building_Tree);
        // - - - -
        BuildingProperty Building_Waterpost = new BuildingProperty();
        Building_Waterpost.SetScore(1);
        Building_Waterpost.SetShake(false, 0.25f, 0.1f);
        Building_Waterpost.canBeDestroyedByCar = true;
        Building_Waterpost.speedTimeBonus = 0.1f;
        Building_Waterpost.explosionSound = audioFx.explosionSmall;
        buildingProperties.Add("Building_Waterpost", Building_Waterpost);
    
    }


    #region -- Round Start/End & core logic + Testing/Player Prefs --

    /// <summary>
    /// The timer and speed mode advance only while a round runs and neither pause flag is set.
    /// </summary>
    void Update()
	{
		if (roundStarted && !paused && !pausedDuringWarp)
		{
			GameTime();
			if (speedMode)
			{
				SpeedMode();
			}
			// Mathf.Round sends halves to the even integer, so the round ends once time reaches
			// 0.5: for example, 0.5 rounds to 0. EndRound sets roundOver before its first yield,
			// and that runs inside StartCoroutine, so the next frame does not start a second
			// EndRound.
			if (timeRounded <= 0 && !roundOver)
			{
                StartCoroutine(EndRound(RoundEndReasons.TimeOver));
			}


		}
    }

	void TestAccountData()
	{}

	void LoadPlayerPrefs()
	{}

	#endregion

    #region -- Time/TimeText Animation Handling/Speed Mode --

    private void GameTime()
	{
		// Time freezes once the round is over, so the round-end screens show the time left.
		if (!roundOver)
		{
			time -= Time.deltaTime;
            timeRounded = Mathf.Round(this.time);
            this.roundDuration += Time.deltaTime;

			// timeRunningOutSoundPlaying makes the start and stop branches run once for each
			// crossing of the threshold. For example, AddTime lifting time from 8 to 13 stops the
			// ticking and moves the text back to x 28.
			if(time < timeRunningOutPoint)
			{
				if(!timeRunningOutSoundPlaying)
				{
					timeRunningOutSoundPlaying = true;
                    ui.AnimateTimeText();
                    audioFx.LoopUIAudio(audioFx.aC_ticktock);
					ui.textTimeRect.localPosition = new Vector3 (48f, ui.textTimeRect.localPosition.y, ui.textTimeRect.localPosition.z);
				}
			}
			else
			{
				if(timeRunningOutSoundPlaying)
				{
                    StopTickTockSnd();
					ui.textTimeRect.localPosition = new Vector3 (28, ui.textTimeRect.localPosition.y, ui.textTimeRect.localPosition.z);
				}
			}
		}
	}

	/// <summary>
	/// Used when the time rises above the threshold again. The looping UI audio source is stopped,
	/// not only unlooped, so the ticking ends at once.
	/// </summary>
	public void StopTickTockSnd()
	{
		timeRunningOutSoundPlaying = false;
        ui.StopAnimatingTimeText();
		audioFx.audioSource_UI.loop = false;
		audioFx.audioSource_UI.Stop();
	}

	private float speedTimeInterval;
    public bool whiteMode;
    private bool white;

    /// <summary>
    /// Each call clamps the remaining speed time to 10, toggles the vehicle's flash every
    /// speedTimeFlashInterval seconds, updates the rounded value and then subtracts the frame time.
    /// </summary>
    public void SpeedMode()
	{
		if(speedTime > 10f)
		{
			speedTime = 10f;
		}

		if(speedTime > 0)
		{
			speedTimeInterval += Time.deltaTime;
			if(speedTimeInterval > speedTimeFlashInterval)
			{
				speedTimeInterval = 0f;
                // whiteMode flashes by swapping between the speed-flash and normal materials.
                // Otherwise the vehicle's visibility is toggled on and off.
                if (whiteMode)
                {
                    white = !white;
                    selectedVehicle.SetMaterial(white ? materials.vehicleSpeedFlash : materials.normal);
                }
                else
                {
                    selectedVehicle.ToggleVisibility();
                }
			}

			// The value is rounded before the frame's decrement. For example, a speedTime of 3.46
			// gives 34.6, which rounds to 35, shown as 3.5.
			speedTimeRounded = Mathf.Round(speedTime * 10f) / 10f; //1 decimal point percentage
			speedTime -= Time.deltaTime;
            ui.HandleSpeedBar();
        }

		if(speedTime <= 0)
		{
            StopSpeedMode();
		}
	}

	/// <summary>
	/// Restores full visibility and the normal material, because the flashing may have stopped on a
	/// hidden or white frame. It also zeroes the speed counters. Reset calls it with
	/// speedMusicPaused set to false, so the power-up music is stopped, not paused.
	/// </summary>
	public void StopSpeedMode()
	{
		speedMode = false;
        vehicle.StopSpeedModeParticles();
        selectedVehicle.SetVisibility(true);
        selectedVehicle.SetMaterial(materials.normal);
		speedTimeInterval = 0f;
		speedTime = 0f;
		speedTimeRounded = 0f;
        ui.HandleSpeedBar();

		if(speedMusicPaused)
		{
			music.PauseBGMPowerup();
		}
		if(!speedMusicPaused)
		{
			music.StopBGMPowerup();
		}
		music.UnPauseBGM();
		vehicle.StopSpeedMode();
        ui.HideSpeedBar();
        vehicleModelPingPong.StopSpeedModeScaling();
	}

    #endregion


    #region -- Flip Board/Device Orientation Check + PauseGame --

    /// <summary>
    /// Losing focus pauses only an active, unfinished round that is not already paused. PauseGame
    /// toggles, so calling it while paused would resume the game instead.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus && roundStarted && !roundOver && !paused)
        {
            PauseGame();
        }
    }

	/// <summary>
	/// Toggles the pause. While paused, the back button resumes from the pause menu; on resume, it
	/// is pointed back at PauseGame. The tick-tock loop is stopped on pause and restarted on resume
	/// only if it was running.
	/// </summary>
	public void PauseGame()
	{
        paused = !paused;

        if (paused)
        {
            BackButtonHandler.SetEvent(ui.ResumeGameFromPauseMenu);

            music.LowPassFilterON();

            terraformer.Pause();
            vehicle.OnPauseGame();

            if (timeRunningOutSoundPlaying)
            {
                audioFx.audioSource_UI.loop = false;
                audioFx.audioSource_UI.Stop();
            }

            ui.DisplayPauseMenu();
        }
        else
        {
            music.LowPassFilterOFF();

            vehicle.OnResumeGame();
            terraformer.Resume();
            ui.HidePauseMenu();

            ui.imgFlailTiledBG.enabled = false;
            if (timeRunningOutSoundPlaying)
            {
                audioFx.audioSource_UI.loop = true;
                audioFx.audioSource_UI.Play();
            }

            BackButtonHandler.SetEvent(PauseGame);
        }
    }

    /// <summary>
    /// A separate flag from the menu pause, so the two pauses do not clear each other. The
    /// back-button events are cleared during a warp, so back does nothing until the warp ends.
    /// </summary>
    public void PauseGameDuringWarp(bool pause)
    {
        pausedDuringWarp = pause;

        if (pausedDuringWarp)
        {
            BackButtonHandler.ClearEvents();
            terraformer.Pause();
            vehicle.OnPauseGame();
        }

        if (!pausedDuringWarp)
        {
            BackButtonHandler.SetEvent(PauseGame);
            vehicle.OnResumeGame();
            terraformer.Resume();
        }
    }

    public bool Paused
    {
        get
        {
            return paused;
        }
    }

    public bool PausedDuringWarp
    {
        get
        {
            return pausedDuringWarp;
        }
    }

    #endregion

    #region -- StartGame --

    /// <summary>
    /// Does nothing while an advertisement is showing. It hands the vehicle and ball to physics,
    /// gives every chain link a drag of 0.5, and clears firstRun so that later Resets use the
    /// between-rounds transition.
    /// </summary>
    public void StartGame()
	{
        if (Advertisement.isShowing)
        {
            return;
        }

        music.LowPassFilterOFF();

        BackButtonHandler.SetEvent(PauseGame);
        CameraInGame.Instance.cameraCanFollow = true;
        roundOver = false;
        vehicle.rb.isKinematic = false;
        vehicle.SetBallKinematic(false);
        selectedVehicle.SetSpecialFX(true);
        for (int i = 0; i < vehicle.flailChainRB.Length; i++)
        {
            vehicle.flailChainRB[i].drag = 0.5f;
        }
        vehicle.dustParticles.Play();
        roundStarted = true;
        firstRun = false;
        roundDuration = 0f;
        analytics.roundData.usedVehicle = selectedVehicle.name;
        ui.DoOnRoundStart();
    }
    #endregion

    #region -- Reset Level --

    [HideInInspector]
    public bool firstRun { get; private set; }

    /// <summary>
    /// Returns the game to its pre-round state: it clears the round flags and score, sets health to
    /// 1, eases time back to the default and moves the vehicle and camera to a new spawn. Calling
    /// StopSpeedMode here also undoes any leftover speed flash.
    /// </summary>
    public void Reset()
	{
        resetting = true;

        if (RateFlailRider.Instance.asking)
        {
            Debug.Log("Skipped");
            RateFlailRider.Instance.SkippedRateUs();
        }
        else
        {
            Debug.Log("Rated/wasn't asking");
        }

        analytics.roundData.Reset();
        CameraInGame.Instance.cameraCanFollow = false;

        if (!firstRun)
        {
            ui.DisableUIDuringReset();
        }

        wrecked = false;
        roundStarted = false;

        // Supply Drops Warp
        Warp[] warps = FindObjectsOfType<Warp>();
        for (int i = 0; i < warps.Length; i++)
        {
            warps[i].Reset();
        }

        score = 0;
		health = 1;
        // ResetTimeCounting runs its first step inside StartCoroutine, so time has only moved
        // slightly when the UpdateTime call below runs.
        ResetTime(true);
        ui.UpdateScore(score);
        ui.UpdateTime(time);
        ui.UpdatePercentDestroyed(0);

        // Randomize positionings
        int r = Random.Range(0, spawn.Length);
        while (r == lastSpawn)
        {
            r = Random.Range(0, spawn.Length);
        }
        lastSpawn = r;


        // Small stuff
        ItemDropManager.Instance.Reset(false);
        vehicle.Reset(r);
        VehicleCollisions.Instance.Reset();

        speedMusicPaused = false;
        StopSpeedMode();

        Flail.Instance.Reset();

        // Camera Reset
        CameraInGame.Instance.ResetCamera(r);

        // Stops the terraformer's running coroutines before its own Reset, so nothing from the
        // last round keeps changing the terrain.
        terraformer.StopAllCoroutines();

        terraformer.Reset();

        StopExplosionParticles();

        if (!firstRun)
        {
            ui.ScaleTransitionImgAfterResetIsDone();
            audioFx.PlayEngineStart();
        }
        else
        {
            ui.ScaleTransitionImageDownAfterStartup();
            audioFx.PlayEngineStart();
        }
        


        screenshotter.Clear();

        music.LowPassFilterOFF();

        WarpPointer.Instance.Deactivate();

        ui.frLogoFlailCanRotate = true;

        
    }

    #endregion

    #region -- EndRound/ResetTimeCounting --

    /// <summary>
    /// roundOver is set before the first yield, so Update and RemoveHealth do not start this
    /// coroutine twice. The screenshot is taken before the in-game UI is hidden. Player data and
    /// analytics are updated only after the end reason has been shown.
    /// </summary>
    private IEnumerator EndRound(RoundEndReasons reason)
    {
        BackButtonHandler.ClearEvents();

        this.roundOver = true;

        selectedVehicle.SetSpecialFX(false);
        WarpPointer.Instance.Deactivate();

        ui.UpdateRoundEndScreenshotUIElements(score, player.topScores[selectedVehicle.vehicleClass], selectedVehicle.vehicleClass);
        screenshotter.Grab(Screenshotter.Canvases.RoundEnd);

        yield return StartCoroutine(ui.HideInGameUIElements());

        if (Flail.Instance.laserMode)
        {
            audioFx.audioSource_POWERUPS.loop = false;
            audioFx.audioSource_POWERUPS.Stop();
        }

        switch (reason)
        {
            case RoundEndReasons.Wrecked:
                Wrecked();
                break;
            case RoundEndReasons.TimeOver:
                TimeOver();
                break;
        }

        yield return StartCoroutine(ui.DisplayEndReason(2f));

        player.UpdateDataOnRoundEnd();
        analytics.roundData.duration = roundDuration;
        analytics.OnRoundEnd();
    }

    /// <summary>
    /// Repeats the tick-tock cleanup from StopTickTockSnd inline, but only if the loop is running.
    /// </summary>
    private void Wrecked()
    {
        wrecked = true;
        vehicle.WreckVehicle();

        if (timeRunningOutSoundPlaying)
        {
            timeRunningOutSoundPlaying = false;
            ui.StopAnimatingTimeText();
            audioFx.audioSource_UI.loop = false;
            audioFx.audioSource_UI.Stop();
        }
    }

    private void TimeOver()
    {
        audioFx.audioSource_UI.Stop();
        audioFx.audioSource_UI.loop = false;
        audioFx.PlayPowerupAudio(audioFx.aC_timeOver);
        vehicle.EndInBorderFlash();
        vehicle.dustParticles.Clear();
        ScreenShake.Instance.WreckShake(0.6f, 0.3f);
        vehicle.TimeOver();
        // Clamps the remainder left when the rounded time reached 0, half a second at most, to 0 for display.
        time = 0f;
    }

    /// <summary>
    /// Every object tagged Particles_Explosion must have a ParticleSystem, or the GetComponent call
    /// returns null and Clear throws.
    /// </summary>
    private void StopExplosionParticles()
    {
        GameObject[] exPars = GameObject.FindGameObjectsWithTag("Particles_Explosion");
        // Sets all playing particles to clear
        for (int i = 0; i < exPars.Length; i++)
        {
            exPars[i].transform.GetComponent<ParticleSystem>().Clear();
        }
    }

    #endregion

    #region -- ScoreTime/MoneyCounting --

    public void AddScore(int scoreAmount)
	{
		score += scoreAmount;
		ui.UpdateScore(score);
	}

	public void AddCoins(int amount)
	{
        player.AddCoins(amount);
	}

    /// <summary>
    /// The result is capped at 60 seconds. For example, time 55 plus 10 gives 65, which is capped
    /// to 60, so timeRounded is 60.
    /// </summary>
    public void AddTime(float value)
    {
        time += value;

        if (time > 60f)
        {
            time = 60f;
        }

        timeRounded = Mathf.Round(time);

        ui.UpdateTime(time);
    }

    /// <summary>
    /// With forceReset false, the easing runs only when time is below the default, so it never
    /// lowers a higher time.
    /// </summary>
    public void ResetTime(bool forceReset)
    {
        if (forceReset)
        {
            StartCoroutine(ResetTimeCounting());
        }
        else
        {
            if (time < defaultRoundTime)
            {
                StartCoroutine(ResetTimeCounting());
            }
        }
    }

    /// <summary>
    /// Eases time from its current value to defaultRoundTime over about one second of frame time.
    /// For example, with startTime 20, time is 40 after 0.5 seconds. The time text also returns to
    /// its normal x position of 28.
    /// </summary>
    private IEnumerator ResetTimeCounting()
    {
        timeTextRepositioned = false;
        ui.textTimeRect.localPosition = new Vector3(28f, ui.textTimeRect.localPosition.y, ui.textTimeRect.localPosition.z);
        float t = 0f;
        float startTime = time;
        while (t < 1f)
        {
            t += Time.deltaTime;
            if (t > 1f)
            {
                t = 1f;
            }
            time = Mathf.Lerp(startTime, defaultRoundTime,t);
            timeRounded = Mathf.Round(time);
            yield return null;
        }
    }



    /// <summary>
    /// Disables the pause button on any hit; a wreck ends the round once, guarded by the roundOver
    /// flag.
    /// </summary>
    public void RemoveHealth(int healthAmount)
	{
        ui.pauseBtnImage.raycastTarget = false;
        ui.pauseBtnImage.enabled = false;
		// Reset sets health to 1, so any hit of 1 or more ends the round.
		health -= healthAmount;
		if(!roundOver && health <=0)
		{
            StartCoroutine(EndRound(RoundEndReasons.Wrecked));
		}
    }

    #endregion
    /// <summary>
    /// Finds the scene's GameManager on first use and caches it. The result is null if the scene
    /// has none.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }
    }

}
