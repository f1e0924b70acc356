using UnityEngine;

/// <summary>
/// Item block; while it holds its item ShowObject leaves its Animator on.
/// </summary>
public class ItemBlock : MonoBehaviour
{
	public bool haveitem;
}
