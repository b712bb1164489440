/*
 * Name, level and bottle labels for a health bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpInfoLink : MonoBehaviour {

	public Text _name;
	public Text _lv;
	public Text _bottle;

	private string _v_name;
	private int _lastLv = -1;
	private int _lastBottle = -1;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SetShowName(string name)
	{
		if(_name != null){
			_name.text = name;
		}
	}
	/// <summary>
	/// Stores the name without showing it, and only when a _name label is assigned; SetShowName
	/// shows text.
	/// </summary>
	public void SetName(string name)
	{
		if(_name != null){
			_v_name = name;
		}
	}
	public string GetName()
	{
		return _v_name;
	}
	public void SetLv(int lv)
	{
		// Rewrites the label only on a change; the initial -1 makes any other first value write.
		if(_lv != null && _lastLv != lv){
			_lastLv = lv;
			_lv.text = lv.ToString();
		}
	}
	public void SetBottle(int bottle)
	{
		if(_bottle != null && _lastBottle != bottle){
			_lastBottle = bottle;
			_bottle.text = bottle.ToString();
		}
	}
}
