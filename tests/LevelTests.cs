using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest {
	/// <summary>
	/// Filled by CityStops: index 0 to 2 holds the stops tagged Stop_1 to Stop_3, and outs holds
	/// the matching PssngerOut objects.
	/// </summary>
	CityBusStop[] stops = new CityBusStop[3];
	GameObject[] outs = new GameObject[3];

	/// <summary>
	/// The level's canvas and ads, with the timer and coins icon shown.
	/// </summary>
	static GameOverAndCompleteHandler Level () {
		// A non-empty id is needed because the ads stub loads only such ids, and the tests expect
		// interstitial.shown after pause and game over.
		Make<GoogleMobileAdsScript> ("Ads").interstitialID = "interstitial";
		GameOverAndCompleteHandler h = Make<GameOverAndCompleteHandler> ("Canvas");
		h.GameOver = Program.Child ("GameOver", h.gameObject, false);
		h.PausePanel = Program.Child ("Pause", h.gameObject, false);
		h.LevelComplete = Program.Child ("LevelComplete", h.gameObject, false);
		h.timer = Program.Child ("Timer", h.gameObject, true);
		h.coins_icon = Program.Child ("CoinsIcon", h.gameObject, true);
		// One frame wakes and starts everything made so far, so Instance fields set in Awake exist
		// before a test calls the handler.
		Run (0.1f);
		return h;
	}

	/// <summary>
	/// Stop_1 shown, Stop_2 and Stop_3 hidden, each with the others and the passengers going out wired.
	/// </summary>
	void CityStops () {
		for (int i = 0; i < 3; i++) {
			stops[i] = Make<CityBusStop> ("Stop" + (i + 1));
			stops[i].gameObject.tag = "Stop_" + (i + 1);
			// Only Stop_1 is active, so only it gets frames; the tests expect each finished stop
			// to hide itself and show the next.
			stops[i].gameObject.SetActive (i == 0);
			outs[i] = new GameObject ("Out" + (i + 1));
			outs[i].SetActive (false);
		}
		// Every stop gets all three stops and outs, so whichever one is active can hand over to
		// the next.
		foreach (CityBusStop s in stops) {
			s.Stop_1 = stops[0].gameObject;
			s.Stop_2 = stops[1].gameObject;
			s.Stop_3 = stops[2].gameObject;
			s.PssngerOut1 = outs[0];
			s.PssngerOut2 = outs[1];
			s.PssngerOut3 = outs[2];
		}
	}

	static TPassengers MakeTPassengers (bool boarding, Vector3 position) {
		TPassengers p = Make<TPassengers> ("Passenger");
		// The Animator is needed because the tests read its state.
		p.gameObject.AddComponent<Animator> ();
		p.In = boarding;
		p.transform.position = position;
		return p;
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresIt () {
		// With the steering control chosen, pause is expected to clear steeringWheelControl and
		// resume to set it again.
		PlayerPrefs.SetString ("control", "steering");
		Bus ();
		GameOverAndCompleteHandler h = Level ();
		h.PausePanelFunc ();
		Assert.Equal (0, Time.timeScale);
		Assert.True (h.PausePanel.activeSelf);
		Assert.False (h.timer.activeSelf || h.coins_icon.activeSelf);
		Assert.Equal (0, AudioListener.volume);
		Assert.False (RCCCarControllerV2.Instance.steeringWheelControl);
		Assert.True (GoogleMobileAdsScript.Instance.interstitial.shown);
		h.Resume ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (h.PausePanel.activeSelf);
		Assert.True (h.timer.activeSelf && h.coins_icon.activeSelf);
		Assert.Equal (1, AudioListener.volume);
		Assert.True (RCCCarControllerV2.Instance.steeringWheelControl);
	}

	[Fact]
	public void ResumeKeepsTheTimerHiddenFromLevel16AndTheVolumeMuted () {
		// From level 16 on, resume must leave the timer hidden, and a muted game must stay at
		// volume 0.
		PlayerPrefs.SetInt ("Level", 16);
		CanvasPanelHandler.mute = true;
		GameOverAndCompleteHandler h = Level ();
		h.PausePanelFunc ();
		h.Resume ();
		Assert.False (h.timer.activeSelf);
		Assert.True (h.coins_icon.activeSelf);
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void OnlyABusHittingBusDestroyEndsTheGame () {
		GameOverAndCompleteHandler h = Level ();
		BusDestroy wall = Make<BusDestroy> ();
		// A collision with an object not tagged Bus leaves the game running; Bus () below makes
		// the tagged one.
		wall.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Car") });
		Assert.False (h.GameOver.activeSelf);
		Assert.Equal (1, Time.timeScale);
		wall.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = Bus ().gameObject });
		Assert.True (h.GameOver.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.True (GoogleMobileAdsScript.Instance.interstitial.shown);
	}

	/// <summary>
	/// With (2, 2, 3), level 2 is the newest unlocked, so finishing it raises BussLevelCompleted to
	/// 3; with (1, 3, 3), an older level leaves 3 unchanged.
	/// </summary>
	[Theory]
	[InlineData (2, 2, 3)]
	[InlineData (1, 3, 3)]
	public void StandingAtACityStopCompletesTheLevelAndUnlocksOnlyAfterTheNewest (int level, int unlocked, int after) {
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("BussLevelCompleted", unlocked);
		Collider bus = Bus ();
		GameOverAndCompleteHandler h = Level ();
		LevelComplete end = Make<LevelComplete> ();
		end.timer = h.timer;
		// The console is captured for one frame to check that the unlocked count is printed at
		// start.
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter printed = new System.IO.StringWriter ();
		System.Console.SetOut (printed);
		Run (0.1f);
		System.Console.SetOut (console);
		Assert.Contains ("BussLevelCompleted: " + unlocked, printed.ToString ());
		Make<CityBusStop> ().gameObject.SendMessage ("OnTriggerStay", bus);
		RCCCarControllerV2.Instance.speed = 1;
		end.gameObject.SendMessage ("OnTriggerStay", bus);
		// The timer hides at once on the stay at the end trigger.
		Assert.False (h.timer.activeSelf);
		// The stay came at about 0.2 s; 119 frames later the panel is still hidden and two frames
		// after that it shows, so it appears 11.9 to 12.1 seconds after the stay.
		Run (11.9f);
		Assert.False (h.LevelComplete.activeSelf);
		Run (0.2f);
		Assert.True (h.LevelComplete.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (after, PlayerPrefs.GetInt ("BussLevelCompleted"));
	}

	[Fact]
	public void RestartReloadsTheLevelAndMenuButtonsPickThePanel () {
		int fills = 0;
		// The stub fills a scene at once on LoadScene, so fills is 1 here and Restart's reload
		// brings it to 2.
		SceneManager.Register ("Level2", () => fills++);
		SceneManager.LoadScene ("Level2");
		ButtonScript b = Make<ButtonScript> ();
		Time.timeScale = 0;
		b.Restart ();
		Assert.Equal (2, fills);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Level2", SceneManager.GetActiveScene ().name);
		b.Next ();
		Assert.True (CanvasPanelHandler.levelPanelOn);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		// The frame lets CanvasPanelHandler in the refilled MainMenu scene run its Start before
		// the panel is checked.
		b.MainMenu ();
		Run (0.1f);
		Assert.True (CanvasPanelHandler.Instance.MainMenu.activeSelf);
	}

	[Fact]
	public void StartingStopHoldsTheBusEightSecondsAndLeavingReleasesIt () {
		Collider bus = Bus ();
		BusStop stop = Make<BusStop> ("Start");
		stop.gameObject.AddComponent<ParticleSystem> ();
		// An empty array means the stop has no passengers to drop.
		stop.PassengerObj = new GameObject[0];
		stop.StartingPoint = true;
		Run (0.1f);
		RCCCarControllerV2 car = RCCCarControllerV2.Instance;
		// After the 0.1 s start frame, 75 frames of stays leave the bus braked and 7 more release
		// it, so the hold ends between 7.5 and 8.2 seconds.
		stop.gameObject.SendMessage ("OnTriggerEnter", bus);
		Run (7.5f, stop, "OnTriggerStay", bus);
		Assert.True (car.Brake && BusStop.BusIsOnStop);
		Assert.Equal (1, car.handbrakeInput);
		Run (0.7f, stop, "OnTriggerStay", bus);
		Assert.False (car.Brake);
		Assert.Equal (0, car.handbrakeInput);

		// Entering again brakes at once, and leaving releases both the brake and BusIsOnStop
		// without waiting.
		stop.gameObject.SendMessage ("OnTriggerEnter", bus);
		Assert.True (car.Brake);
		stop.gameObject.SendMessage ("OnTriggerExit", bus);
		Assert.False (car.Brake || BusStop.BusIsOnStop);
	}

	[Fact]
	public void StopsLeaveTheBrakeAloneForCollidersOtherThanTheBus () {
		Collider bus = Bus ();
		Collider car = Make<Collider> ("Car");
		BusStop stop = Make<BusStop> ("Stop");
		BusStop start = Make<BusStop> ("Start");
		foreach (BusStop s in new[] { stop, start }) {
			s.gameObject.AddComponent<ParticleSystem> ();
			s.PassengerObj = new GameObject[0];
		}
		start.StartingPoint = true;
		Run (0.1f);
		// A car at an ordinary stop leaves the brake off; once the bus has braked at that stop, a
		// car at the starting point does not release it.
		stop.gameObject.SendMessage ("OnTriggerStay", car);
		Assert.False (RCCCarControllerV2.Instance.Brake);
		stop.gameObject.SendMessage ("OnTriggerStay", bus);
		start.gameObject.SendMessage ("OnTriggerStay", car);
		Assert.True (RCCCarControllerV2.Instance.Brake);
	}

	[Theory]
	[InlineData (2, 3)]
	[InlineData (7, 2)]
	public void StoppedBusDropsPassengersWhoWalkToTheTerminal (int level, int passengers) {
		// Level 2 is expected to drop three passengers and level 7 two.
		PlayerPrefs.SetInt ("Level", level);
		Collider bus = Bus ();
		// Child 0 is Doors, so moving it to (2, 0, 0) carries the boarding point along with it.
		bus.transform.GetChild (0).position = new Vector3 (2, 0, 0);
		BusStop stop = Make<BusStop> ("Stop");
		stop.gameObject.AddComponent<ParticleSystem> ();
		stop.bussTerminal = new GameObject ("Terminal");
		stop.bussTerminal.transform.position = new Vector3 (10, 0, 0);
		GameObject prefabs = new GameObject ("Prefabs");
		// The prefab sits under an inactive parent, so it gets no frames and FindObjectsOfType
		// skips it; only the root copies are counted.
		prefabs.SetActive (false);
		Passenger prefab = Make<Passenger> ("Passenger", prefabs);
		prefab.gameObject.AddComponent<Animator> ();
		stop.PassengerObj = new[] { prefab.gameObject };
		Run (6, stop, "OnTriggerStay", bus);
		Passenger[] dropped = Object.FindObjectsOfType<Passenger> ();
		Assert.True (RCCCarControllerV2.Instance.Brake);
		Assert.Equal (passengers, dropped.Length);
		Assert.Equal ("Walk", dropped[0].GetComponent<Animator> ().state);
		// After 60 frames the passengers have walked along the x axis from the door at x = 2
		// towards the terminal at x = 10, ending between 6 and 8.
		Assert.Equal (0, dropped[0].transform.position.z, 3);
		Assert.InRange (dropped[0].transform.position.x, 6, 8);
		// Nine more seconds leave no passenger in the scene.
		Run (9);
		Assert.Empty (Object.FindObjectsOfType<Passenger> ());
	}

	[Fact]
	public void CityStopsBrakeLetPassengersOutAndShowTheNextInTurn () {
		Collider bus = Bus ();
		MakeTPassengers (true, new Vector3 (100, 0, 0));
		CityStops ();
		// Ten frames of stays brake the bus, and 150 more finish Stop_1 and show Stop_2.
		Run (1, stops[0], "OnTriggerStay", bus);
		Assert.True (RCCCarControllerV2.Instance.Brake);
		Run (15, stops[0], "OnTriggerStay", bus);
		Assert.False (stops[0].gameObject.activeSelf);
		Assert.True (stops[1].gameObject.activeSelf);
		// Frames out of step with the stays, as the engine's are with physics: the brake holds in each.
		PlayerLoop.Frame (0.05f);
		Run (1, stops[1], "OnTriggerStay", bus);
		for (int i = 0; i < 4; i++) {
			PlayerLoop.Frame (0.05f);
			Assert.True (RCCCarControllerV2.Instance.Brake);
		}
		Run (15, stops[1], "OnTriggerStay", bus);
		// Finishing Stop_2 has shown the first two groups of passengers leaving and Stop_3.
		Assert.True (outs[0].activeSelf && outs[1].activeSelf);
		Assert.True (stops[2].gameObject.activeSelf);
		Run (16, stops[2], "OnTriggerStay", bus);
		Assert.Equal ("Door1_Open", bus.transform.GetChild (0).GetChild (0).GetComponent<Animator> ().state);
		Assert.True (outs[2].activeSelf);
		Assert.False (stops[2].gameObject.activeSelf);
		// Coins start at 0 after PlayerPrefs.DeleteAll, so the three finished stops bring them to
		// 150.
		Assert.Equal (150, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void CityStopLeftEarlyShowsNoNextStopAndTourBusKeepsPassengersIn () {
		Collider bus = Bus ();
		CityStops ();
		// A collider not tagged Bus does not mark the bus as on the stop.
		Run (1, stops[0], "OnTriggerStay", Make<Collider> ("Passenger"));
		Assert.False (CityBusStop.BusOnStop);
		Run (5, stops[0], "OnTriggerStay", bus);
		// Leaving after 5 seconds releases the brake, and even 16 seconds later Stop_2 is not
		// shown.
		stops[0].gameObject.SendMessage ("OnTriggerExit", bus);
		Assert.False (RCCCarControllerV2.Instance.Brake);
		Run (16);
		Assert.True (stops[0].gameObject.activeSelf);
		Assert.False (stops[1].gameObject.activeSelf);

		TourBusScript.triggercheck = true;
		stops[1].gameObject.SetActive (true);
		Run (16, stops[1], "OnTriggerStay", bus);
		Assert.False (outs[0].activeSelf || outs[1].activeSelf);
	}

	[Fact]
	public void PassengersBoardTheStoppedBusAndOthersWalkAway () {
		Collider bus = Bus ();
		TPassengers boarding = MakeTPassengers (true, new Vector3 (0, 0, -8));
		TPassengers leaving = MakeTPassengers (false, new Vector3 (3, 0, 0));
		Run (4, Make<CityBusStop> (), "OnTriggerStay", bus);
		Assert.Equal ("Walk", boarding.GetComponent<Animator> ().state);
		// In 4 seconds the boarding passenger walks from z = -8 towards the bus at the origin,
		// ending between -5 and -3.
		Assert.InRange (boarding.transform.position.z, -5, -3);
		Assert.Equal ("Door2_Open", bus.transform.GetChild (0).GetChild (1).GetComponent<Animator> ().state);
		// The passenger who is not boarding moves away from x = 3 along z, ending between 3 and 4.
		Assert.InRange (leaving.transform.position.z, 3, 4);
		boarding.gameObject.SendMessage ("OnTriggerEnter", bus);
		Run (0.1f);
		// Touching the bus plays Step_Up on the next frame, and 0.5 s later the passenger is
		// destroyed, so the implicit bool is false.
		Assert.Equal ("Step_Up", boarding.GetComponent<Animator> ().state);
		Run (0.5f);
		Assert.False (boarding);

		// Once the bus moves, the passenger walking away stops and plays Idle.
		RCCCarControllerV2.Instance.speed = 3;
		Run (0.1f);
		Assert.Equal ("Idle", leaving.GetComponent<Animator> ().state);
	}

	[Fact]
	public void BusDoorOpensInAStopAndClosesElsewhere () {
		Animator door = Make<Animator> ("Door");
		door.gameObject.AddComponent<AnimationScript> ();
		Run (0.1f);
		// The door opens for a collider on an object that has a BusStop and closes for any other.
		door.gameObject.SendMessage ("OnTriggerStay", Make<BusStop> ("Stop").gameObject.AddComponent<Collider> ());
		Assert.Equal ("DoorOpen", door.state);
		door.gameObject.SendMessage ("OnTriggerStay", Make<Collider> ("Road"));
		Assert.Equal ("DoorClose", door.state);
	}

	[Fact]
	public void ArrowFollowsTheBusKeepingItsHeight () {
		Collider bus = Bus ();
		ArrowDirection arrow = Make<ArrowDirection> ("Arrow");
		arrow.transform.position = new Vector3 (0, 5, 0);
		arrow.transform.eulerAngles = new Vector3 (90, 0, 0);
		bus.transform.position = new Vector3 (3, 0, 4);
		bus.transform.eulerAngles = new Vector3 (0, 45, 0);
		// The arrow takes the bus's x, z and heading but keeps its own height of 5 and its tilt of
		// 90.
		Run (1.5f);
		Assert.Equal (new Vector3 (3, 5, 4), arrow.transform.position);
		Assert.Equal (new Vector3 (90, 45, 0), arrow.transform.eulerAngles);
	}

	[Fact]
	public void KunaiSpinsAndLightsFadeOutTheLongOneSlower () {
		KunaiRotation kunai = Make<KunaiRotation> ();
		kunai.ySpeed = 90;
		lightScript flash = Make<Light> ("Flash").gameObject.AddComponent<lightScript> ();
		lightScriptLong glow = Make<Light> ("Glow").gameObject.AddComponent<lightScriptLong> ();
		// Ten frames of 0.1 s at ySpeed 90 turn the kunai 90 degrees.
		Run (1);
		Assert.Equal (90, kunai.transform.eulerAngles.y, 2);
		// At 15 seconds the flash is destroyed while the long glow lasts, and it is gone by 45
		// seconds.
		Run (14);
		Assert.False (flash);
		Assert.True (glow);
		Run (30);
		Assert.False (glow);
	}
}
