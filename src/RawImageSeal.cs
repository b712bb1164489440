/*
 * Draws a screen-sized overlay that darkens the screen, stamps _posText images into it, and
 * decides which pointer hits it blocks, firing tutorial events at the stamped spots. All instances
 * share one static texture filled with half-transparent black. After a delay, each RawData copies
 * its image into that texture at _pos and records the pixel range it covered.
 * IsRaycastLocationValid reads those ranges, and OnDisable paints them back to the background
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class RawImageSeal : MonoBehaviour, ICanvasRaycastFilter {
	private RawImage _rawImage;
	private Texture2D _rawTexture;
	public Color _color;
	public float _transparency = 1.0f;
	public bool _autoScale 	= false;
	public bool _update     = false;
	public float _delayUpdate = 0.5f;
	private float _delayUpdatePass;
	
	public UnityAI _eventAI;
	public bool	_useFixed 	= false;
	public bool _AllRaycast 	= false;
	public bool _eventBackOpenInput = false;
	[System.Serializable]
	public class RawData{
		public Texture2D _posText;
		public Vector2   _pos;
		public string	 _tutorialDefineName;
		public bool 	 _tutorialTirgger;
		public bool 	 _autoScale;
		/// <summary>
		/// Sets the clickable area: 0.5 gives exactly the stamped range, and the default 1.0
		/// doubles its width and height around the same centre.
		/// </summary>
		public float	 _selectScale = 1.0f;
		public RectTransform[] _同步位置;
		
		public class Range{
			public Vector2 W;
			public Vector2 H;
		}
		
		/// <summary>
		/// W holds the covered x span and H the y span, each as from..to. The range stays null
		/// until a copy succeeds, and raycasts and OnDisable skip a null range.
		/// </summary>
		[HideInInspector]
		public Range	_range;
		[HideInInspector]
		public Texture2D 	_rawTexture;

		/// <summary>
		/// Axis-separation test for rectangles given as corner plus size: false when one lies
		/// wholly to one side of the other on x or y. Edges that only touch count as no overlap.
		/// </summary>
		public bool isCollsionWithRect (int x1, int y1,  int w1, int h1, int  x2,  int  y2,  int  w2,  int  h2	) {     
			if(x1 >= x2 && x1 >= x2 + w2){    
				return false;
			}
			else if (x1 <= x2 && x1 + w1 <= x2) {    
				return false;
			}
			else if(y1 >= y2 && y1 >= y2 + h2){    
				return false;
			}
			else if(y1 <= y2 && y1 + h1 <= y2){    
				return false;
			}
			return true;
			
			
		}
		
		public class CpRect{
			public int srcX;
			public int srcY;
			public int dstX;
			public int dstY;
			public int width;
			public int height;
		}
		/// <summary>
		/// Returns null when there is no overlap; SetPos then copies nothing and leaves _range as
		/// it was.
		/// </summary>
		CpRect CalculateCopyData(int x1, int y1,int targetWidth,int targetHight, int centerX, int centerY, int w2, int h2){
			if(!isCollsionWithRect(x1,y1,targetWidth,targetHight,centerX,centerY,w2,h2)){
				return null;
			}
			
			CpRect cpRect = new CpRect();
			
			if(centerX <= 0){
				cpRect.srcX = 0;
				cpRect.width = w2+centerX;
				cpRect.width = Mathf.Min(targetWidth,cpRect.width);
				cpRect.dstX  = 0-centerX;
			}else{
				cpRect.srcX = centerX - (int)(w2*0.5f);
				cpRect.width = Mathf.Min(targetWidth - centerX,w2);
				cpRect.dstX = 0;
			}


			if(centerY <= 0){
				cpRect.height = h2+centerY;
				cpRect.srcY = 0;
				cpRect.height = Mathf.Min(targetHight,cpRect.height);
				cpRect.dstY  = 0-centerY;
			}else{
				cpRect.srcY = centerY - (int)(h2*0.5f);
				cpRect.height = Mathf.Min(targetHight - cpRect.srcY ,h2);
				cpRect.dstY = 0;
			}
			
			
			// The returned rectangle comes from these edges, with the stamp centred on (centerX,
			// centerY). Example: texture 800x600, stamp 100x80 at (30,300) gives left -20, right
			// 80, bottom 260 and top 340. Because left is below 0, the width is cut to 80 and
			// reading starts at x 20 of the stamp, giving srcX 0, srcY 260, width 80, height 80,
			// dstX 20, dstY 0.
			int left 	= centerX -(int)(w2*0.5f);
			int right   = centerX +(int)(w2*0.5f);
			int top    	= centerY +(int)(h2*0.5f);
			int bottom 	= centerY -(int)(h2*0.5f);
			
			int ww = w2;
			int hh = h2;
			
			int dtx = 0;
			int dty = 0;
			
			if( left < 0 )  {
				ww += left;
				dtx -= left;
				left = 0;
			}

			if( right > targetWidth ){
				int diff =  targetWidth - right;
				ww += diff;
			}
			
			if(top < 0){
				hh += top;
				dty += top;
			}
			
			if(bottom > targetHight)
			{
				int diff =  targetHight - bottom;
				hh -= diff;
			}
			
			// SetPos uses srcX/srcY as the write position in the shared texture and dstX/dstY as
			// the read offset inside _posText.
			cpRect.srcX = left;
			cpRect.srcY = bottom;
			cpRect.width = ww;
			cpRect.height = hh;
			cpRect.dstX = dtx;
			cpRect.dstY = dty;
			
			return cpRect;
		}
		
		/// <summary>
		/// Moves the linked RectTransforms to _pos, copies the stamp row by row into rawTexture,
		/// and uploads it with Apply. That upload also carries earlier pixel changes, such as the
		/// background fill.
		/// </summary>
		public void SetPos(Texture2D rawTexture){
			
			if(!_tutorialDefineName.Equals(string.Empty)){
				_pos = TutorialDefineMamge.GetScreenPos(_tutorialDefineName);
			}
			
			for(int t=0;t!=_同步位置.Length;t++){
				RectTransform rT=_同步位置[t].gameObject.GetComponent<RectTransform>();
				if(rT!=null){
					rT.position = _pos;
				}
			}
			int dy 				= 0;
			CpRect cpRect 		= CalculateCopyData(0,0,rawTexture.width,rawTexture.height,(int)_pos.x,(int)_pos.y,_posText.width,_posText.height);			
			if(cpRect!=null){
				for(int y = 0; y !=  cpRect.height; y++){
					// Copies only rows whose target y lies strictly between 0 and the texture
					// height, so rows off the texture are skipped instead of being passed to
					// SetPixels.
					if(((cpRect.srcY+dy > 0) && (cpRect.srcY+dy < rawTexture.height))){
						Color []colors = _posText.GetPixels (cpRect.dstX, cpRect.dstY+dy, cpRect.width, 1);
						rawTexture.SetPixels (cpRect.srcX, cpRect.srcY+dy, cpRect.width, 1, colors);
					}
					dy ++;
				}
				
				_rawTexture = rawTexture;
				_range = new Range();
				// Continuing the example, W becomes 0..80 (0 - 20 + 100) and H becomes 260..340,
				// both clamped to the texture size.
				_range.W.x = Mathf.Max(cpRect.srcX,0);
				_range.W.y = Mathf.Max(cpRect.srcX - cpRect.dstX + _posText.width,0);
				_range.W.y = Mathf.Min (_range.W.y,rawTexture.width);
				_range.H.x = Mathf.Max(cpRect.srcY,0);	
				_range.H.y = (cpRect.srcY + _posText.height);
				_range.H.y = Mathf.Max(0,Mathf.Min (_range.H.y,rawTexture.height));
			}
			rawTexture.Apply ();
		}
	}
	
	public RawData [] _rawData;
	/// <summary>
	/// Shared by every instance and built once, on the first Awake, at the screen size of that
	/// moment.
	/// </summary>
	static Texture2D s_rawTexture = null;
	static Color s_bgColor;

	
	void Awake () {
		_rawImage = transform.GetComponent<RawImage>();
		// Stays fully transparent until Apply sets opaque white, so the overlay is invisible
		// during the start delay.
		_rawImage.color = new Color(1,1,1,0);
		if(_rawData!=null){
			foreach(RawData data in _rawData){
				if (data._同步位置 != null){
					for (int t=0;t!=data._同步位置.Length;t++ ) {
						// Linked elements are parked far off screen until SetPos moves them to
						// their spot.
						data._同步位置 [t].position =  new Vector3(-5000.0f,-5000.0f,0);
					}
				}
			}
		}
		
		_rawImage = transform.GetComponent<RawImage>();
		
		if(s_rawTexture == null){
			InitRawImage();
		}
		_rawTexture = s_rawTexture;
		
		_rawImage.texture = _rawTexture;
		_update = true;
	}
	
	
	/// <summary>
	/// Fills the texture one row at a time from a single reused row buffer. No Apply happens here,
	/// so the fill reaches the GPU with the first SetPos.
	/// </summary>
	public static void InitRawImage(){
		s_rawTexture = new Texture2D(Screen.width  , Screen.height , TextureFormat.ARGB32, false);
		Color []allBgColor = new Color[Screen.width];
		s_bgColor = new Color(0,0,0,0.5f);
		
		for(int x=0;x!=Screen.width;x++){
			allBgColor[x] = s_bgColor;
		}
		
		for(int y=0;y!=Screen.height;y++){
			s_rawTexture.SetPixels (0,y,Screen.width,1,allBgColor);
		}
	}

	/// <summary>
	/// _useFixed picks the clock: real time for Update or fixedTime for FixedUpdate. The first
	/// Apply waits _delayUpdate seconds on that clock.
	/// </summary>
	void Start () {
		if(!_useFixed){
			_delayUpdatePass = Time.realtimeSinceStartup + _delayUpdate; 
		}else{
			_delayUpdatePass = Time.fixedTime + _delayUpdate; 
		}
	}

	void Awake2 () {
		_rawImage = transform.GetComponent<RawImage>();
		
		if(s_rawTexture == null){
			InitRawImage();
		}
		
		_rawTexture = s_rawTexture;
		
		_rawImage.texture = _rawTexture;
		_update = true;
	}
	void Update () {
		if(!_useFixed){
			if(_delayUpdatePass > Time.realtimeSinceStartup){
				return ;
			}
			if(!_update){
				return ;
			}
			// Cleared before Apply, so one request from Awake or UpdateOnce draws only once.
			_update = false;

			Apply();
		}
		
		
	}

	public void Apply()
	{
		Color tempColor = _color;
		tempColor.a = _transparency;
		_rawImage.color =  new Color(1,1,1,1);
		if(_rawData!=null){
			foreach(RawData data in _rawData){
				data.SetPos(_rawTexture);
			}
		}
	}
	
	public void UpdateOnce(){
		_update = true;
	}

	public int _guideId;
	public int _guidestep;
	public int _status;
	void FixedUpdate () {
		if(_useFixed){
			if(_delayUpdatePass > Time.fixedTime){
				return ;
			}
			if(!_update){
				return ;
			}
			_update = false;
			Apply();
		}
		// Runs every fixed step whichever clock is in use, setting again the skip flag that a
		// click or OnDisable may have cleared.
		TutorialDefineMamge.SetSkipColliderTouch(true);
		
	}
	
	/// <summary>
	/// For a canvas raycast filter, true means this overlay takes the hit and false lets it
	/// through. A point strictly inside a widened range, on the frame the left button goes down,
	/// logs the guide step and fires the tutorial and _eventAI triggers. The hit then passes
	/// through, unless _AllRaycast is set; in that case later entries are checked too and the
	/// overlay still takes the hit.
	/// </summary>
	public bool IsRaycastLocationValid (Vector2 screenPoint, Camera eventCamera)                                                                                       
	{
		foreach(RawData data in _rawData){
			if(data._range != null){
				Vector2 _wVec;
				_wVec = new Vector2();
				// Example: W of 100..200 with _selectScale 1.0 gives _diff = 100 - 50 = 50, so x
				// must fall inside 50..250.
				float _diff = (data._range.W.y - data._range.W.x) * data._selectScale - (data._range.W.y - data._range.W.x) * 0.5f;
				_wVec.x  = data._range.W.x  - _diff;
				_wVec.y  = data._range.W.y  + _diff;

				Vector2 _hVec;
				_hVec = new Vector2();
				_diff = (data._range.H.y - data._range.H.x) * data._selectScale - (data._range.H.y - data._range.H.x) * 0.5f;
				_hVec.x  = data._range.H.x  - _diff;
				_hVec.y  = data._range.H.y  + _diff;
				
				if(screenPoint.x > _wVec.x && 
				   screenPoint.x < _wVec.y &&					
				   screenPoint.y > _hVec.x &&
				   screenPoint.y < _hVec.y){

					if(Input.GetMouseButtonDown(0))
				   	{
					SdkApi.Single.guideLog(_guideId,_guidestep,_status);
				   		if(data._tutorialTirgger && (!data._tutorialDefineName.Equals(string.Empty))){
							UnityAI unityAI = TutorialDefineMamge.GetUnityAI(data._tutorialDefineName);
							if(unityAI!=null){
				   				unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._触摸__教程点击);
							}
				   		}
						if(!_eventBackOpenInput){
							TutorialDefineMamge.SetSkipColliderTouch(false);
						}
				   		_eventAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__点击);
				   	}
				   
				   if(!_AllRaycast)
				   {
						return false;
				   }
				}
			}
			
		}
		
		return true;                     
	}
	
	void OnEnabled(){
		TutorialDefineMamge.SetSkipColliderTouch(true);
	}
	/// <summary>
	/// Restores the background colour over each recorded range with SetPixel; these pixels are
	/// uploaded by the next Apply in SetPos.
	/// </summary>
	void OnDisable() {
		if(!_eventBackOpenInput){
			TutorialDefineMamge.SetSkipColliderTouch(false);
		}
		
		if(_rawData!=null){
			foreach(RawData data in _rawData){
				if(data._range!=null){
					for(int y=(int)data._range.H.x;y!=(int)data._range.H.y;y++){
						for(int x=(int)data._range.W.x;x!=(int)data._range.W.y;x++){
							s_rawTexture.SetPixel (x,y,s_bgColor);
						}
					}
				}
			}
		}
	}
}
