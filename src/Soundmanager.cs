/*
 * Plays music and sound effects across scenes and stores player audio settings in PlayerPrefs.
 * Sources are grouped under two children: background tracks under child 0, effects under child 1.
 * Load rebuilds both lists from those children and applies the saved volumes. So SetMap reparents
 * one of two background tracks into group 0 before calling Load. Only the track placed there can
 * then be chosen by name in SetSoundBackground.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class Soundmanager : MonoBehaviour 
{ private AudioSource backgroupsound;
	public AudioSource uiclic;
	public static Soundmanager instance;
	public AudioSource jump,killenamysaudo,over,coin,hitblock,mushroom_appear,mushroom_catch,falling_block,killed_by_bullet, pipe_enter,levelclear,flag_down,shot,high_score,brickhit,clouds_bonus,backgroupsoundwold1;
	public List<AudioSource> audi=new List<AudioSource>(),audibg=new List<AudioSource>();
	public static bool ismaplock;
	void Start()
	{
		if(!PlayerPrefs.HasKey("mapface"))
		{
			PlayerPrefs.SetInt("mapface",1);
			PlayerPrefs.Save();
		}
		// A stored value of 1 means true. SetMap writes 2 for false.
		ismaplock=PlayerPrefs.GetInt("mapface")==1;
		instance=this;
		DontDestroyOnLoad(gameObject);
		if(!PlayerPrefs.HasKey("sfx"))
		{
			PlayerPrefs.SetFloat("sfx",0.2f);
			PlayerPrefs.Save();
		}
		if(!PlayerPrefs.HasKey("mfx"))
		{
			PlayerPrefs.SetFloat("mfx",1f);
			PlayerPrefs.Save();
		}
		// The sfx and mfx defaults are written first, because the Load run by SetMap reads them to
		// set volumes.
		SetMap(ismaplock);
		if(Application.loadedLevelName=="Main")
		{
			SetSoundBackground("backgrod");
			
		}
		
	}
	void Load()
	{
		audibg.Clear();
		audi.Clear();
		// The lists mirror whatever children exist now, which is why they are cleared and rebuilt
		// after each reparenting.
		foreach(Transform t in transform.GetChild(1).transform)
		{
			audi.Add(t.GetComponent<AudioSource>());
		}
		foreach(Transform t in transform.GetChild(0).transform)
		{
			audibg.Add(t.GetComponent<AudioSource>());
		}
		SetSoundStart();
	}
	public void SetMap(bool ison)
	{
		PlayerPrefs.SetInt("mapface",ison==true?1:2);
		PlayerPrefs.Save();
		ismaplock=ison;
		if(ison==true)
		{
			clouds_bonus.gameObject.SetActive(true);
			backgroupsoundwold1.gameObject.SetActive(false);
			// The chosen background track joins group 0, and the other is detached and
			// deactivated, so Load lists only the chosen one.
			clouds_bonus.transform.SetParent(transform.GetChild(0).transform);
			backgroupsoundwold1.transform.SetParent(null);
		}
		else
		{
			clouds_bonus.gameObject.SetActive(false);
			backgroupsoundwold1.gameObject.SetActive(true);
			backgroupsoundwold1.transform.SetParent(transform.GetChild(0).transform);
			clouds_bonus.transform.SetParent(null);
		}
		Load();
		
	}
	public void Loadingleveagain()
	{
		string levelname=	Application.loadedLevelName;
			
		// The level number is the scene name after its first two characters, parsed with
		// int.Parse. At 15: 15 > 10 and 15 % 10 = 5, so it plays "backgrod". At 20: 20 % 10 = 0,
		// so it plays "castle_music". Above 30, nothing changes.
		string levelnumber=levelname.Substring(2);
		int levelpass=	int.Parse(levelnumber);
		if(levelpass<=30)
		{
			
			if(levelpass<10||levelpass>10&&levelpass%10>0)
			{
				SetSoundBackground("backgrod");
				
			}
			else
				if(levelpass==10||levelpass==20||levelpass==30)
			{
				SetSoundBackground("castle_music");
			}
		}
	
	}
	public void SetSoundBackground(string namesound)
	{
		// Only the matching source is activated and played. All others are deactivated, so an
		// unknown name silences every background track.
		for(int i=0;i<audibg.Count;i++)
		{
			if(audibg[i].gameObject.name==namesound)
			{
				audibg[i].gameObject.SetActive(true);
				audibg[i].Play();
			}
			else
			{
				audibg[i].gameObject.SetActive(false);
			}
		}
	}
	public void UiClic()
	{
		uiclic.Play();
	}
	
	void SetSoundStart()
	{
		for(int i=0; i<audi.Count;i++)
		{
			// The "mfx" value sets effect volumes, and "sfx" sets background volumes.
			audi[i].volume=PlayerPrefs.GetFloat("mfx");
		}
		for(int i=0;i<audibg.Count;i++)
		{
			audibg[i].volume=PlayerPrefs.GetFloat("sfx");
		}
	}
	public void SetdataSoundsfx(Slider slider)
	{
		for(int i=0;i<audibg.Count;i++)
		{
			audibg[i].volume=slider.value;
		}
		// The slider value is applied at once and saved, so Start restores it next session.
		PlayerPrefs.SetFloat("sfx",slider.value);
		PlayerPrefs.Save();
		
	}
	public void SetdataSoundmfx(Slider slider)
	{
		for(int i=0; i<audi.Count;i++)
		{
			audi[i].volume=slider.value;
		}
		PlayerPrefs.SetFloat("mfx",slider.value);
		PlayerPrefs.Save();
		
	}
	
}
