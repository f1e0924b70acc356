using UnityEngine;

using UnityEngine.Advertisements;

/// <summary>
/// Shows Unity Ads and reacts to the result. Awake initializes the service with the platform id.
/// clicadd shows an ad that, once watched or skipped, resumes play. ShowAds shows one whose result
/// is ignored. When no ad is ready, either method only re-runs initialization, so the player must
/// try again.
/// </summary>
public class UnityAds : MonoBehaviour {

	public static UnityAds instance;
	
	public string idadsAndroid;
	public string idadsIphone;

	void Awake()
	{
		LoadADS();

		instance=this;
		
	}
	public void LoadADS()
	{

			if(Advertisement.isSupported)
			{
				Advertisement.Initialize(idadsAndroid,false);
				if(Application.platform==RuntimePlatform.Android)
				{
					Advertisement.Initialize(idadsAndroid,false);
				}
				else if(Application.platform==RuntimePlatform.IPhonePlayer)
				{
					Advertisement.Initialize(idadsIphone,false);
				}
			}

		
	}
	public void clicadd()
	{
		if(Advertisement.IsReady())
		{
			ShowOptions show= new ShowOptions
			{
				resultCallback= HandleShowResult,
				
			};
			// Passing null shows the default placement.
			Advertisement.Show(null,show);
			
		}
		else
		{

			LoadADS();
		}
	}
	public void ShowAds()
	{
		
		if(Advertisement.IsReady())
		{
			ShowOptions show= new ShowOptions
			{
				resultCallback= HandleShowResultAdmod
				
			};
			Advertisement.Show(null,show);
		}
		else
		{
			
			LoadADS();
		}
	}
	void HandleShowResult( ShowResult obj)
	{
		switch (obj)
		{
		case ShowResult.Failed:
			{
				
            	break;
			}
		// Watched and skipped ads are treated the same way. Both set the "diead" animator value to
		// 2, resume the player, and restore the player sprites' start positions. A failed ad does
		// nothing.
		case ShowResult.Finished:
			{
				Uimanager.instance.GetComponent<Animator>().SetInteger("diead",2);
				PlayerMoving.instance.PlayOnWatchADS();
				Playercheck.instance.BackMainTransformOnClicADS();
				break;
			}
		case ShowResult.Skipped:
			{
				Uimanager.instance.GetComponent<Animator>().SetInteger("diead",2);
				PlayerMoving.instance.PlayOnWatchADS();
				Playercheck.instance.BackMainTransformOnClicADS();
				break;
			}
		}
	}
	/// <summary>
	/// Every result is ignored, so this ad has no effect on the game.
	/// </summary>
	void HandleShowResultAdmod( ShowResult obj)
	{
		switch (obj)
		{
		case ShowResult.Failed:
			{
				
				break;
			}
		case ShowResult.Finished:
			{
				break;
			}
		case ShowResult.Skipped:
			{
				
				break;
			}
		}
	}
}
