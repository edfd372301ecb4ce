/*
 * Same as the all-data random emitter, except the pool comes from GetAllAvailableHanabiData, so
 * only the entries that call returns can be picked, weighted by emitNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserDataRandomEmitterController : RandomEmitterController 
{
	// Use this for initialization
	void Start () 
	{
		if ( isAutoStart )
		{
			StartEmission ();
		}

		// This overwrites the inspector array before maxRand is summed from it.
		emissionDatas = GetAvailableEmissions ();
		foreach ( EmissionData data in emissionDatas )
		{
			maxRand += data.emitNum;
		}
		
		currentMinEmissionDuration = minEmissionDuration;
		currentMaxEmissionDuration = maxEmissionDuration;
	}

	EmissionData[] GetAvailableEmissions()
	{
		List<HanabiData> dataList = HanabiData.GetAllAvailableHanabiData ();
		Debug.Log ( "available: "+dataList.Count);
		EmissionData[] ret = new EmissionData[dataList.Count];
		for ( int i = 0; i < dataList.Count; i ++ )
		{
			ret[i] = dataList[i].GetEmissionData ();
		}
		return ret;
	}
}
