/*
 * Holds an Image reference for other code to set.
 */
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	

public class HpGeniusItem : MonoBehaviour
{
	public Image _view;
}
