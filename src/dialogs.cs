using UnityEngine;

/// <summary>
/// Sits on CanvasDialogs; fitPopularResolutions scales the info panels on narrow screens.
/// </summary>
public class dialogs : MonoBehaviour {

	public GameObject[] info;
}
