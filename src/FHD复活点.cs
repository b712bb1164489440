/*
 * Moves the spawn-point transform to _新位置, calling ForceRecord on any BornHero first. It does
 * nothing unless both transforms are set.
 */
using UnityEngine;

public class FHD复活点 : MonoBehaviour {

	// Use this for initialization
	public Transform _出生点对象;
	public Transform _新位置;

	public FHD复活点()
	{

	}

	public void Execute()

	{

		if (_出生点对象 != null && _新位置 != null)
		{

			BornHero bornHero = this.GetComponent<BornHero>();

			if (bornHero != null) {

				bornHero.ForceRecord();


			}

			_出生点对象.position = _新位置.position;


		}

	}



}
