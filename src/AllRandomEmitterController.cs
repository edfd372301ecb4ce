/*
 * Builds a random emitter whose firework kinds come from every entry returned by GetAllHanabiData
 * instead of the inspector, while weighted picking and timing stay with RandomEmitterController.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllRandomEmitterController : RandomEmitterController 
{

	// Use this for initialization
	void Start () 
	{
		if ( isAutoStart )
		{
			StartEmission ();
		}

		// This replaces any inspector array, and each entry's emitNum becomes its weight in
		// maxRand.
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
		List<HanabiData> dataList = HanabiData.GetAllHanabiData ();
		Debug.Log ( "available: "+dataList.Count);
		EmissionData[] ret = new EmissionData[dataList.Count];
		for ( int i = 0; i < dataList.Count; i ++ )
		{
			ret[i] = dataList[i].GetEmissionData ();
		}
		return ret;
	}
}
