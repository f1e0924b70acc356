using UnityEngine;

/// <summary>
/// The game's UI; its object carries the Animator whose "diead" UnityAds sets on a revive.
/// </summary>
public class Uimanager : MonoBehaviour
{
	public static Uimanager instance;
	void Awake()
	{
		instance=this;
	}
}
