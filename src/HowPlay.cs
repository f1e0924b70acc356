/*
 * Shows each one-time how-to-play hint, with game time paused. A trigger object starts
 * DelayHowPlay on the shared instance, passing its own name. The name is both the PlayerPrefs key
 * that marks the hint as seen and the name of the panel child to show. The panel grows in, types
 * out its text, waits, then shrinks and resumes time. ExitItro can cut this short at any point.
 * CoroutineUtilities supplies waits that still run while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class HowPlay : MonoBehaviour
{

	public static HowPlay instance;
	public GameObject panelHowToplay;
	void Awake()
	{
		instance=this;
	}

	void Start()
	{

	}



	public IEnumerator DelayHowPlay(string namePart)
	{
		
		// A saved key means this hint was already shown, so the coroutine ends at once.
		if(PlayerPrefs.HasKey(namePart))
		{
		
		}
		else
		{	yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.01f));
			if(namePart=="CheckImmortal")
			{
				// The immortal hint is only marked as seen once timedelaydie is over 3. Otherwise
				// the coroutine exits without saving the key, so a later trigger can try again.
				if(ItemManager.Instance.timedelaydie>3)
				{
					PlayerPrefs.SetInt(namePart,1);
				}
				else
				{
					
					yield break;
				}
				
			}
			else
			{
				PlayerPrefs.SetInt(namePart,1);
			}
		
			PlayerPrefs.Save();
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.5f));


			// Time is paused from here, so every later wait must be real-time.
			Time.timeScale=0;
		
			GameObject ani=panelHowToplay.transform.GetChild(0).gameObject;
			ani.transform.localScale =new Vector3(0f,0f,0f);
			panelHowToplay.SetActive(true);
			for(int i=0;i<10;i++)
			{	
				yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.02f));
				ani.transform.localScale+=new Vector3(0.1f,0.1f,0.1f);
			}
			// Ten steps of 0.1 can leave float drift, so the scale is snapped to exactly 1.
			ani.transform.localScale =new Vector3(1f,1f,1f);
			string txt=string.Empty;
			Text texDelay=null;
			foreach(Transform t in ani.transform)
			{
				if(t.name==namePart)
				{
					t.gameObject.SetActive(true);
					 // The hint's text is taken from the second child of the matching panel entry.
					 // It is cleared here and typed back in one character every 0.02 s.
					 texDelay=t.GetChild(1).GetComponent<Text>();
					 txt=texDelay.text;
					texDelay.text=string.Empty;
				}
				else
				{
					t.gameObject.SetActive(false);
				}

			
			}

			texDelay.gameObject.SetActive(true);
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));
			for (int i = 0; i < txt.Length; i++)
			{
				yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.02f));
				texDelay.text += txt[i];
				
			}
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(3f));
			for(int i=0;i<10;i++)
			{	
				yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.02f));
				ani.transform.localScale-=new Vector3(0.1f,0.1f,0.1f);
			}
			Time.timeScale=1;
			panelHowToplay.SetActive(false);
		}
		
	}
	void Update()
	{
	}

	public void ExitItro()
	{
		Time.timeScale=1;
		// This also stops a DelayHowPlay still in progress, since triggers start it on this
		// instance. The panel scale is reset to 0 the next time a hint opens.
		StopAllCoroutines();
		
		panelHowToplay.SetActive(false);
		
	}
}
public static class CoroutineUtilities
{
	/// <summary>
	/// Counts against Time.realtimeSinceStartup and yields once per frame until the delay has
	/// passed. This lets it keep running while Time.timeScale is 0, when scaled waits would stall.
	/// The outer loop runs only once.
	/// </summary>
	public static IEnumerator WaitForRealTime(float delay)
	{
		while(true)
		{
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while(Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
	}
}
