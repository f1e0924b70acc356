using UnityEngine;

/// <summary>
/// Woken by ShowObject (enabled); nothing else of it is called.
/// </summary>
public class SnailEnamy : MonoBehaviour {
}
