// One short test a job of DESIGN.md, through the example's scene and the stand-in's host calls, then the
// rules the jobs rest on. They share static state (Time, PlayerPrefs, the scene): one class, run in turn.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Jobs
{
	// A clean start of the level, its first frame run; the tutorial already seen unless a test is about it.
	static Level Start(bool tutorialSeen = true, float playerX = 0)
	{
		// Empties the saved prefs and writes the file, so no volume or tutorial record carries
		// over from an earlier test.
		PlayerPrefs.DeleteAll();
		if (tutorialSeen) PlayerPrefs.SetInt("Jump", 1);
		// Reset because the tutorial test ends paused at 0, and Time is static.
		Time.timeScale = 1;
		Level level = Level.Build();
		// Placed before the first frame, since that frame decides the first contacts: at x -5 the
		// player's box spans -5.5 to -4.5 and misses the trigger at the origin.
		level.player.transform.position = new Vector3(playerX, 0, 0);
		Engine.Frame(0.1f);
		return level;
	}

	static void Run(float seconds, float step = 0.1f)
	{
		// Frames are counted as seconds over step, rounded so that float division cannot lose or
		// add a frame; Run(2) gives 20 frames of 0.1 and Run(0.2) gives 2.
		for (int i = 0; i < Math.Round(seconds / step); i++) Engine.Frame(step);
	}

	static GameObject Panel { get { return HowPlay.instance.panelHowToplay; } }
	/// <summary>
	/// Parts sit under the panel's first child, ani.
	/// </summary>
	static GameObject Part(string name) { return Panel.transform.GetChild(0).Cast<Transform>().First(t => t.name == name).gameObject; }
	/// <summary>
	/// Only objects still in Engine.objects are found, so destroyed ones are not counted; the order
	/// is the order of creation.
	/// </summary>
	static GameObject[] Named(string name) { return Engine.objects.Where(o => o.name == name).ToArray(); }

	[Fact]
	public void Tutorial_pauses_shows_its_part_types_its_text_and_is_recorded()
	{
		Level level = Start(tutorialSeen: false);
		Run(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Panel.activeSelf && Part("Jump").activeSelf);
		Assert.False(Part("CheckImmortal").activeSelf);
		// The trigger object counts as false once it is destroyed.
		Assert.False(level.trigger);
		Run(8);
		Assert.Equal("Tap to jump.", Part("Jump").transform.GetChild(1).GetComponent<Text>().text);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Panel.activeSelf);
		Assert.True(PlayerPrefs.HasKey("Jump"));
	}

	[Fact]
	public void Tutorial_skips_when_recorded_not_immortal_long_enough_or_not_touched_by_the_player()
	{
		Start();
		Run(2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Panel.activeSelf);
		// A value of 3 is not over 3, so nothing is shown or recorded; 4 shows the part and
		// records it.
		ItemManager.Instance.timedelaydie = 3;
		HowPlay.instance.StartCoroutine(HowPlay.instance.DelayHowPlay("CheckImmortal"));
		Run(2);
		Assert.False(Panel.activeSelf || PlayerPrefs.HasKey("CheckImmortal"));
		ItemManager.Instance.timedelaydie = 4;
		HowPlay.instance.StartCoroutine(HowPlay.instance.DelayHowPlay("CheckImmortal"));
		Run(2);
		Assert.True(Part("CheckImmortal").activeSelf && PlayerPrefs.HasKey("CheckImmortal"));

		// A second clean start in the same test: the player starts away from the trigger, so the
		// trigger survives and Jump is not recorded.
		Level level = Start(tutorialSeen: false, playerX: -5);
		Run(2);
		Assert.True(level.trigger);
		Assert.False(PlayerPrefs.HasKey("Jump"));
	}

	[Fact]
	public void ExitItro_resumes_time_and_hides_the_panel()
	{
		Start(tutorialSeen: false);
		Run(2);
		HowPlay.instance.ExitItro();
		Assert.Equal(1, Time.timeScale);
		Assert.False(Panel.activeSelf);
	}

	[Fact]
	public void GetSmoke_shows_a_pooled_puff_below_the_jump()
	{
		Start();
		Transform at = new GameObject("at").transform;
		at.position = new Vector3(2, 3, 0);
		Playercheck.instance.GetSmoke(at);
		GameObject[] puffs = Named("smoke(Clone)");
		// One call leaves five copies of the smoke prefab, and the first is shown at the jump's x
		// and 0.4 below it (3 gives 2.6).
		Assert.Equal(5, puffs.Length);
		Assert.True(puffs[0].activeSelf);
		Assert.Equal(2, puffs[0].transform.position.x);
		Assert.Equal(2.6f, puffs[0].transform.position.y);
	}

	[Fact]
	public void Smoke_pool_reuses_the_oldest_puff_after_five()
	{
		Start();
		Transform at = new GameObject("at").transform;
		for (int i = 0; i < 6; i++)
		{
			at.position = new Vector3(i, 0, 0);
			Playercheck.instance.GetSmoke(at);
		}
		// Six puffs at x 0 to 5: the sixth reuses the first copy (x 5), while the second keeps its
		// x of 1.
		Assert.Equal(5, Named("smoke(Clone)")[0].transform.position.x);
		Assert.Equal(1, Named("smoke(Clone)")[1].transform.position.x);
	}

	[Fact]
	public void Checkhaveenamy_follows_the_enemy_and_tile_linecasts()
	{
		Level level = Start();
		Assert.False(Playercheck.instance.Checkhaveenamy);
		level.bug.transform.position = new Vector3(0.8f, 0, 0);
		// A frame must run before the flag is read again, because the flag changes only during a
		// frame.
		Engine.Frame(0.1f);
		Assert.True(Playercheck.instance.Checkhaveenamy);
		level.bug.transform.position = new Vector3(3, 0, 0);
		// With the bug back at x 3, only the tile on the Checkhavetile point is left to keep the
		// flag true.
		level.tile.transform.position = new Vector3(0.6f, -0.6f, 0);
		Engine.Frame(0.1f);
		Assert.True(Playercheck.instance.Checkhaveenamy);
	}

	[Fact]
	public void Jump_ends_after_two_tenths_once_falling()
	{
		Start();
		Playercheck.checkjump = true;
		PlayerMoving.instance.rb2d.velocity = new Vector2(0, -1);
		Engine.Frame(0.1f);
		Assert.True(PlayerMoving.instance._alowjump);
		// One frame of falling still allows a jump; after two more frames of 0.1 both flags are
		// cleared.
		Run(0.2f);
		Assert.False(PlayerMoving.instance._alowjump || Playercheck.checkjump);
	}

	[Fact]
	public void Bumped_block_rises_comes_back_and_gives_its_item_above_it()
	{
		Start();
		Playercheck check = Playercheck.instance;
		foreach (string tag in new[] { "itemnam", "getneverdie" })
		{
			check.block.tag = tag;
			check.checktdmin = 1.5f;
			check.checktdmax = 2;
			Playercheck.checkupblock = true;
			// Each 0.25 s frame moves the block to one end: up to checktdmax 2, then back down to
			// checktdmin 1.5, which also clears checkupblock.
			Engine.Frame(0.25f);
			Assert.Equal(2, check.block.transform.position.y);
			Engine.Frame(0.25f);
			Assert.Equal(1.5f, check.block.transform.position.y);
			Assert.False(Playercheck.checkupblock);
		}
		foreach (string item in new[] { "mushroom(Clone)", "neverdie(Clone)" })
		{
			Assert.True(Named(item).Single().activeSelf);
			// Each item appears once, active, at y 1.75, between the two heights the block moves
			// through.
			Assert.Equal(1.75f, Named(item).Single().transform.position.y);
		}
		Assert.True(PlayerMoving.instance.alowblok);
		Assert.False(PlayerMoving.instance.killenamy.activeSelf);
	}

	[Fact]
	public void ShowObject_wakes_what_enters_and_enters_again_after_two_seconds()
	{
		Level level = Start();
		BugsEnamy bug = level.bug.GetComponent<BugsEnamy>();
		CastleFireball fireball = level.fireball.GetComponent<CastleFireball>();
		// All of this already holds after Start's single frame, because the ShowObject box
		// overlaps these objects on that first frame.
		Assert.True(bug.enabled && level.bug.GetComponent<Rigidbody2D>().freezeRotation);
		Assert.True(level.snail.GetComponent<SnailEnamy>().enabled && level.snail.GetComponent<Animator>().enabled);
		Assert.Equal(2, level.snail.GetComponent<Rigidbody2D>().gravityScale);
		Assert.True(fireball.enabled && fireball.particle.activeSelf);
		Assert.False(level.emptyblock.GetComponent<Animator>().enabled);
		bug.enabled = false;
		// A fresh OnTriggerEnter2D needs the pair to stop overlapping for at least one frame,
		// since Engine.Touch sends it only for pairs that are new; the box width of 8.89 is what
		// the script leaves after its two-second cycle.
		Run(3);
		Assert.True(bug.enabled);
		Assert.Equal(8.89f, ShowObject.instance.GetComponent<BoxCollider2D>().size.x);
	}

	[Fact]
	public void Wakeup_adds_no_second_body_and_leaves_a_block_with_its_item_animating()
	{
		Level level = Start();
		Run(3);
		Assert.Single(level.bug.components.OfType<Rigidbody2D>());
		Assert.Single(level.snail.components.OfType<Rigidbody2D>());
		Assert.True(level.fullblock.GetComponent<Animator>().enabled);
	}

	/// <summary>
	/// Names of the audibg sources that report isPlaying.
	/// </summary>
	static string[] Playing() { return Soundmanager.instance.audibg.Where(a => a.isPlaying).Select(a => a.name).ToArray(); }

	static void LoadLevel(string name)
	{
		// This only clears the scene and records the name, so the test then calls Loadingleveagain
		// itself as the level-change hook.
		Application.LoadLevel(name);
		Soundmanager.instance.Loadingleveagain();
	}

	[Fact]
	public void Soundmanager_plays_the_level_track_swaps_the_world_track_and_clicks()
	{
		Start();
		Soundmanager sound = Soundmanager.instance;
		Assert.Equal(new[] { "backgrod" }, Playing());
		sound.SetMap(false);
		Assert.Equal(2, PlayerPrefs.GetInt("mapface"));
		Assert.Same(sound.transform.GetChild(0), sound.backgroupsoundwold1.transform.parent);
		Assert.Null(sound.clouds_bonus.transform.parent);
		// Lv20 brings castle music; Lv21 must bring the level track back.
		LoadLevel("Lv20");
		LoadLevel("Lv21");
		Assert.Equal(new[] { "backgrod" }, Playing());
		sound.UiClic();
		Assert.True(sound.uiclic.isPlaying);
	}

	[Fact]
	public void Level_track_is_castle_music_at_tens_and_unchanged_over_thirty()
	{
		Start();
		// Lv10, Lv20 and Lv30 each pick castle_music; Lv35, over thirty, must leave it playing.
		foreach (string name in new[] { "Lv10", "Lv20", "Lv30", "Lv35" })
		{
			LoadLevel(name);
			Assert.Equal(new[] { "castle_music" }, Playing());
		}
	}

	[Fact]
	public void Volume_sliders_set_and_save_volumes_that_come_back_next_start()
	{
		Start();
		// Defaults with no saved values: 0.2 for every audibg source, 1 for every audi source.
		Assert.All(Soundmanager.instance.audibg, a => Assert.Equal(0.2f, a.volume));
		Assert.All(Soundmanager.instance.audi, a => Assert.Equal(1, a.volume));
		Slider slider = new GameObject("slider").AddComponent<Slider>();
		slider.value = 0.5f;
		Soundmanager.instance.SetdataSoundsfx(slider);
		slider.value = 0.7f;
		Soundmanager.instance.SetdataSoundmfx(slider);
		// Rebuilding and running one frame makes a Soundmanager read the volumes back from
		// PlayerPrefs; the sfx slider's 0.5 lands on audibg and the mfx slider's 0.7 on audi.
		Level.Build();
		Engine.Frame(0.1f);
		Assert.All(Soundmanager.instance.audibg, a => Assert.Equal(0.5f, a.volume));
		Assert.All(Soundmanager.instance.audi, a => Assert.Equal(0.7f, a.volume));
	}

	static int Diead() { return Uimanager.instance.GetComponent<Animator>().GetInteger("diead"); }

	[Fact]
	public void Rewarded_ad_revives_the_player()
	{
		Level level = Start();
		level.player.SetActive(false);
		PlayerMoving.instance.rb2d.velocity = new Vector2(0, -3);
		PlayerMoving.instance._alowjump = false;
		Playercheck.instance.sprite1.transform.localPosition = new Vector3(0, -1, 0);
		UnityAds.instance.clicadd();
		Assert.Equal(2, Diead());
		Assert.True(level.player.activeSelf && PlayerMoving.instance._alowjump);
		Assert.Equal(0, PlayerMoving.instance.rb2d.velocity.y);
		// The revive also puts sprite1 back at local y 0 from the -1 set above.
		Assert.Equal(0, Playercheck.instance.sprite1.transform.localPosition.y);
	}

	[Fact]
	public void No_ad_ready_or_an_ad_without_reward_revives_nobody()
	{
		Level level = Start();
		level.player.SetActive(false);
		// With the player inactive, the test expects this ad to give no reward.
		UnityAds.instance.ShowAds();
		UnityAds.instance.idadsAndroid = "";
		UnityAds.instance.LoadADS();
		UnityAds.instance.clicadd();
		Assert.False(level.player.activeSelf);
		Assert.Equal(0, Diead());
	}

	static string[] Shots(Level level, bool snap)
	{
		level.screenshotTaker.snap = snap;
		// Clears the shots of earlier tests, so only this run's files are counted.
		foreach (string f in Directory.GetFiles(level.screenshotTaker.folder)) File.Delete(f);
		// Four frames of 0.5 s.
		Run(2, 0.5f);
		return Directory.GetFiles(level.screenshotTaker.folder).Select(Path.GetFileName).ToArray();
	}

	[Fact]
	public void ScreenshotTaker_saves_a_shot_named_by_frame_every_two_seconds()
	{
		string[] shots = Shots(Start(), true);
		// Exactly one shot, named by the frame count after the last of the four frames in four
		// digits; at frame 37 it would be "0037 shot.png".
		Assert.Equal(new[] { Time.frameCount.ToString("D4") + " shot.png" }, shots);
	}

	[Fact]
	public void ScreenshotTaker_saves_nothing_with_snap_off()
	{
		// With snap off, the same four frames leave the folder empty.
		Assert.Empty(Shots(Start(), false));
	}
}
