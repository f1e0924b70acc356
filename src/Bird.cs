using UnityEngine;

/// <summary>
/// Bird enemy; ShowObject wakes it and clears isdie.
/// </summary>
public class Bird : MonoBehaviour
{
	public bool isdie;
}
