// Unity's part for one level: builds the scene as the level's scene file would hold it, each object with
// the name, tag, layer, parent and inspector fields the scripts expect. The start and the tests build it here.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the objects the tests move, toggle or check after Build; the rest of the scene is reached
/// in the tests through the scripts' instance fields.
/// </summary>
public class Level
{
	public GameObject player, trigger, tile, bug, snail, fireball, emptyblock, fullblock;
	public ScreenshotTaker screenshotTaker;

	public static Level Build()
	{
		// Clears every root object not marked by DontDestroyOnLoad, so a second Build does not
		// stack a second scene on top of the first.
		Application.LoadLevel("Main");
		Level level = new Level();

		GameObject sound = Make("Soundmanager", 0, 0);
		Transform music = Make("Music", 0, 0, sound.transform).transform;
		Transform effects = Make("Sounds", 0, 0, sound.transform).transform;
		// These two are only children of Music; the sound tests tell which one plays by these
		// names.
		Track("backgrod", music);
		Track("castle_music", music);
		Soundmanager soundmanager = sound.AddComponent<Soundmanager>();
		soundmanager.uiclic = Track("clic", effects);
		soundmanager.jump = Track("jump", effects);
		// Both start under Music; after SetMap(false) the sound test expects clouds_bonus to have
		// left it while backgroupsoundwold1 stays.
		soundmanager.clouds_bonus = Track("clouds_bonus", music);
		soundmanager.backgroupsoundwold1 = Track("backgroupsoundwold1", music);

		GameObject canvas = Make("Canvas", 0, 0);
		// Holds the diead integer that the ad tests read back through Uimanager.instance.
		canvas.AddComponent<Animator>();
		canvas.AddComponent<Uimanager>();
		GameObject panel = Make("HowPlay", 0, 0, canvas.transform);
		// Hidden until a tutorial shows it.
		panel.SetActive(false);
		canvas.AddComponent<HowPlay>().panelHowToplay = panel;
		// ani must stay the panel's first child, and each part must keep Image before Text: the
		// tests find the parts under GetChild(0) and read the Text as the part's child 1.
		Transform parts = Make("ani", 0, 0, panel.transform).transform;
		foreach (string[] part in new[] { new[] { "Jump", "Tap to jump." }, new[] { "CheckImmortal", "Nothing hurts you now." } })
		{
			Transform t = Make(part[0], 0, 0, parts).transform;
			Make("Image", 0, 0, t);
			Make("Text", 0, 0, t).AddComponent<Text>().text = part[1];
		}
		// Shares its name with the Jump part; its 1x1 box at the origin overlaps the player's
		// unless a test starts the player elsewhere, as at x -5.
		level.trigger = Make("Jump", 0, 0);
		level.trigger.AddComponent<BoxCollider2D>();
		level.trigger.AddComponent<HowPlayCheck>();

		level.player = Thing("Player", "Player", 0, 0);
		level.player.AddComponent<Rigidbody2D>();
		PlayerMoving moving = level.player.AddComponent<PlayerMoving>();
		moving._alowjump = true;
		moving.killenamy = Make("killenamy", 0, -0.5f, level.player.transform);
		Playercheck check = level.player.AddComponent<Playercheck>();
		check.sprite1 = Make("body", 0, 0, level.player.transform);
		check.sprite2 = Make("head", 0, 0.3f, level.player.transform);
		check.showsmokejump = Prefab("smoke");
		// Offsets from the player: a bug moved to x 0.8 has a box from 0.3 to 1.3 that covers both
		// enemy points, and a tile can be put on Checkhavetile at (0.6, -0.6).
		check.checkenamy1 = Make("checkenamy1", 0.5f, 0, level.player.transform).transform;
		check.checkenamy = Make("checkenamy", 1, 0, level.player.transform).transform;
		check.Checkhavetile = Make("Checkhavetile", 0.6f, -0.6f, level.player.transform).transform;
		// A root object 1.5 above the player; the bumped-block test retags it and sets the heights
		// it moves between.
		check.block = Make("block", 0, 1.5f);
		check.block.tag = "itemnam";
		check.speed = 2;
		level.tile = Thing("brick", "Untagged", 3, -2);
		level.tile.layer = LayerMask.NameToLayer("tile");

		ItemManager items = Make("ItemManager", 0, 0).AddComponent<ItemManager>();
		items.itemnam = Prefab("mushroom");
		items.itemneverdie = Prefab("neverdie");
		UnityAds ads = Make("UnityAds", 0, 0).AddComponent<UnityAds>();
		ads.idadsAndroid = "1486550";
		ads.idadsIphone = "1486551";

		// Relative to the origin this box spans x -6.93 to 10.07 and y -6.5 to 3.5, so on the
		// first frame it already overlaps every object placed by Thing below.
		BoxCollider2D view = Make("ShowObject", 0, 0).AddComponent<BoxCollider2D>();
		view.offset = new Vector2(1.57f, -1.5f);
		view.size = new Vector2(17, 10);
		view.gameObject.AddComponent<ShowObject>();
		level.bug = Thing("bug", "saudo", 3, 0);
		level.bug.layer = LayerMask.NameToLayer("enamy");
		// Disabled here; the test expects ShowObject's wake-up to enable it.
		level.bug.AddComponent<BugsEnamy>().enabled = false;
		level.snail = Thing("snail", "snail", 4, 0);
		level.snail.AddComponent<SnailEnamy>().enabled = false;
		level.snail.AddComponent<Animator>().enabled = false;
		// Already has a body: the wake-up test checks that no second Rigidbody2D is added.
		level.snail.AddComponent<Rigidbody2D>();
		level.fireball = Thing("fireball", "chong", 5, 0);
		CastleFireball fireball = level.fireball.AddComponent<CastleFireball>();
		fireball.enabled = false;
		fireball.particle = Make("particle", 0, 0, level.fireball.transform);
		// Inactive until CastleFireball.ShowParticle.
		fireball.particle.SetActive(false);
		level.emptyblock = Thing("itemblock", "itemblock", 3, 2);
		level.emptyblock.AddComponent<Animator>();
		level.emptyblock.AddComponent<ItemBlock>();
		// Same name and tag as emptyblock, and only haveitem differs; the tests expect this
		// Animator to stay enabled while emptyblock's is turned off.
		level.fullblock = Thing("itemblock", "itemblock", 4, 2);
		level.fullblock.AddComponent<Animator>();
		level.fullblock.AddComponent<ItemBlock>().haveitem = true;

		level.screenshotTaker = Make("ScreenshotTaker", 0, 0).AddComponent<ScreenshotTaker>();
		level.screenshotTaker.snap = true;
		level.screenshotTaker.folder = Path.Combine(AppContext.BaseDirectory, "ScreenshotFolder");
		return level;
	}

	/// <summary>
	/// SetParent comes before localPosition, so x and y are relative to the parent, or world
	/// coordinates for a root object.
	/// </summary>
	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	// An object with a 1x1 box.
	static GameObject Thing(string name, string tag, float x, float y)
	{
		GameObject go = Make(name, x, y);
		go.tag = tag;
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	/// <summary>
	/// Inactive, so the original gets no messages and no contacts; ItemManager activates each copy
	/// it makes.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = Make(name, 0, 0);
		go.SetActive(false);
		return go;
	}

	static AudioSource Track(string name, Transform parent)
	{
		return Make(name, 0, 0, parent).AddComponent<AudioSource>();
	}
}
