using UnityEngine;

public class fix_camera : MonoBehaviour {

	public Camera camera;
	/// <summary>
	/// 基底寬 預設 1024
	/// </summary>
	public float baseWidth = 1024f;
	/// <summary>
	/// 基底高 預設 768
	/// </summary>
	public float baseHeight = 768;
	/// <summary>
	///相機頭底大小 預設 @5.00f
	/// </summary>
	public float baseOrthographicSize = 5f;

	void Awake() {
		// set the oritho based on the image aspect
		float aspectRatio =  Screen.height/(float)Screen.width   *  baseWidth / baseHeight;
		// A screen taller than the 1024x768 base grows the size, and it never drops below base. At
		// 1080x1920 the size is about 11.85.
		camera.orthographicSize = Mathf.Max(aspectRatio * baseOrthographicSize, baseOrthographicSize);
	}
}
