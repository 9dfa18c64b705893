using UnityEngine;

/// <summary>
/// Sets up basic application settings like the target FPS.
/// </summary>
sealed class ApplicationSettings : MonoBehaviour
{
	[SerializeField] int targetFps;
	
	void Awake()
	{
		// Applied once on Awake. Changing targetFps afterwards has no effect.
		Application.targetFrameRate = targetFps;
	}
}
