/*
 * Bridges game calls to the Android Java side through UnityPlayer.currentActivity. Single returns
 * s_SdkApi, creating a persistent "MainEvent" object on first use. Each outbound call returns
 * silently when the activity object is missing. buyItem and toExchangeCode store the caller's
 * UnityAI in static _eventAi. buyItemResult and toExchangeResult later trigger success or failure
 * on it and clear it, so a second request made before a result arrives replaces the first caller.
 */
using UnityEngine;
using UnityEngine.UI;

public class SdkApi:MonoBehaviour
{
	public class ExchangeCodeResult
	{
		public class Goods
		{
			public int id;
			public int num;
		}

		public int succ;
		public string goods;

		public Goods[] _goods;

		/// <summary>
		/// Splits goods on ';' into units and each unit on ',' into id and num. Example: "3,10;5,2"
		/// gives (3,10) and (5,2). A unit with fewer than two integers makes indexing or int.Parse
		/// throw.
		/// </summary>
		public void ParseGoods()
		{
			//[;] id与num;;

			string unitStr = @"[;]";
			string itemStr = @"[,]";

			string[] aryInfo = System.Text.RegularExpressions.Regex.Split(goods, unitStr);

			_goods = new Goods[aryInfo.Length];

			for (int index = 0; index != aryInfo.Length; index++) {


				string[] ary = System.Text.RegularExpressions.Regex.Split(aryInfo [index], itemStr);

				_goods [index] = new Goods ();
				_goods [index].id = int.Parse (ary [0]);
				_goods [index].num = int.Parse (ary [1]);

			}
				
		}

	}

	AndroidJavaClass _androidJavaClass;
	AndroidJavaObject _androidJavaObject;
	public static ExchangeCodeResult s_exchangeCodeResult;

	static UnityAI _eventAi;

	public Text _textOut;

	static SdkApi s_SdkApi;

	void Awake()
	{

		// Awake destroys this GameObject whenever s_SdkApi is already set; Awake itself never
		// assigns s_SdkApi.
		if (s_SdkApi != null) {
			Destroy (this.gameObject);
			return;
		}

		if (s_SdkApi == null) {
			
			this.name = "MainEvent";
			DontDestroyOnLoad (this.gameObject);
			
		}

		// The two lookups have separate try blocks. If the class lookup failed, the GetStatic call
		// below throws on a null reference and is caught there, leaving _androidJavaObject null.
		try
		{
			_androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 




			if (_androidJavaClass == null) {
				Debug.Log("com.unity3d.player.UnityPlayer NULL");
			}

		} catch(System.Exception exception)
		{
			// Shows the exception text on screen when an output Text is wired.
			if (_textOut != null) {
				_textOut.text = exception.ToString ();
			}
			Debug.Log(exception);

		}

		try
		{
			_androidJavaObject = _androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");

			if (_androidJavaObject == null) {
				Debug.Log("currentActivity NULL");
			}

		} catch(System.Exception exception)
		{
			if (_textOut != null) {
				_textOut.text = exception.ToString ();
			}
			Debug.Log(exception);
		}

	}

	public void Test()
	{
		testSdk ();
	}
	
	static public SdkApi Single
	{
		get{
	
			if(s_SdkApi == null)
			{

				GameObject go = new GameObject("MainEvent");
				DontDestroyOnLoad(go);
				s_SdkApi = go.gameObject.AddComponent<SdkApi>();
			}
	
			return s_SdkApi;
		}
	}


	public void Init()
	{  
		
		
	}

	public string testSdk()
	{
		// Checks the class handle, but the call below goes through the activity object.
		if (_androidJavaClass == null) {
			if (_textOut != null) {
				_textOut.text = "has null";
			}
			return "has null";
		}

		string s = _androidJavaObject.Call<string>("testSdk");
		if (_textOut != null) {
			_textOut.text = s;
		}

		return s;
	}


	public void guideLog(int guideId ,int guidestep,int status ) 
	{
		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_androidJavaObject.Call ("guideLog", guideId, guidestep, status); 

	}


	public void fightLog(int hanleID,int sceneId,string sceneName,int status,int level ) 
	{
		if(_androidJavaObject == null) 
		{ 
			return; 
		} 


		_androidJavaObject.Call ("fightLog", hanleID,sceneId,sceneName,status,level); 


	}


	public void buyHandle(int status,int packageid) 
	{
		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		// Invokes a static Java method on the activity's class rather than an instance method.
		_androidJavaObject.CallStatic ("buyHandle", status,packageid); 

	}


	public void buyItem(string id,UnityAI eventAi)
	{
		Debug.Log ("buyItem:" + id);

		if (_androidJavaObject == null) {
			return;
		}

		// Remembered for the asynchronous result callback; set only after the activity check
		// passes.
		_eventAi = eventAi;

		_androidJavaObject.CallStatic("buyItem",id);
	}


	public void toExchangeCode(string code,UnityAI eventAi)
	{  
		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_eventAi = eventAi;  
		Debug.Log ("toExchangeCode:" + code);


		_androidJavaObject.Call("toExchangeCode", code); 

	}

	public void toBug(string content,string contact)
	{  
		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_androidJavaObject.Call("toBug", content,contact); 

	}

	public void moreGame()
	{
		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_androidJavaObject.Call("moreGame"); 

	}


	public void aboutus()
	{
		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_androidJavaObject.Call("aboutus"); 

	}

	public void onExit()
	{

		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_androidJavaObject.Call("onExit"); 
	}

	public void getSwitchInfo() 
	{


		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_androidJavaObject.CallStatic("getSwitchInfo" );
	}

	/// <summary>
	/// 获取游戏版本号.
	/// </summary>
	public void getGameVersion() 
	{


		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_androidJavaObject.Call("getGameVersion");
	}


	public void getGameClear() 
	{

		if(_androidJavaObject == null) 
		{ 
			return; 
		} 

		_androidJavaObject.Call("getGameClear");

	}

	/// <summary>
	/// 获取复制的文字.
	/// </summary>
	public string getPasteText() 
	{


		if(_androidJavaObject == null) 
		{ 
			return string.Empty; 
		} 

		// Returns an empty string when there is no activity object.
		return _androidJavaObject.Call<string>("getPasteText");
	}

	/// <summary>
	/// 测试结交的方法
	/// </summary>
	public void testJaveCall()
	{
		if (_textOut != null) {
			_textOut.text = "testJaveCall";

		}

	}

	/// <summary>
	/// 购物返回值
	/// </summary>
	public void buyItemResult(string  status)
	{
		Debug.Log ("buyItemResult:" + status);

		if (_eventAi != null) {

			// Only the exact string "1" counts as success.
			if (status.Equals ("1")) {
				_eventAi.Trigger (GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._购买__成功);
			} else {
				_eventAi.Trigger (GameEnum.TriggerSource.Event,ThreadDefine.TriggerSelect._购买__失败);
			}
			_eventAi = null;
		}
	}

	/// <summary>
	/// 兑换CDKEY
	/// </summary>
	public void toExchangeResult(string  result)
	{
		Debug.Log ("toExchangeResult:" + result);

		if (_eventAi != null) {

			// JsonUtility fills succ and goods; _goods stays empty until ParseGoods runs on
			// success.
			s_exchangeCodeResult =  JsonUtility.FromJson<ExchangeCodeResult>(result);
			if (s_exchangeCodeResult.succ == 1) {

				s_exchangeCodeResult.ParseGoods ();
				// The parsed result is passed to HCDZ獲得道具 before the success trigger fires.
				HCDZ获得道具.Create (s_exchangeCodeResult);

				_eventAi.Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._购买__成功);
			} else {
				_eventAi.Trigger (GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._购买__失败);
			}
			_eventAi = null;
		}
	}
	

}
