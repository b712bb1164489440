/*
 * Each frame, hides the icon node when the player has no vip record. Otherwise it shows the node
 * and writes the record's ld into the text whenever ld changes.
 */
using UnityEngine;
using UnityEngine.UI ;

public class VipInfo : MonoBehaviour {
	public RectTransform _node;//vip 图标
	public Text _txt;//vip 等级-- 

  	/// <summary>
  	/// -1 forces the first text write once a record exists.
  	/// </summary>
  	int _num = -1;
	void Start () {
        
    
	}
	
	// Update is called once per frame
	void Update () {
		if (GameDataSave.currPlayerData._vip == null) {
			if(_node.gameObject.activeSelf){
				_node.gameObject.SetActive(false);
			}
						return;
				}
		if(!_node.gameObject.activeSelf){
			_node.gameObject.SetActive(true);
		}
		if (_num != GameDataSave.currPlayerData._vip.ld) {
			_num = GameDataSave.currPlayerData._vip.ld;
			if(_txt != null){
				_txt.text = GameDataSave.currPlayerData._vip.ld.ToString();
			}
		}
		}
	}
