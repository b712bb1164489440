/*
 * Attaches an empty component whose Start and Update callbacks do nothing.
 */
using UnityEngine;


public class HeroLogo : MonoBehaviour {

	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
