/*
 * Turns the first touch, or a left mouse click in the editor, into a firework explosion, up to
 * maxExplodeNum per round. Input is ignored until StartTouch is called and while paused. Each
 * firework is handed to the scene's GameSceneController, which enables its screenshot button once
 * the limit is reached.
 */
using UnityEngine;

public class TouchController: InGameBehaviour
{
	public FireworkController explodePrefab;
	
	private GameSceneController	controller;
	private int 	explodeNum = 0;
	public  int		maxExplodeNum = 1;
	
	private bool 	isStarted	= false;
	
	void Awake()
	{
		controller = FindObjectOfType<GameSceneController>();
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if(!isStarted || isPaused) return;
		
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch (0);
	
	        switch (touch.phase)
	        {
			case TouchPhase.Began:
				HandleTouchBegin(touch.position);
				break;

			case TouchPhase.Moved:
				break;
			case TouchPhase.Stationary:
				break;
			case TouchPhase.Ended:
				break;
			case TouchPhase.Canceled:
				break;
			}
		}
		
		
		if(Application.isEditor)
		{
			// Left mouse button down first time
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 pos = Input.mousePosition;
				HandleTouchBegin(pos);
			}
		}
	}
	
	private void HandleTouchBegin(Vector3 touchOnScreen)
	{
		// Once the limit is reached, further touches do nothing until Reset.
		if(explodeNum >= maxExplodeNum) return;
		
		// For a camera at z = -10 tilted to an x angle of 330, the angle is 30 and the depth
		// passed is about 8.66.
		float angle = 360.0f - Camera.main.transform.eulerAngles.x;
		float zCamera = Camera.main.transform.position.z * Mathf.Cos(angle * Mathf.PI / 180.0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(touchOnScreen.x, touchOnScreen.y, -zCamera));

		Debug.Log("touch screen: " + touchOnScreen);
		Debug.Log("touch world: "  + position);
				
		GameObject exploded = (GameObject)Instantiate(explodePrefab.gameObject);
		FireworkController firework = exploded.GetComponent<FireworkController>();
		
		// Scales x and y by the camera's distance to z = 0 over its distance to the point, e.g. 10
		// / 8.66 ≈ 1.15, and then places the firework at z = 0.
		float factor = Mathf.Abs(Camera.main.transform.position.z)
			/ Mathf.Abs(Camera.main.transform.position.z - position.z);
		Debug.Log("factor: " + factor);
		
		exploded.transform.position = new Vector3(position.x * factor, position.y * factor, 0);
		
		firework.Explode(false);
		
		firework.controller = controller;
		firework.controller.RegisterFirework(firework);
		
		explodeNum++;
		
		// With maxExplodeNum at 1, the first touch already enables the screenshot button.
		if(!IsTouchable())
		{
			controller.EnableScreenshotButton();
		}
	}
	
	public void StartTouch()
	{
		isStarted = true;
	}
	
	public bool IsStarted()
	{
		return isStarted;
	}
	
	public bool IsTouchable()
	{
		if(!isStarted)
			return false;
			
		if(explodeNum >= maxExplodeNum)
			return false;
		
		return true;
	}
	
	public void Reset()
	{
		// restart game
		explodeNum 	= 0;
		// After Reset, StartTouch must be called again before touches count.
		isStarted	= false;
	}
}
