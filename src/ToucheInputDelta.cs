/*
 * Turns one tracked finger into a per-frame look delta, scaled to the canvas width and to the
 * screen aspect ratio. Init must run once before GetTouchDelta, because it builds the excluded
 * screen zone and the sensitivity that GetTouchDelta uses. A finger is tracked only if it starts
 * outside the excluded zone. The finger stays tracked until it ends or is cancelled.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class ToucheInputDelta{

	public float relativeMouseSencity = 200;
	public RectTransform canvas;
	public bool isTouch;
	int touchId = -1;
	float mouseSensity;
	Vector2 lastPosition;
	Rect[] noToucheZones;
	float divs = 1;



	public void Init(){
		// This is the height-to-width ratio, applied to vertical deltas only. For example, 1080 /
		// 1920 gives 0.5625.
		divs = Screen.height * 1f / (Screen.width * 1f);
		// Dividing by the canvas width makes the delta per pixel of canvas. For example, 200 / 800
		// gives 0.25.
		mouseSensity = relativeMouseSencity / canvas.sizeDelta.x;
		// The excluded zone covers the lower-left 35% of the width and 75% of the height, measured
		// from the bottom-left screen origin.
		noToucheZones = new Rect[] { new Rect(0, 0, 0.35f * Screen.width,0.75f * Screen.height)};
	}

	public Vector2 GetTouchDelta(){

		float dx = 0;
		float dy = 0;
		isTouch = false;

		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				// A new touch that begins outside the zone takes over tracking. It returns a zero
				// delta on that frame, because it only records its start position.
				if (touch.phase == TouchPhase.Began && inToucheZone(touch.position)) {
					isTouch = true;
					touchId = touch.fingerId;
					lastPosition = touch.position;
                    break;
				}else if (touch.fingerId == touchId) {
					if (touch.phase == TouchPhase.Moved||touch.phase == TouchPhase.Stationary) {
						isTouch = true;

						Vector2 delta =  touch.position- lastPosition;
						lastPosition = touch.position;
						delta *= mouseSensity;
						dx = delta.x;
						dy = delta.y*divs;
						break;
					}else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						touchId = -1;
						dx = 0;
						dy = 0;
						break;

					}
				}
			}
		}

		return new Vector2(dx, dy);
	}

	bool inToucheZone(Vector2 position){
		for(int i = 0 ; i < noToucheZones.Length;++i){
			if(noToucheZones[i].Contains(position))
				return false;
		}
		return true;
	}



}
