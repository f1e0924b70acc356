using UnityEngine;

/// <summary>
/// Hands out the items that bumped blocks give: a copy of the prefab, active, where it is asked for.
/// </summary>
public class ItemManager : MonoBehaviour
{
	public static ItemManager Instance;
	// Never-die time left; HowPlay shows "CheckImmortal" only while it is over 3.
	public float timedelaydie;
	public GameObject itemnam,itemneverdie;
	void Awake()
	{
		Instance=this;
	}
	public void Getitemnam(Vector3 position)
	{
		GetItem(itemnam,position);
	}
	public void GetitemNeverdie(Vector3 position)
	{
		GetItem(itemneverdie,position);
	}
	void GetItem(GameObject prefab,Vector3 position)
	{
		GameObject item=Instantiate(prefab) as GameObject;
		item.SetActive(true);
		item.transform.position=position;
	}
}
