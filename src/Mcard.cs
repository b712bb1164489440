/*
 * Holds a SpriteRenderer reference for other code to set.
 */
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	
public class Mcard : MonoBehaviour
{
	public SpriteRenderer _view;
}
