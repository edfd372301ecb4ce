/*
 * Works like the fixed-count emitter, but the kinds come from GetAllAvailableHanabiData and their
 * emitNum values are rescaled to add up to maxEmitNum before being shuffled into mEmissionOrder.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserDataEmitter : EmitterController 
{
	public EmissionData[] emissionDatas;

	private GameObject[] mEmissionOrder;

	// Use this for initialization
	void Start () 
	{
		if ( isAutoStart )
		{
			StartEmission();
		}

		emissionDatas = GetAvailableEmissions ();

		int totalNum = 0;
		foreach ( EmissionData data in emissionDatas )
		{
			totalNum += data.emitNum;
		}
		int sum = 0;
		foreach ( EmissionData data in emissionDatas )
		{
			// Each share is truncated, so counts 1 and 2 with a maxEmitNum of 100 become 33 and
			// 66, which sum to 99.
			int newNum = ( int ) ( ( float )data.emitNum / totalNum * maxEmitNum ) ;
			data.emitNum = newNum;
			sum += newNum;
		}			
		if ( sum < maxEmitNum )
		{
			// The shortfall from truncation goes to the first kind so that the shuffle fills every
			// slot of mEmissionOrder; in the example above it gets 34.
			emissionDatas[ 0 ].emitNum += maxEmitNum - sum;
		}

		List<int> listIndecies = new List<int>();
		for ( int i = 0; i < maxEmitNum; i ++ )
		{
			listIndecies.Add( i );
		}
		mEmissionOrder = new GameObject[ maxEmitNum ];
		foreach ( EmissionData data in emissionDatas )
		{
			for ( int i = 0; i < data.emitNum; i ++ )
			{
				int randomIndex = Random.Range( 0, listIndecies.Count );
				int order = listIndecies[ randomIndex ];
				mEmissionOrder[ order ] = data.firework.gameObject;
				listIndecies.RemoveAt( randomIndex );
			}
		}		
		controller.UpdateMaxNumLabel (maxEmitNum);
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

	protected override GameObject GetNextEmission()
	{
		return mEmissionOrder[ mEmitNum ];
	}
}
