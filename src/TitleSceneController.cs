using UnityEngine;

/// <summary>
/// Title scene. Init runs in Awake, before any Start callback.
/// </summary>
public class TitleSceneController : SceneController
{
    void Awake()
    {
        Init();
    }

	// Use this for initialization
	void Start()
    {
	    
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}
}
