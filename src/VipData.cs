/*
 * Holds three daily integer values set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class VipData : MonoBehaviour {
	public int dayVit;
		public int daySj;
	public int dayCap; 
}
