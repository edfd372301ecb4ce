/*
 * Emits without limit, picking each kind with odds in proportion to its emitNum and varying the
 * wait between launches. Every avgChangeInterval seconds AfterUpdate redraws an average and a
 * range, and AfterEmit draws the next wait from them.
 */
using UnityEngine;

public class RandomEmitterController : EmitterController
{
	public float minAvgEmissionDuration;
	public float maxAvgEmissionDuration = 1f;
	public float avgChangeInterval = 5f;
	public float minEmissionDuration = 1f;
	public float maxEmissionDuration = 2f;
	public EmissionData[] emissionDatas;

	public float currentMinEmissionDuration;
	public float currentMaxEmissionDuration;
	public float avgEmissionDuration;
	private float avgChangeTime;

	protected int maxRand;

	// Use this for initialization
	void Start () 
	{
		if ( isAutoStart )
		{
			StartEmission();
		}
		foreach ( EmissionData data in emissionDatas )
		{
			maxRand += data.emitNum;
		}

		currentMinEmissionDuration = minEmissionDuration;
		currentMaxEmissionDuration = maxEmissionDuration;
	}

	public override bool CanEmit()
	{
		return true;
	}

	protected override GameObject GetNextEmission()
	{
		// With emitNum values 3 and 1, maxRand is 4, so a rand of 0 to 2 picks the first kind and
		// a rand of 3 picks the second.
		int rand = Random.Range( 0, maxRand );
		int cumulativeNum = 0;

		foreach ( EmissionData data in emissionDatas )
		{

			cumulativeNum += data.emitNum;
			if ( rand < cumulativeNum )
			{
				return data.firework.gameObject;
			}
		}
		// This is reached when no band catches rand, for example when all emitNum values are zero.
		return emissionDatas[ 0 ].firework.gameObject;

	}

	public override void AfterEmit ()
	{
		// While avgEmissionDuration is still zero, the wait is drawn between minEmissionDuration
		// and maxEmissionDuration, which is 1 to 2 seconds by default.
		emissionDuration = avgEmissionDuration + Random.Range( currentMinEmissionDuration, currentMaxEmissionDuration );
	}

	protected override void AfterUpdate()
	{
		avgChangeTime += Time.deltaTime;
		if ( avgChangeTime > avgChangeInterval )
		{
			avgEmissionDuration = Random.Range( minAvgEmissionDuration, maxAvgEmissionDuration );
			currentMinEmissionDuration = Random.Range( minEmissionDuration / 5, minEmissionDuration ) * avgEmissionDuration;
			currentMaxEmissionDuration = currentMinEmissionDuration + Random.Range( maxEmissionDuration / 10, maxEmissionDuration ) * avgEmissionDuration;
			avgChangeTime = 0;
		}
	}
}
