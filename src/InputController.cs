/*
 * Turns taps, clicks and keys into flaps of the two birds held by MainController.instance. The
 * left half of the screen or Z flaps the left bird, and the right half, M or a left click flaps
 * the right one.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputController : MonoBehaviour {
    public Button pauseButton;
	
	public void GameUpdate () {
        // A touch is also reported as a mouse click, so a frame with touches skips MouseInput.
        if(Input.touchCount > 0)
            TouchInput();
        else
            MouseInput();
    }

    void TouchInput () {
        foreach(Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began) {
                // Integer division: a width of 1081 gives 540, and a touch at x 540 still goes to
                // the left bird.
                float halfScreen = Screen.width/2;
                if(touch.position.x <= halfScreen)
                    MainController.instance.birdLeft.GetComponent<BirdController>().Fly (true);
                else
                    MainController.instance.birdRight.GetComponent<BirdController>().Fly (true);
            }
        }
    }

    void MouseInput () {
        // Z wins over M or a click pressed in the same frame.
        if(Input.GetKeyDown(KeyCode.Z))
            MainController.instance.birdLeft.GetComponent<BirdController>().Fly (true);
        else if(Input.GetKeyDown(KeyCode.M) || Input.GetMouseButtonDown(0)) {
            // The mouse position is checked even for the M key, so M or a click while the pointer
            // is over the pause button flaps no bird.
            if(RectTransformUtility.RectangleContainsScreenPoint(pauseButton.GetComponent<RectTransform>(), new Vector2 (Input.mousePosition.x, Input.mousePosition.y)))            
                return;
            MainController.instance.birdRight.GetComponent<BirdController>().Fly (true);
        }
            
    }
}
