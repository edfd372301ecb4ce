/*
 * Emits an exact count of each configured firework kind in shuffled order. Start sums emitNum into
 * maxEmitNum and deals each kind into random free slots of mEmissionOrder, and GetNextEmission
 * reads the slot at the current emit count.
 */
using UnityEngine;
using System.Collections.Generic;

public class FixedNumberMultiEmitterController : EmitterController 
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
		maxEmitNum = 0;

		foreach ( EmissionData data in emissionDatas )
		{
			maxEmitNum += data.emitNum;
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
				// Drawing and removing a random remaining slot number gives each firework its own
				// position, so counts 2 and 1 fill all three slots.
				int randomIndex = Random.Range( 0, listIndecies.Count );
				int order = listIndecies[ randomIndex ];
				mEmissionOrder[ order ] = data.firework.gameObject;
				listIndecies.RemoveAt( randomIndex );
			}
		}
		controller.UpdateMaxNumLabel (maxEmitNum);
	}

	protected override GameObject GetNextEmission()
	{
		return mEmissionOrder[ mEmitNum ];
	}
}
