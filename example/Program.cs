// The start: does Unity's part for one level (Level.cs builds its scene), runs 15 s of its frames,
// presses the revive button as the UI would, and prints what the scene did.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Taken before the level is built, so the screenshot count below only includes files written
// during this run.
DateTime start = DateTime.UtcNow;
Level level = Level.Build();
bool shown = false;
// 150 frames of 0.1 s each make the 15 s of play.
for (int i = 0; i < 150; i++)
{
	Engine.Frame(0.1f);
	// The OR keeps the result true if the panel was active on any frame, even if it was hidden
	// again later.
	shown |= HowPlay.instance.panelHowToplay.activeSelf;
}
string typed = HowPlay.instance.panelHowToplay.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text;
Console.WriteLine("tutorial Jump: " + (shown ? "shown, typed \"" + typed + "\"" : "not shown") + (PlayerPrefs.HasKey("Jump") ? ", recorded" : ""));
Behaviour[] sleepers = { level.bug.GetComponent<BugsEnamy>(), level.snail.GetComponent<SnailEnamy>(), level.fireball.GetComponent<CastleFireball>(), level.emptyblock.GetComponent<Animator>(), level.fullblock.GetComponent<Animator>() };
Console.WriteLine("ShowObject: " + string.Join(", ", sleepers.Select(b => b.name + "'s " + b.GetType().Name + (b.enabled ? " on" : " off"))));
Console.WriteLine("music playing: " + string.Join(", ", Soundmanager.instance.audibg.Where(a => a.isPlaying).Select(a => a.name)));
UnityAds.instance.clicadd();
Console.WriteLine("revive button: diead " + Uimanager.instance.GetComponent<Animator>().GetInteger("diead") + ", player active " + level.player.activeSelf + ", may jump " + PlayerMoving.instance._alowjump);
// ScreenshotTaker names each file by its frame number padded to four digits, so name order follows
// frame order up to 9999. If there are no shots, the last name is null and prints as empty.
string[] shots = Directory.GetFiles(level.screenshotTaker.folder).Where(f => File.GetLastWriteTimeUtc(f) >= start).OrderBy(f => f).ToArray();
Console.WriteLine("screenshots: " + shots.Length + " in " + level.screenshotTaker.folder + ", last " + Path.GetFileName(shots.LastOrDefault()));
