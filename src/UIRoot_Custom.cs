/*
 * Raises UIRoot's manual height when the screen is taller than manualWidth:manualHeight, so
 * manualWidth still fits.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRoot_Custom : MonoBehaviour
{
	UIRoot uiRoot_;

	public int manualWidth = 320;
	public int manualHeight = 240;

	void Awake ()
	{
		uiRoot_ = GetComponent<UIRoot>();
	}

	void Update()
	{
		if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0) {
			return;
		}

		int createManualHeight = manualHeight;

		// Example: 320x240 on a 1080x1920 screen gives 2.37, so height 568.
		float createScale = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
		if (createScale > 1) {
			createManualHeight = (int)(createManualHeight * createScale);
		}

		if (uiRoot_.manualHeight != createManualHeight) {
			uiRoot_.manualHeight = createManualHeight;
		}
	}
}
