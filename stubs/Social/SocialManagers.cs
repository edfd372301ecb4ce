// Stand-in for the Facebook and Twitter sign-in and posting services: no network. A stand-in user
// is logged in after a short wait, as a sign-in round trip would take, and a post prints its
// message and the size of its image.
using System;
using System.Collections;
using UnityEngine;

public class SocialManager : MonoBehaviour
{
	public float loginSeconds = 0.1f;

	protected static T Create<T>() where T : SocialManager
	{
		var go = new GameObject(typeof(T).Name);
		DontDestroyOnLoad(go);
		return go.AddComponent<T>();
	}

	public void LogIn(Action callback)
	{
		StartCoroutine(WaitAndLogIn(callback));
	}

	private IEnumerator WaitAndLogIn(Action callback)
	{
		yield return new WaitForSeconds(loginSeconds);
		Debug.Log(name + ": logged in as the stand-in user");
		callback();
	}

	public void PostScreehShot(string message, Texture2D texture, Action callback)
	{
		Debug.Log(name + " post: \"" + message + "\" with a " + texture.width + "x" + texture.height + " image");
		callback();
	}
}

public class FacebookManager : SocialManager
{
	private static FacebookManager instance;

	public static FacebookManager Instance { get { return instance ?? (instance = Create<FacebookManager>()); } }
}

public class TwitterManager : SocialManager
{
	private static TwitterManager instance;

	public static TwitterManager Instance { get { return instance ?? (instance = Create<TwitterManager>()); } }
}
