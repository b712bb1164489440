/*
 * Groups plain data holders, most marked serializable so Unity can store them in fields, inside
 * one outer class that also carries a data list, a class name string and a hash. The only behavior
 * is copying Gravity settings.
 */
using UnityEngine;
using System;

public class GameStruct
{
	public DataList _dataList;
	public string _classTypeName;
	public int _aiclassHash;

	[System.SerializableAttribute]
	public class Gravity
	{
		public bool _valid;
		public float _Gx;
		public float _Gy;
		public float _Gz;
		public float _Gt;
		public float _declineStop;
		public float _StopT;
		/// <summary>
		/// Copies every field into a new instance. All fields are value types, so changing the copy
		/// leaves the source untouched.
		/// </summary>
		public Gravity Clone()
		{
			return new Gravity { _valid=_valid , _Gx=_Gx, _Gy=_Gy,_Gz=_Gz,_Gt=_Gt,_declineStop=_declineStop, _StopT=_StopT };
		}
	}

	[SerializableAttribute]
	public class AudioData
	{
		public int _sid ;
		public AudioClip _clip;
	}

	[SerializableAttribute]
	public class RenderLayerInfo
	{
		public int _sid ;
		public string _name;
		public string _engineLayerName;
	}
	[SerializableAttribute]
	public class EffectUnit
	{
		public int _sid ;
		public GameObject _effectRes;
		public Vector3 _offset;
		public Vector3 _random;
		public GameObject _bindObject;
		public bool _hitPos;
		public int _faceType;
		public DataList _data;

		public int _classHash;
	}

	[SerializableAttribute]
	public class Waggle
	{
		public int sid;
		public float rate;
		public float x;
		public float y;
		public float z;
		public float time;
		public float decay;
	}

    /// <summary>
    /// Unlike the classes above, this class and CountMonitor carry no serializable attribute.
    /// </summary>
    public class BlockResistance
    {
        public int left;
        public int right;
    }

	public class CountMonitor
	{
		public int times;
		public float lastTime;
	}
}
