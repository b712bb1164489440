/*
 * When marked user-set, takes a handle for its layer SID at start, fixes the order to _orderId and
 * applies it to its own object, bypassing its own lock.
 */
using UnityEngine;

public class LayerLock : MonoBehaviour
{
	public int _layerNameSid;
	public bool _userSet;	// 是否是用户设置
	public int _orderId;

	// Use this for initialization
	void Start ()
	{
		if (_userSet)
		{
			LayerHandle layerHandle = LayerManage.CreateLayerHandle(_layerNameSid);
			layerHandle.sortingOrder = _orderId;
			layerHandle.UserSetLayer(this.gameObject, true);
		}
	}
}
