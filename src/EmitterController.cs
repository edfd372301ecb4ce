/*
 * Spawns firework prefabs from this object at a set interval until a count is reached. While
 * started and not paused, Update adds up frame time. Once emissionDuration is passed and CanEmit
 * agrees, it takes a prefab from GetNextEmission and hands it to Emit, which places and launches
 * it. Subclasses change the pick, the limit and the timing through the virtual hooks. Nothing
 * spawns until StartEmission runs or isAutoStart is set, and Reset stops emission and clears the
 * counters.
 */
using UnityEngine;

public class EmitterController : InGameBehaviour
{
	public GameObject fireworkPrefab;
	public float emissionDuration = 0.02f;
	public float minSpeedX;        // 花火の初速度X
	public float maxSpeedX; // 花火の初速度X
	public float minSpeedY = 15f;       // 花火の初速度Y
	public float maxSpeedY = 25f;   // 花火の初速度Y

	public float minX = -15f ;  // 花火が打ち上がるx座標の下限
	public float maxX = 15f ;  // 花火が打ち上がるx座標の上限
	public bool isAutoExplode;
	public bool isAutoStart;
	public int maxEmitNum = 100;    // 放出する花火の数
	public bool isNoChanin;

	protected GameSceneController controller;

	private bool isStarted;
	private float mTime;
	protected int mEmitNum;

	void Awake() 
	{
		// Awake finds it before any Start runs, so subclass Start methods can already call it, and
		// every spawned firework is given this reference.
		controller = FindObjectOfType<GameSceneController>();
	}

	// Use this for initialization
	void Start ()
	{
		if ( isAutoStart )
		{
			StartEmission ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( !isStarted || isPaused )
			return;

		mTime += Time.deltaTime;
		// The timer resets only when a firework is actually emitted, so while CanEmit is false
		// time keeps piling up.
		if ( mTime  > emissionDuration && CanEmit () )
		{
			GameObject fw = GetNextEmission ();
			Emit ( fw, isAutoExplode, isNoChanin );
			mTime = 0f;
			mEmitNum ++;
		}
		// AfterUpdate runs on every unpaused frame after start, whether or not anything was
		// emitted.
		AfterUpdate ();
	}

	protected virtual void AfterUpdate()
	{
	}

	public void StartEmission()
	{
		isStarted = true;
	}

	protected virtual GameObject GetNextEmission()
	{
		return fireworkPrefab;
	}

	public void Emit( GameObject fireworkPrefab, bool isAutoExplode=false, bool isNoChain=false )
	{
		GameObject firework = ( GameObject )Instantiate( fireworkPrefab );

		// 花火の座標を打ち上げ地点にセットします。
		// x座標は指定の範囲で、y軸とz軸は親と同じ場所にします。
		float x = Random.Range( minX, maxX );
		firework.transform.localPosition = new Vector3( 
			                                               x,                      // 花火が打ち上がるx座標の上限 - 下限の範囲で乱数
			                                               this.transform.localPosition.y,                // y座標は親と同じ
			                                               this.transform.localPosition.z );              // z座標は親と同じ

		// 花火の初速度を指定の範囲で与えます。
		float speedX = minSpeedX == 0 && maxSpeedX == 0 ?
			0f :
			Random.Range( minSpeedX, maxSpeedX ); // 与える初速度で指定する範囲の乱数
		firework.rigidbody.velocity = new Vector3( 
			                                          speedX,              // 花火の初速度X
			                                          Random.Range( minSpeedY, maxSpeedY ), // 花火の初速度Y
			                                          0 );                                  // 花火の初速度Z

		// サイズ
		float size = 1f;
		firework.transform.localScale = new Vector3( 
			                                            size,
			                                            size,
			                                            size );    

		// 花火を打ち上げるメソッドの呼び出し
		FireworkController fwController = firework.GetComponent< FireworkController >();
		// The prefab must carry a FireworkController subclass, and its controller is set before
		// Shoot so the reference is in place during the launch.
		fwController.controller = controller;
		fwController.Shoot( isAutoExplode, isNoChain );

		// AfterEmit runs after launching, so a subclass can choose the wait before the next
		// firework here.
		AfterEmit ();
	}

	public virtual bool CanEmit()
	{
		return mEmitNum < maxEmitNum;
	}

	public virtual void AfterEmit()
	{
	}

	public void Reset()
	{
		isStarted = false;
		mEmitNum = 0;
		mTime = 0;
	}
}
