/// <summary>
/// UnityAi脚本对象工厂
/// </summary>
public class UnityAIClass
{
	// 单例
	private static UnityAiIndicator s__UnityAiIndicator;
	// 单例
	private static UnityAiIndicatorForceUpdate s__UnityAiIndicatorForceUpdate;
	// 单例
	private static UAiRandomTable s__UAiRandomTable;
	// 单例
	private static UAiRandomIP s__UAiRandomIP;
	// 单例
	private static UAiGroupLoop s__UAiGroupLoop;
	// 单例
	private static UAiForceUpdateThread s__UAiForceUpdateThread;
	// 单例
	private static UnityAiDebugLog s__UnityAiDebugLog;
	// 单例
	private static UAiPrintTime s__UAiPrintTime;
	// 单例
	private static UnityAiNop s__UnityAiNop;
	// 单例
	private static UAiGlobalTrigger s__UAiGlobalTrigger;
	// 单例
	private static UAiSetGameGlobal s__UAiSetGameGlobal;
	// 单例
	private static UAiSetGameGlobalToUserData s__UAiSetGameGlobalToUserData;
	// 单例
	private static UAiIfGameGlobal s__UAiIfGameGlobal;
	// 单例
	private static UAiUserData s__UAiUserData;
	// 单例
	private static UAiUdObject s__UAiUdObject;
	// 单例
	private static UAiIfUserData s__UAiIfUserData;
	// 单例
	private static UAiIfUserDataSetValue s__UAiIfUserDataSetValue;
	// 单例
	private static UAiIfUserDataFace s__UAiIfUserDataFace;
	// 单例
	private static UAiTriggerEventConvey s__UAiTriggerEventConvey;
	// 单例
	private static UAiFunctionRetrunToUserData s__UAiFunctionRetrunToUserData;
	// 单例
	private static UAiGroupParamToUserData s__UAiGroupParamToUserData;
	// 单例
	private static UAiInputPromptToUserData s__UAiInputPromptToUserData;
	// 单例
	private static UAiFindComponent s__UAiFindComponent;
	// 单例
	private static UAiGetPlayerObject s__UAiGetPlayerObject;
	// 单例
	private static PrintUserDataRoleA s__PrintUserDataRoleA;
	// 单例
	private static UAiSetPerdureData s__UAiSetPerdureData;
	// 单例
	private static UAiIfPerdure s__UAiIfPerdure;
	// 单例
	private static UAiPerdureToUserdata s__UAiPerdureToUserdata;
	// 单例
	private static UAiPerdureToUserdataLink s__UAiPerdureToUserdataLink;
	// 单例
	private static BaseDataUnityAi s__BaseDataUnityAi;
	// 单例
	private static IfBaseDataUnityAi s__IfBaseDataUnityAi;
	// 单例
	private static UAiIfBaseDataSetUserData s__UAiIfBaseDataSetUserData;
	// 单例
	private static SetGravityRoleAi s__SetGravityRoleAi;
	// 单例
	private static FaceRoleAi s__FaceRoleAi;
	// 单例
	private static FaceTrigger s__FaceTrigger;
	// 单例
	private static UAiFaceForHit s__UAiFaceForHit;
	// 单例
	private static UAiSetFaceForObject s__UAiSetFaceForObject;
	// 单例
	private static UAiSetFaceForPlayer s__UAiSetFaceForPlayer;
	// 单例
	private static UAiSetFaceForColliderOther s__UAiSetFaceForColliderOther;
	// 单例
	private static DestroyRoleAi s__DestroyRoleAi;
	// 单例
	private static UAiDestroyObject s__UAiDestroyObject;
	// 单例
	private static UAiComponent s__UAiComponent;
	// 单例
	private static UAiObjectChangeColor s__UAiObjectChangeColor;
	// 单例
	private static UAiBindAcetes s__UAiBindAcetes;
	// 单例
	private static UAiTempAcetesGet s__UAiTempAcetesGet;
	// 单例
	private static AiThreadCtrl s__AiThreadCtrl;
	// 单例
	private static UAiThreadTriggerCtrl s__UAiThreadTriggerCtrl;
	// 单例
	private static UAiSetupThreadTrigger s__UAiSetupThreadTrigger;
	// 单例
	private static UAiThreadMonopolyBegin s__UAiThreadMonopolyBegin;
	// 单例
	private static UAiCollideFloorEnter s__UAiCollideFloorEnter;
	// 单例
	private static UAiCollideFloorExit s__UAiCollideFloorExit;
	// 单例
	private static UAiCollideFloor s__UAiCollideFloor;
	// 单例
	private static UAiCollideBlock s__UAiCollideBlock;
	// 单例
	private static UAiCollideMoveScale s__UAiCollideMoveScale;
	// 单例
	private static UAiCollideOtherTrigger s__UAiCollideOtherTrigger;
	// 单例
	private static UAiColliderOtherFace s__UAiColliderOtherFace;
	// 单例
	private static UAiColliderMyFace s__UAiColliderMyFace;
	// 单例
	private static UAiHitIfFace s__UAiHitIfFace;
	// 单例
	private static UAiCameraBlockEnter s__UAiCameraBlockEnter;
	// 单例
	private static UAiCameraBlockExit s__UAiCameraBlockExit;
	// 单例
	private static UAiColliderSuction s__UAiColliderSuction;
	// 单例
	private static UAiSolidBlockEnter s__UAiSolidBlockEnter;
	// 单例
	private static UAiSolidBlockExit s__UAiSolidBlockExit;
	// 单例
	private static UAiColliderMoveToOther s__UAiColliderMoveToOther;
	// 单例
	private static UAiCollideOtherObjctToUserData s__UAiCollideOtherObjctToUserData;
	// 单例
	private static UAiCollideMyBoxToUserData s__UAiCollideMyBoxToUserData;
	// 单例
	private static UAiObjectTriggerEvent s__UAiObjectTriggerEvent;
	// 单例
	private static UAiTriggerMutex s__UAiTriggerMutex;
	// 单例
	private static UAiMove s__UAiMove;
	// 单例
	private static UAiMove2 s__UAiMove2;
	// 单例
	private static UAiPosition s__UAiPosition;
	// 单例
	private static UAiInstantMove s__UAiInstantMove;
	// 单例
	private static UAiPosBindObject s__UAiPosBindObject;
	// 单例
	private static UAiTriggerManage s__UAiTriggerManage;
	// 单例
	private static UAiHpUi s__UAiHpUi;
	// 单例
	private static UAiGenerateAiObject s__UAiGenerateAiObject;
	// 单例
	private static UAiStopGravitation s__UAiStopGravitation;
	// 单例
	private static UAiResumeGravitation s__UAiResumeGravitation;
	// 单例
	private static UAiRenderLayer s__UAiRenderLayer;
	// 单例
	private static UAiObejctRender s__UAiObejctRender;
	// 单例
	private static UAiObjectSetLayer s__UAiObjectSetLayer;
	// 单例
	private static UAiSetCurrentToPlayer s__UAiSetCurrentToPlayer;
	// 单例
	private static UAiSetCurrentToCamera s__UAiSetCurrentToCamera;
	// 单例
	private static UAiSupplyHPScale s__UAiSupplyHPScale;
	// 单例
	private static UAiSelfShapeshift s__UAiSelfShapeshift;
	// 单例
	private static UAiPlayerShapeshift s__UAiPlayerShapeshift;
	// 单例
	private static UAiShapeshiftUnite s__UAiShapeshiftUnite;
	// 单例
	private static UAIExistTrackCustom s__UAIExistTrackCustom;
	// 单例
	private static UAIExistTrackJoin s__UAIExistTrackJoin;
	// 单例
	private static UAiHpScaleJudge s__UAiHpScaleJudge;
	// 单例
	private static UAiTotalHpSync s__UAiTotalHpSync;
	// 单例
	private static UAiFollowHp2 s__UAiFollowHp2;
	// 单例
	private static UAiSetHp s__UAiSetHp;
	// 单例
	private static UAiPlayerEffect s__UAiPlayerEffect;
	// 单例
	private static UAiSyncFace s__UAiSyncFace;
	// 单例
	private static UAiRoleEffect s__UAiRoleEffect;
	// 单例
	private static UAiPlayerInputSet s__UAiPlayerInputSet;
	// 单例
	private static UAiSpriteMaterialReplace s__UAiSpriteMaterialReplace;
	// 单例
	private static UAiFloorShadowEnter s__UAiFloorShadowEnter;
	// 单例
	private static UAiFloorShadowExit s__UAiFloorShadowExit;
	// 单例
	private static UAiInputInstall s__UAiInputInstall;
	// 单例
	private static UAiInputUninstall s__UAiInputUninstall;
	// 单例
	private static UAiMonoBehaviourInput s__UAiMonoBehaviourInput;
	// 单例
	private static UAiInputSave s__UAiInputSave;
	// 单例
	private static UAiInputSwitch s__UAiInputSwitch;
	// 单例
	private static UAiDirPitch s__UAiDirPitch;
	// 单例
	private static UAiDisableSelfInput s__UAiDisableSelfInput;
	// 单例
	private static UAiInputPrompt s__UAiInputPrompt;
	// 单例
	private static UAiInputPromptLid s__UAiInputPromptLid;
	// 单例
	private static UAiInputDownClear s__UAiInputDownClear;
	// 单例
	private static UAiTriggerInput s__UAiTriggerInput;
	// 单例
	private static UAiLoadResource s__UAiLoadResource;
	// 单例
	private static UAiSceneRoleGenerator s__UAiSceneRoleGenerator;
	// 单例
	private static UAiRandomCap s__UAiRandomCap;
	// 单例
	private static UAiFightUIShowAndHide s__UAiFightUIShowAndHide;
	// 单例
	private static UAiSpriteRendererChangeSprite s__UAiSpriteRendererChangeSprite;
	// 单例
	private static UAiSpriteRendererChangeColor s__UAiSpriteRendererChangeColor;
	// 单例
	private static UAiSpriteSwitchMaterial s__UAiSpriteSwitchMaterial;
	// 单例
	private static UAiSpriteRendererChangeTexure s__UAiSpriteRendererChangeTexure;
	// 单例
	private static UAiSpriteHide s__UAiSpriteHide;
	// 单例
	private static UAiImageSetSprite s__UAiImageSetSprite;
	// 单例
	private static UAiImageColor s__UAiImageColor;
	// 单例
	private static UAiImageMaterial s__UAiImageMaterial;
	// 单例
	private static UAiCallBack s__UAiCallBack;
	// 单例
	private static UAiCallFunction s__UAiCallFunction;
	// 单例
	private static UAiAudioPlay s__UAiAudioPlay;
	// 单例
	private static UAiMessageBox s__UAiMessageBox;
	// 单例
	private static UAiMessageBoxString s__UAiMessageBoxString;
	// 单例
	private static UAiApplyRoleGenius s__UAiApplyRoleGenius;
	// 单例
	private static UAiAchievementCount s__UAiAchievementCount;
	// 单例
	private static UAiLevePush s__UAiLevePush;
	// 单例
	private static UAiPadUse s__UAiPadUse;
	// 单例
	private static UAiTouchEnbale s__UAiTouchEnbale;
	// 单例
	private static ClearancAdd s__ClearancAdd;
	// 单例
	private static UAiSetLeveAttack s__UAiSetLeveAttack;
	// 单例
	private static UAiBuyUI s__UAiBuyUI;

	// 单例
	private static UAiRenderFrame s__UAiRenderFrame = null;

	/// <summary>
	/// Turns an integer key into a UnityAIEvent script object. There are two kinds of case. In a
	/// caching case, the first call builds the object, stores it in its static field, and returns
	/// that same reference on every later call with that key. In a plain case, each call gets a
	/// brand-new object. A key with no case reaches the final return and yields null, so callers
	/// must check the result before using it.
	/// </summary>
	public static UnityAIEvent NewScript(int scriptHash)
	{
		// Each key is an exact int constant, and negative values work like any other key. C#
		// rejects duplicate case labels at compile time, so a new key that repeats an existing one
		// will not build. The order of cases has no effect on which one runs.
		switch (scriptHash) 
		{
		// This is the first caching case. If s__UAiRenderFrame already holds an object, it is
		// returned straight away. If not, an object is built, stored and returned. Static
		// reference fields start as null, and this one is also set to null explicitly, so the very
		// first call always goes down the building path.
		case 1569764986: 
			// The cached object is handed to every caller that asks for this key. Any value
			// written into its instance fields is therefore seen by all of them rather than kept
			// per caller.
			if (s__UAiRenderFrame != null)
				return s__UAiRenderFrame;
			// The field is filled before the return. On the next call the null check finds the
			// stored object and returns it, so only one UAiRenderFrame is ever built here. Nothing
			// in this class clears the field afterwards.
			s__UAiRenderFrame = new UAiRenderFrame();
			// Returning the field rather than a second new object ensures the first caller and
			// every later caller hold the same reference.
			return s__UAiRenderFrame;
		// Each static field is declared with its exact class type. If a copied case block paired a
		// key with the wrong field, the code would fail to compile instead of returning the wrong
		// script.
		case -1624556412: 
			if (s__UnityAiIndicator != null)
				return s__UnityAiIndicator;
			s__UnityAiIndicator = new UnityAiIndicator();
			return s__UnityAiIndicator;
		// The caching pattern above repeats here with its own field. For example, a first call
		// with 1100029329 builds a UnityAiIndicatorForceUpdate and stores it. A second call with
		// 1100029329 returns that same object, and calls with other keys leave it untouched.
		case 1100029329: 
			if (s__UnityAiIndicatorForceUpdate != null)
				return s__UnityAiIndicatorForceUpdate;
			s__UnityAiIndicatorForceUpdate = new UnityAiIndicatorForceUpdate();
			return s__UnityAiIndicatorForceUpdate;
		case 1096436363: 
			if (s__UAiRandomTable != null)
				return s__UAiRandomTable;
			s__UAiRandomTable = new UAiRandomTable();
			return s__UAiRandomTable;
		// The class behind this key is fixed by the case alone. scriptHash is matched as the
		// number it is, and its digits are not read for any meaning.
		case -289239752: 
			if (s__UAiRandomIP != null)
				return s__UAiRandomIP;
			s__UAiRandomIP = new UAiRandomIP();
			return s__UAiRandomIP;
		case 1314248632: 
			if (s__UAiGroupLoop != null)
				return s__UAiGroupLoop;
			s__UAiGroupLoop = new UAiGroupLoop();
			return s__UAiGroupLoop;
		case -887867757: 
			if (s__UAiForceUpdateThread != null)
				return s__UAiForceUpdateThread;
			s__UAiForceUpdateThread = new UAiForceUpdateThread();
			return s__UAiForceUpdateThread;
		case 1776519403: 
			if (s__UnityAiDebugLog != null)
				return s__UnityAiDebugLog;
			s__UnityAiDebugLog = new UnityAiDebugLog();
			return s__UnityAiDebugLog;
		// The object cached here lasts as long as the static field does. Its lifetime does not
		// depend on the caller that first asked for it.
		case -1216472055: 
			if (s__UAiPrintTime != null)
				return s__UAiPrintTime;
			s__UAiPrintTime = new UAiPrintTime();
			return s__UAiPrintTime;
		// UnityAiNop goes through the same check, build and store steps as its neighbours. Its
		// field is one of the static fields declared above.
		case 945881859: 
			if (s__UnityAiNop != null)
				return s__UnityAiNop;
			s__UnityAiNop = new UnityAiNop();
			return s__UnityAiNop;
		// This is the first plain case. Every call builds a new RoleAiPlay, and nothing here keeps
		// a reference to it. Each caller gets its own object with its own state, and keeping it
		// alive is up to the caller.
		case 211993773: 
			return new RoleAiPlay();
		// UAiAtionChange is another plain case. Two requests with -1691563608 return two different
		// objects.
		case -1691563608: 
			return new UAiAtionChange();
		case -1445433672: 
			return new UAiIfUserDataPlayAnim();
		case -1306188679: 
			return new UAiRandomPlayAnim();
		// This run of cases, down to IfAnimStateRoleAi, builds a new object on every call. None of
		// these classes has a static field in this class.
		case -1470941190: 
			return new UAiAttackAtion();
		case -299890325: 
			return new UAiAttackAtionChange();
		case 819783772: 
			return new RoleAiAnimParam();
		case 108065947: 
			return new UAiObjectPlayAnim();
		case 74291110: 
			return new UAIAnimSpeed();
		case -1747963887: 
			return new UAIAnimSpeedGenius();
		case 1802449461: 
			return new UAiActionCardPlay();
		case -1763692847: 
			return new UAiAtionViewPlay();
		// UAiCurrentViewPos is also built fresh on each call, like the cases around it.
		case 861187210: 
			return new UAiCurrentViewPos();
		case -124507677: 
			return new TouchMoveRoleAi();
		case -2002490565: 
			return new IfAnimStateRoleAi();
		// From here the code goes back to caching, with s__UAiGlobalTrigger holding the one object
		// that all callers of 1884178366 share.
		case 1884178366: 
			if (s__UAiGlobalTrigger != null)
				return s__UAiGlobalTrigger;
			s__UAiGlobalTrigger = new UAiGlobalTrigger();
			return s__UAiGlobalTrigger;
		case -1106272499: 
			if (s__UAiSetGameGlobal != null)
				return s__UAiSetGameGlobal;
			s__UAiSetGameGlobal = new UAiSetGameGlobal();
			return s__UAiSetGameGlobal;
		case -1358972628: 
			if (s__UAiSetGameGlobalToUserData != null)
				return s__UAiSetGameGlobalToUserData;
			s__UAiSetGameGlobalToUserData = new UAiSetGameGlobalToUserData();
			return s__UAiSetGameGlobalToUserData;
		// UAiIfGameGlobal is cached, but the next key builds a new object each time. Caching is
		// chosen case by case, not by group, so each case has to be read on its own.
		case -775733643: 
			if (s__UAiIfGameGlobal != null)
				return s__UAiIfGameGlobal;
			s__UAiIfGameGlobal = new UAiIfGameGlobal();
			return s__UAiIfGameGlobal;
		// UAiIfGameGlobalList has no matching static field, so every call gets its own object.
		// This differs from UAiIfGameGlobal just above.
		case -2014467619: 
			return new UAiIfGameGlobalList();
		case -734133512: 
			if (s__UAiUserData != null)
				return s__UAiUserData;
			s__UAiUserData = new UAiUserData();
			return s__UAiUserData;
		case -1624636986: 
			if (s__UAiUdObject != null)
				return s__UAiUdObject;
			s__UAiUdObject = new UAiUdObject();
			return s__UAiUdObject;
		// UAiIfUserData is shared. The two keys that follow build new objects, even though their
		// class names are close to this one.
		case -508502891: 
			if (s__UAiIfUserData != null)
				return s__UAiIfUserData;
			s__UAiIfUserData = new UAiIfUserData();
			return s__UAiIfUserData;
		// UAiIfUserDataWait is a plain case. Each caller holds its own object, unlike the shared
		// UAiIfUserData.
		case -535196337: 
			return new UAiIfUserDataWait();
		case -650119502: 
			return new UAiIfUserDataList();
		// The code goes back to a cached object for UAiIfUserDataSetValue, using the usual check,
		// build and store steps.
		case -379606710: 
			if (s__UAiIfUserDataSetValue != null)
				return s__UAiIfUserDataSetValue;
			s__UAiIfUserDataSetValue = new UAiIfUserDataSetValue();
			return s__UAiIfUserDataSetValue;
		case -1729923635: 
			if (s__UAiIfUserDataFace != null)
				return s__UAiIfUserDataFace;
			s__UAiIfUserDataFace = new UAiIfUserDataFace();
			return s__UAiIfUserDataFace;
		case 155592313: 
			if (s__UAiTriggerEventConvey != null)
				return s__UAiTriggerEventConvey;
			s__UAiTriggerEventConvey = new UAiTriggerEventConvey();
			return s__UAiTriggerEventConvey;
		case 1759203207: 
			if (s__UAiFunctionRetrunToUserData != null)
				return s__UAiFunctionRetrunToUserData;
			s__UAiFunctionRetrunToUserData = new UAiFunctionRetrunToUserData();
			return s__UAiFunctionRetrunToUserData;
		// The object for 113721483 is built once and then reused for every later request with this
		// key.
		case 113721483: 
			if (s__UAiGroupParamToUserData != null)
				return s__UAiGroupParamToUserData;
			s__UAiGroupParamToUserData = new UAiGroupParamToUserData();
			return s__UAiGroupParamToUserData;
		case -1041627455: 
			if (s__UAiInputPromptToUserData != null)
				return s__UAiInputPromptToUserData;
			s__UAiInputPromptToUserData = new UAiInputPromptToUserData();
			return s__UAiInputPromptToUserData;
		case 1342945370: 
			if (s__UAiFindComponent != null)
				return s__UAiFindComponent;
			s__UAiFindComponent = new UAiFindComponent();
			return s__UAiFindComponent;
		case -210564966: 
			if (s__UAiGetPlayerObject != null)
				return s__UAiGetPlayerObject;
			s__UAiGetPlayerObject = new UAiGetPlayerObject();
			return s__UAiGetPlayerObject;
		// PrintUserDataRoleA is cached with the same pattern, although its name does not start
		// with UAi.
		case 1392351774: 
			if (s__PrintUserDataRoleA != null)
				return s__PrintUserDataRoleA;
			s__PrintUserDataRoleA = new PrintUserDataRoleA();
			return s__PrintUserDataRoleA;
		case -325085465: 
			if (s__UAiSetPerdureData != null)
				return s__UAiSetPerdureData;
			s__UAiSetPerdureData = new UAiSetPerdureData();
			return s__UAiSetPerdureData;
		case -1075995077: 
			if (s__UAiIfPerdure != null)
				return s__UAiIfPerdure;
			s__UAiIfPerdure = new UAiIfPerdure();
			return s__UAiIfPerdure;
		case -1406038121: 
			if (s__UAiPerdureToUserdata != null)
				return s__UAiPerdureToUserdata;
			s__UAiPerdureToUserdata = new UAiPerdureToUserdata();
			return s__UAiPerdureToUserdata;
		case 1163746078: 
			if (s__UAiPerdureToUserdataLink != null)
				return s__UAiPerdureToUserdataLink;
			s__UAiPerdureToUserdataLink = new UAiPerdureToUserdataLink();
			return s__UAiPerdureToUserdataLink;
		// BaseDataUnityAi and IfBaseDataUnityAi, the next case, each have their own field. One
		// cached object never stands in for another.
		case 1330242931: 
			if (s__BaseDataUnityAi != null)
				return s__BaseDataUnityAi;
			s__BaseDataUnityAi = new BaseDataUnityAi();
			return s__BaseDataUnityAi;
		case 123015779: 
			if (s__IfBaseDataUnityAi != null)
				return s__IfBaseDataUnityAi;
			s__IfBaseDataUnityAi = new IfBaseDataUnityAi();
			return s__IfBaseDataUnityAi;
		case 342980288: 
			if (s__UAiIfBaseDataSetUserData != null)
				return s__UAiIfBaseDataSetUserData;
			s__UAiIfBaseDataSetUserData = new UAiIfBaseDataSetUserData();
			return s__UAiIfBaseDataSetUserData;
		// UnityInputIndicator has no static field, so a new one is built on every call. This is
		// unlike the cached UnityAiIndicator near the top.
		case -676386842: 
			return new UnityInputIndicator();
		// SetGravityRoleAi is shared through s__SetGravityRoleAi. The next two keys build new
		// objects instead.
		case -197372273: 
			if (s__SetGravityRoleAi != null)
				return s__SetGravityRoleAi;
			s__SetGravityRoleAi = new SetGravityRoleAi();
			return s__SetGravityRoleAi;
		// ExecuteGravity and UAiExcGravityInterrupt are built fresh for each caller, so each one
		// can keep its own state.
		case -1602677492: 
			return new ExecuteGravity();
		case -1449456986: 
			return new UAiExcGravityInterrupt();
		case 68739524: 
			if (s__FaceRoleAi != null)
				return s__FaceRoleAi;
			s__FaceRoleAi = new FaceRoleAi();
			return s__FaceRoleAi;
		case -570362097: 
			if (s__FaceTrigger != null)
				return s__FaceTrigger;
			s__FaceTrigger = new FaceTrigger();
			return s__FaceTrigger;
		case 1515417489: 
			if (s__UAiFaceForHit != null)
				return s__UAiFaceForHit;
			s__UAiFaceForHit = new UAiFaceForHit();
			return s__UAiFaceForHit;
		case 264203000: 
			if (s__UAiSetFaceForObject != null)
				return s__UAiSetFaceForObject;
			s__UAiSetFaceForObject = new UAiSetFaceForObject();
			return s__UAiSetFaceForObject;
		case 1057733489: 
			if (s__UAiSetFaceForPlayer != null)
				return s__UAiSetFaceForPlayer;
			s__UAiSetFaceForPlayer = new UAiSetFaceForPlayer();
			return s__UAiSetFaceForPlayer;
		case 295291127: 
			if (s__UAiSetFaceForColliderOther != null)
				return s__UAiSetFaceForColliderOther;
			s__UAiSetFaceForColliderOther = new UAiSetFaceForColliderOther();
			return s__UAiSetFaceForColliderOther;
		// DestroyRoleAi and UAiDestroyObject, the next case, are both cached. Each has its own
		// field and object.
		case 1283052707: 
			if (s__DestroyRoleAi != null)
				return s__DestroyRoleAi;
			s__DestroyRoleAi = new DestroyRoleAi();
			return s__DestroyRoleAi;
		case -365249493: 
			if (s__UAiDestroyObject != null)
				return s__UAiDestroyObject;
			s__UAiDestroyObject = new UAiDestroyObject();
			return s__UAiDestroyObject;
		case -935381572: 
			if (s__UAiComponent != null)
				return s__UAiComponent;
			s__UAiComponent = new UAiComponent();
			return s__UAiComponent;
		// UAiCheckExistObject and UAiCheckExistObjectOne, the next case, return a new object on
		// every request.
		case 62453783: 
			return new UAiCheckExistObject();
		case 1117201900: 
			return new UAiCheckExistObjectOne();
		case -1675446411: 
			if (s__UAiObjectChangeColor != null)
				return s__UAiObjectChangeColor;
			s__UAiObjectChangeColor = new UAiObjectChangeColor();
			return s__UAiObjectChangeColor;
		case -544667822: 
			if (s__UAiBindAcetes != null)
				return s__UAiBindAcetes;
			s__UAiBindAcetes = new UAiBindAcetes();
			return s__UAiBindAcetes;
		// UAiTempAcetesSet is built fresh on each call, while UAiTempAcetesGet in the next case is
		// cached.
		case -871676053: 
			return new UAiTempAcetesSet();
		case -685486905: 
			if (s__UAiTempAcetesGet != null)
				return s__UAiTempAcetesGet;
			s__UAiTempAcetesGet = new UAiTempAcetesGet();
			return s__UAiTempAcetesGet;
		case -1216648890: 
			if (s__AiThreadCtrl != null)
				return s__AiThreadCtrl;
			s__AiThreadCtrl = new AiThreadCtrl();
			return s__AiThreadCtrl;
		case 1606471708: 
			if (s__UAiThreadTriggerCtrl != null)
				return s__UAiThreadTriggerCtrl;
			s__UAiThreadTriggerCtrl = new UAiThreadTriggerCtrl();
			return s__UAiThreadTriggerCtrl;
		case -1701031320: 
			if (s__UAiSetupThreadTrigger != null)
				return s__UAiSetupThreadTrigger;
			s__UAiSetupThreadTrigger = new UAiSetupThreadTrigger();
			return s__UAiSetupThreadTrigger;
		// UAiThreadMonopolyBegin is cached. UAiThreadMonopolyEnd, in the next case, is not, so
		// callers get one shared Begin object and a separate End object on each call.
		case -2145749351: 
			if (s__UAiThreadMonopolyBegin != null)
				return s__UAiThreadMonopolyBegin;
			s__UAiThreadMonopolyBegin = new UAiThreadMonopolyBegin();
			return s__UAiThreadMonopolyBegin;
		// Every request for 1628355774 builds a new UAiThreadMonopolyEnd. No field stores it.
		case 1628355774: 
			return new UAiThreadMonopolyEnd();
		case 1255758056: 
			if (s__UAiCollideFloorEnter != null)
				return s__UAiCollideFloorEnter;
			s__UAiCollideFloorEnter = new UAiCollideFloorEnter();
			return s__UAiCollideFloorEnter;
		case -2065675748: 
			if (s__UAiCollideFloorExit != null)
				return s__UAiCollideFloorExit;
			s__UAiCollideFloorExit = new UAiCollideFloorExit();
			return s__UAiCollideFloorExit;
		case -1685959321: 
			if (s__UAiCollideFloor != null)
				return s__UAiCollideFloor;
			s__UAiCollideFloor = new UAiCollideFloor();
			return s__UAiCollideFloor;
		case -1495528341: 
			if (s__UAiCollideBlock != null)
				return s__UAiCollideBlock;
			s__UAiCollideBlock = new UAiCollideBlock();
			return s__UAiCollideBlock;
		// Four plain cases in a row, from UAiCollideHit to UAiCollideAttack, each build a new
		// object per call.
		case 1961148908: 
			return new UAiCollideHit();
		case 1461481721: 
			return new UAiCollideHitLocalEffect();
		case -1250186456: 
			return new UAiCollideHitNoPlayAnim();
		case 1222972308: 
			return new UAiCollideAttack();
		// Caching starts again here with UAiCollideMoveScale and runs through the collider and
		// camera cases until UAiCollideCatch.
		case -1506831545: 
			if (s__UAiCollideMoveScale != null)
				return s__UAiCollideMoveScale;
			s__UAiCollideMoveScale = new UAiCollideMoveScale();
			return s__UAiCollideMoveScale;
		case 1997035191: 
			if (s__UAiCollideOtherTrigger != null)
				return s__UAiCollideOtherTrigger;
			s__UAiCollideOtherTrigger = new UAiCollideOtherTrigger();
			return s__UAiCollideOtherTrigger;
		case -738507391: 
			if (s__UAiColliderOtherFace != null)
				return s__UAiColliderOtherFace;
			s__UAiColliderOtherFace = new UAiColliderOtherFace();
			return s__UAiColliderOtherFace;
		case -1406784274: 
			if (s__UAiColliderMyFace != null)
				return s__UAiColliderMyFace;
			s__UAiColliderMyFace = new UAiColliderMyFace();
			return s__UAiColliderMyFace;
		case -306758051: 
			if (s__UAiHitIfFace != null)
				return s__UAiHitIfFace;
			s__UAiHitIfFace = new UAiHitIfFace();
			return s__UAiHitIfFace;
		case 1070218406: 
			if (s__UAiCameraBlockEnter != null)
				return s__UAiCameraBlockEnter;
			s__UAiCameraBlockEnter = new UAiCameraBlockEnter();
			return s__UAiCameraBlockEnter;
		case -47736610: 
			if (s__UAiCameraBlockExit != null)
				return s__UAiCameraBlockExit;
			s__UAiCameraBlockExit = new UAiCameraBlockExit();
			return s__UAiCameraBlockExit;
		case -424998932: 
			if (s__UAiColliderSuction != null)
				return s__UAiColliderSuction;
			s__UAiColliderSuction = new UAiColliderSuction();
			return s__UAiColliderSuction;
		// UAiCollideCatch and UAiCollideCatchClear, the next case, are plain cases with no static
		// fields.
		case -525541331: 
			return new UAiCollideCatch();
		case 1161962343: 
			return new UAiCollideCatchClear();
		case -500536190: 
			if (s__UAiSolidBlockEnter != null)
				return s__UAiSolidBlockEnter;
			s__UAiSolidBlockEnter = new UAiSolidBlockEnter();
			return s__UAiSolidBlockEnter;
		case 269186481: 
			if (s__UAiSolidBlockExit != null)
				return s__UAiSolidBlockExit;
			s__UAiSolidBlockExit = new UAiSolidBlockExit();
			return s__UAiSolidBlockExit;
		// UAiColliderRayMove is built fresh on each call, while the cases on either side of it are
		// cached.
		case 2008512767: 
			return new UAiColliderRayMove();
		case 394214806: 
			if (s__UAiColliderMoveToOther != null)
				return s__UAiColliderMoveToOther;
			s__UAiColliderMoveToOther = new UAiColliderMoveToOther();
			return s__UAiColliderMoveToOther;
		case -971028611: 
			if (s__UAiCollideOtherObjctToUserData != null)
				return s__UAiCollideOtherObjctToUserData;
			s__UAiCollideOtherObjctToUserData = new UAiCollideOtherObjctToUserData();
			return s__UAiCollideOtherObjctToUserData;
		case 761808362: 
			if (s__UAiCollideMyBoxToUserData != null)
				return s__UAiCollideMyBoxToUserData;
			s__UAiCollideMyBoxToUserData = new UAiCollideMyBoxToUserData();
			return s__UAiCollideMyBoxToUserData;
		case -1104732190: 
			if (s__UAiObjectTriggerEvent != null)
				return s__UAiObjectTriggerEvent;
			s__UAiObjectTriggerEvent = new UAiObjectTriggerEvent();
			return s__UAiObjectTriggerEvent;
		// UAiObjectTriggerEventWait is built per call, while UAiObjectTriggerEvent just above is
		// shared.
		case 1087139275: 
			return new UAiObjectTriggerEventWait();
		case -1764348670: 
			return new UAiShot();
		case 532339429: 
			if (s__UAiTriggerMutex != null)
				return s__UAiTriggerMutex;
			s__UAiTriggerMutex = new UAiTriggerMutex();
			return s__UAiTriggerMutex;
		// UAiSleep, UAiTimeTrigger and UAiTimeBlonkTrigger each return a new object every time.
		// None of them has a field in this class.
		case -1112336351: 
			return new UAiSleep();
		case 1073439247: 
			return new UAiTimeTrigger();
		case 175881212: 
			return new UAiTimeBlonkTrigger();
		case -756051263: 
			if (s__UAiMove != null)
				return s__UAiMove;
			s__UAiMove = new UAiMove();
			return s__UAiMove;
		case -161176647: 
			if (s__UAiMove2 != null)
				return s__UAiMove2;
			s__UAiMove2 = new UAiMove2();
			return s__UAiMove2;
		// UAiMoveTo and the three cases after it are plain cases. UAiMove and UAiMove2, just
		// above, are cached.
		case -1897713426: 
			return new UAiMoveTo();
		case -443819332: 
			return new UAiPersistMove();
		case -178741786: 
			return new UAiGotoPlayerTarget();
		case 407108028: 
			return new UAiGotoTargetObject();
		case 967754273: 
			if (s__UAiPosition != null)
				return s__UAiPosition;
			s__UAiPosition = new UAiPosition();
			return s__UAiPosition;
		case 1506384253: 
			if (s__UAiInstantMove != null)
				return s__UAiInstantMove;
			s__UAiInstantMove = new UAiInstantMove();
			return s__UAiInstantMove;
		case -177714363: 
			if (s__UAiPosBindObject != null)
				return s__UAiPosBindObject;
			s__UAiPosBindObject = new UAiPosBindObject();
			return s__UAiPosBindObject;
		// UAiAirTo and UAiCircularMove, the next case, build new objects, between cached
		// neighbours.
		case -1032744125: 
			return new UAiAirTo();
		case 1115630457: 
			return new UAiCircularMove();
		case 1597175436: 
			if (s__UAiTriggerManage != null)
				return s__UAiTriggerManage;
			s__UAiTriggerManage = new UAiTriggerManage();
			return s__UAiTriggerManage;
		case 1163181556: 
			if (s__UAiHpUi != null)
				return s__UAiHpUi;
			s__UAiHpUi = new UAiHpUi();
			return s__UAiHpUi;
		case 1581757184: 
			if (s__UAiGenerateAiObject != null)
				return s__UAiGenerateAiObject;
			s__UAiGenerateAiObject = new UAiGenerateAiObject();
			return s__UAiGenerateAiObject;
		case -1511513152: 
			if (s__UAiStopGravitation != null)
				return s__UAiStopGravitation;
			s__UAiStopGravitation = new UAiStopGravitation();
			return s__UAiStopGravitation;
		case -996099072: 
			if (s__UAiResumeGravitation != null)
				return s__UAiResumeGravitation;
			s__UAiResumeGravitation = new UAiResumeGravitation();
			return s__UAiResumeGravitation;
		case 213101485: 
			if (s__UAiRenderLayer != null)
				return s__UAiRenderLayer;
			s__UAiRenderLayer = new UAiRenderLayer();
			return s__UAiRenderLayer;
		case -274713978: 
			if (s__UAiObejctRender != null)
				return s__UAiObejctRender;
			s__UAiObejctRender = new UAiObejctRender();
			return s__UAiObejctRender;
		case -1084536249: 
			if (s__UAiObjectSetLayer != null)
				return s__UAiObjectSetLayer;
			s__UAiObjectSetLayer = new UAiObjectSetLayer();
			return s__UAiObjectSetLayer;
		case 38972716: 
			if (s__UAiSetCurrentToPlayer != null)
				return s__UAiSetCurrentToPlayer;
			s__UAiSetCurrentToPlayer = new UAiSetCurrentToPlayer();
			return s__UAiSetCurrentToPlayer;
		case -1588119220: 
			if (s__UAiSetCurrentToCamera != null)
				return s__UAiSetCurrentToCamera;
			s__UAiSetCurrentToCamera = new UAiSetCurrentToCamera();
			return s__UAiSetCurrentToCamera;
		// A run of eight plain cases starts here and ends with UAiSupplyHP. Each call gets its own
		// object.
		case 371038793: 
			return new UAiCameraFollwPlayer();
		case 365124259: 
			return new UAiCameraFollwPlayer2();
		case -1295782703: 
			return new UAiCameraWaggle();
		case 438161041: 
			return new UAiCameraVS();
		case -239088718: 
			return new UAiKillMonitor();
		case 943945842: 
			return new UAiBlockingMonitor();
		case 462402680: 
			return new UAiBlockingRecord();
		case 231011025: 
			return new UAiSupplyHP();
		// UAiSupplyHPScale is cached, while UAiSupplyHP, the case before it, is not.
		case -1770667372: 
			if (s__UAiSupplyHPScale != null)
				return s__UAiSupplyHPScale;
			s__UAiSupplyHPScale = new UAiSupplyHPScale();
			return s__UAiSupplyHPScale;
		case 1612845806: 
			if (s__UAiSelfShapeshift != null)
				return s__UAiSelfShapeshift;
			s__UAiSelfShapeshift = new UAiSelfShapeshift();
			return s__UAiSelfShapeshift;
		case 1987802775: 
			if (s__UAiPlayerShapeshift != null)
				return s__UAiPlayerShapeshift;
			s__UAiPlayerShapeshift = new UAiPlayerShapeshift();
			return s__UAiPlayerShapeshift;
		case -1997897341: 
			if (s__UAiShapeshiftUnite != null)
				return s__UAiShapeshiftUnite;
			s__UAiShapeshiftUnite = new UAiShapeshiftUnite();
			return s__UAiShapeshiftUnite;
		case -1458556771: 
			if (s__UAIExistTrackCustom != null)
				return s__UAIExistTrackCustom;
			s__UAIExistTrackCustom = new UAIExistTrackCustom();
			return s__UAIExistTrackCustom;
		case 1713555878: 
			if (s__UAIExistTrackJoin != null)
				return s__UAIExistTrackJoin;
			s__UAIExistTrackJoin = new UAIExistTrackJoin();
			return s__UAIExistTrackJoin;
		// UAIExistTrackCalculate is built per call, while the two ExistTrack keys before it are
		// shared.
		case 314397998: 
			return new UAIExistTrackCalculate();
		case -554987544: 
			if (s__UAiHpScaleJudge != null)
				return s__UAiHpScaleJudge;
			s__UAiHpScaleJudge = new UAiHpScaleJudge();
			return s__UAiHpScaleJudge;
		// UAiHphurt and UAiFollowHp, at 141562961, build new objects, while UAiTotalHpSync and
		// UAiFollowHp2 are cached.
		case -641374182: 
			return new UAiHphurt();
		case 98880032: 
			if (s__UAiTotalHpSync != null)
				return s__UAiTotalHpSync;
			s__UAiTotalHpSync = new UAiTotalHpSync();
			return s__UAiTotalHpSync;
		case 141562961: 
			return new UAiFollowHp();
		case 112308091: 
			if (s__UAiFollowHp2 != null)
				return s__UAiFollowHp2;
			s__UAiFollowHp2 = new UAiFollowHp2();
			return s__UAiFollowHp2;
		case -42613757: 
			if (s__UAiSetHp != null)
				return s__UAiSetHp;
			s__UAiSetHp = new UAiSetHp();
			return s__UAiSetHp;
		case -662732314: 
			if (s__UAiPlayerEffect != null)
				return s__UAiPlayerEffect;
			s__UAiPlayerEffect = new UAiPlayerEffect();
			return s__UAiPlayerEffect;
		case 696357572: 
			if (s__UAiSyncFace != null)
				return s__UAiSyncFace;
			s__UAiSyncFace = new UAiSyncFace();
			return s__UAiSyncFace;
		// UAiCatchCountIf and UAiAllByCatchTigger, the next case, are plain cases.
		case -1059037869: 
			return new UAiCatchCountIf();
		case -861181477: 
			return new UAiAllByCatchTigger();
		case -76453357: 
			if (s__UAiRoleEffect != null)
				return s__UAiRoleEffect;
			s__UAiRoleEffect = new UAiRoleEffect();
			return s__UAiRoleEffect;
		case -1119676940: 
			if (s__UAiPlayerInputSet != null)
				return s__UAiPlayerInputSet;
			s__UAiPlayerInputSet = new UAiPlayerInputSet();
			return s__UAiPlayerInputSet;
		case -659640199: 
			if (s__UAiSpriteMaterialReplace != null)
				return s__UAiSpriteMaterialReplace;
			s__UAiSpriteMaterialReplace = new UAiSpriteMaterialReplace();
			return s__UAiSpriteMaterialReplace;
		case 1430520678: 
			if (s__UAiFloorShadowEnter != null)
				return s__UAiFloorShadowEnter;
			s__UAiFloorShadowEnter = new UAiFloorShadowEnter();
			return s__UAiFloorShadowEnter;
		case -1019696433: 
			if (s__UAiFloorShadowExit != null)
				return s__UAiFloorShadowExit;
			s__UAiFloorShadowExit = new UAiFloorShadowExit();
			return s__UAiFloorShadowExit;
		// UAiShotDirectionTrack is built fresh, between two groups of cached cases.
		case -1205971948: 
			return new UAiShotDirectionTrack();
		case -1995872061: 
			if (s__UAiInputInstall != null)
				return s__UAiInputInstall;
			s__UAiInputInstall = new UAiInputInstall();
			return s__UAiInputInstall;
		case -1016495088: 
			if (s__UAiInputUninstall != null)
				return s__UAiInputUninstall;
			s__UAiInputUninstall = new UAiInputUninstall();
			return s__UAiInputUninstall;
		case 1281648544: 
			if (s__UAiMonoBehaviourInput != null)
				return s__UAiMonoBehaviourInput;
			s__UAiMonoBehaviourInput = new UAiMonoBehaviourInput();
			return s__UAiMonoBehaviourInput;
		case 1034700185: 
			if (s__UAiInputSave != null)
				return s__UAiInputSave;
			s__UAiInputSave = new UAiInputSave();
			return s__UAiInputSave;
		case 275486397: 
			if (s__UAiInputSwitch != null)
				return s__UAiInputSwitch;
			s__UAiInputSwitch = new UAiInputSwitch();
			return s__UAiInputSwitch;
		case 918131904: 
			if (s__UAiDirPitch != null)
				return s__UAiDirPitch;
			s__UAiDirPitch = new UAiDirPitch();
			return s__UAiDirPitch;
		case 1105277241: 
			if (s__UAiDisableSelfInput != null)
				return s__UAiDisableSelfInput;
			s__UAiDisableSelfInput = new UAiDisableSelfInput();
			return s__UAiDisableSelfInput;
		case 493728157: 
			if (s__UAiInputPrompt != null)
				return s__UAiInputPrompt;
			s__UAiInputPrompt = new UAiInputPrompt();
			return s__UAiInputPrompt;
		case 1127707067: 
			if (s__UAiInputPromptLid != null)
				return s__UAiInputPromptLid;
			s__UAiInputPromptLid = new UAiInputPromptLid();
			return s__UAiInputPromptLid;
		case -4384469: 
			if (s__UAiInputDownClear != null)
				return s__UAiInputDownClear;
			s__UAiInputDownClear = new UAiInputDownClear();
			return s__UAiInputDownClear;
		case 694114845: 
			if (s__UAiTriggerInput != null)
				return s__UAiTriggerInput;
			s__UAiTriggerInput = new UAiTriggerInput();
			return s__UAiTriggerInput;
		// UAiPadVibrate has no static field and is built on each call.
		case 1334274619: 
			return new UAiPadVibrate();
		case -700976849: 
			if (s__UAiLoadResource != null)
				return s__UAiLoadResource;
			s__UAiLoadResource = new UAiLoadResource();
			return s__UAiLoadResource;
		// Six plain cases, from UAiLoadScene to UAiSceneNodeResume, build new objects.
		// UAiSceneRoleGenerator, after them, is cached.
		case -1268089540: 
			return new UAiLoadScene();
		case -1884010879: 
			return new LoadFightScene();
		case 1449126477: 
			return new UAiTrialRoom();
		case -1926838497: 
			return new UAiSetFightSceneRes();
		case -1482973448: 
			return new UAiSceneNodeStop();
		case -312956940: 
			return new UAiSceneNodeResume();
		case -590821596: 
			if (s__UAiSceneRoleGenerator != null)
				return s__UAiSceneRoleGenerator;
			s__UAiSceneRoleGenerator = new UAiSceneRoleGenerator();
			return s__UAiSceneRoleGenerator;
		// The plain cases run on from here to UAiPause, except UAiRandomCap at 1629578950, which
		// is cached.
		case 636496161: 
			return new UAiSceneNodeTaskComplete();
		case -348631315: 
			return new UAiSceneTaskComplete();
		case 1629578950: 
			if (s__UAiRandomCap != null)
				return s__UAiRandomCap;
			s__UAiRandomCap = new UAiRandomCap();
			return s__UAiRandomCap;
		case 776804674: 
			return new UAiRandomTreasureBox();
		case 1374315420: 
			return new UAiRandomAddTBox();
		case -1745889342: 
			return new UAiActionDrop();
		case 924826231: 
			return new UAiPrefabSceneLoad();
		case -1234575922: 
			return new UAiPrefabSceneOpen();
		case 1696221280: 
			return new UAiPause();
		// A run of nine cached cases starts here, for sprite and image classes, and ends at
		// UAiImageMaterial.
		case -1399913279: 
			if (s__UAiFightUIShowAndHide != null)
				return s__UAiFightUIShowAndHide;
			s__UAiFightUIShowAndHide = new UAiFightUIShowAndHide();
			return s__UAiFightUIShowAndHide;
		case 1768422854: 
			if (s__UAiSpriteRendererChangeSprite != null)
				return s__UAiSpriteRendererChangeSprite;
			s__UAiSpriteRendererChangeSprite = new UAiSpriteRendererChangeSprite();
			return s__UAiSpriteRendererChangeSprite;
		case -1353837486: 
			if (s__UAiSpriteRendererChangeColor != null)
				return s__UAiSpriteRendererChangeColor;
			s__UAiSpriteRendererChangeColor = new UAiSpriteRendererChangeColor();
			return s__UAiSpriteRendererChangeColor;
		case 358886799: 
			if (s__UAiSpriteSwitchMaterial != null)
				return s__UAiSpriteSwitchMaterial;
			s__UAiSpriteSwitchMaterial = new UAiSpriteSwitchMaterial();
			return s__UAiSpriteSwitchMaterial;
		case -256259974: 
			if (s__UAiSpriteRendererChangeTexure != null)
				return s__UAiSpriteRendererChangeTexure;
			s__UAiSpriteRendererChangeTexure = new UAiSpriteRendererChangeTexure();
			return s__UAiSpriteRendererChangeTexure;
		case 769391716: 
			if (s__UAiSpriteHide != null)
				return s__UAiSpriteHide;
			s__UAiSpriteHide = new UAiSpriteHide();
			return s__UAiSpriteHide;
		case -798357895: 
			if (s__UAiImageSetSprite != null)
				return s__UAiImageSetSprite;
			s__UAiImageSetSprite = new UAiImageSetSprite();
			return s__UAiImageSetSprite;
		case 1070663436: 
			if (s__UAiImageColor != null)
				return s__UAiImageColor;
			s__UAiImageColor = new UAiImageColor();
			return s__UAiImageColor;
		case -676715826: 
			if (s__UAiImageMaterial != null)
				return s__UAiImageMaterial;
			s__UAiImageMaterial = new UAiImageMaterial();
			return s__UAiImageMaterial;
		// Ten plain cases follow, from UAiSetupTrackLine to UAiUnlockHero, each building a new
		// object per call.
		case 153136204: 
			return new UAiSetupTrackLine();
		case 707114578: 
			return new UAiUnSetupTrackLine();
		case 1660813902: 
			return new UAiArchiveSave();
		case -588793589: 
			return new UAiGameSave();
		case -32148350: 
			return new UAiArchiveHeroNameToUserField();
		case -1584905851: 
			return new UAiUpdateHeroState();
		case -1987495399: 
			return new UAiUnlockSceneLeve();
		case 1308798738: 
			return new UAiUnlockChallenge();
		case -190952439: 
			return new UAiSetSlotInfo();
		case 445786636: 
			return new UAiUnlockHero();
		// UAiCallBack and UAiCallFunction, the next case, are shared. UAiCalCoroutineFunction,
		// after them, is not.
		case -1505100340: 
			if (s__UAiCallBack != null)
				return s__UAiCallBack;
			s__UAiCallBack = new UAiCallBack();
			return s__UAiCallBack;
		case -825454885: 
			if (s__UAiCallFunction != null)
				return s__UAiCallFunction;
			s__UAiCallFunction = new UAiCallFunction();
			return s__UAiCallFunction;
		// UAiCalCoroutineFunction and UAiExitGame, the next case, return new objects on every
		// request.
		case -577302017: 
			return new UAiCalCoroutineFunction();
		case -589787107: 
			return new UAiExitGame();
		// UAiAudioPlay is cached. The six cases after it build new objects.
		case 1560277558: 
			if (s__UAiAudioPlay != null)
				return s__UAiAudioPlay;
			s__UAiAudioPlay = new UAiAudioPlay();
			return s__UAiAudioPlay;
		case -1152119230: 
			return new UAiSetTempMusicVolume();
		case -887046477: 
			return new UAiSetTempSoundVolume();
		case -8766016: 
			return new UAiClearAllMusic();
		case -1880880344: 
			return new UAiDecAllMusic();
		case -268183817: 
			return new UAiBoss5();
		case -694021658: 
			return new UAiCustom01();
		case 847651495: 
			if (s__UAiMessageBox != null)
				return s__UAiMessageBox;
			s__UAiMessageBox = new UAiMessageBox();
			return s__UAiMessageBox;
		case -908643660: 
			if (s__UAiMessageBoxString != null)
				return s__UAiMessageBoxString;
			s__UAiMessageBoxString = new UAiMessageBoxString();
			return s__UAiMessageBoxString;
		// UAiCurrFightExit and UAiCurrFightState, the next case, are plain cases, between the
		// cached message box and genius cases.
		case 920369071: 
			return new UAiCurrFightExit();
		case 48272310: 
			return new UAiCurrFightState();
		case -2038670238: 
			if (s__UAiApplyRoleGenius != null)
				return s__UAiApplyRoleGenius;
			s__UAiApplyRoleGenius = new UAiApplyRoleGenius();
			return s__UAiApplyRoleGenius;
		// UAiCompleteAchievement is built per call, while UAiAchievementCount in the next case is
		// cached.
		case -1020462049: 
			return new UAiCompleteAchievement();
		case 1971122009: 
			if (s__UAiAchievementCount != null)
				return s__UAiAchievementCount;
			s__UAiAchievementCount = new UAiAchievementCount();
			return s__UAiAchievementCount;
		case 1719352629: 
			return new UAiActLinkToUserData();
		case -2124563562: 
			return new UAiTouchLeve();
		case 378494892: 
			if (s__UAiLevePush != null)
				return s__UAiLevePush;
			s__UAiLevePush = new UAiLevePush();
			return s__UAiLevePush;
		// UAiLevePop is built fresh each call, while UAiLevePush, just above, is shared.
		case -975293712: 
			return new UAiLevePop();
		case 1794162229: 
			if (s__UAiPadUse != null)
				return s__UAiPadUse;
			s__UAiPadUse = new UAiPadUse();
			return s__UAiPadUse;
		case 1179413899: 
			if (s__UAiTouchEnbale != null)
				return s__UAiTouchEnbale;
			s__UAiTouchEnbale = new UAiTouchEnbale();
			return s__UAiTouchEnbale;
		// UAiClearance is a plain case. ClearancAdd, next, is cached under a field named after its
		// class.
		case -1366466755: 
			return new UAiClearance();
		case 1755000347: 
			if (s__ClearancAdd != null)
				return s__ClearancAdd;
			s__ClearancAdd = new ClearancAdd();
			return s__ClearancAdd;
		case -1793606093: 
			if (s__UAiSetLeveAttack != null)
				return s__UAiSetLeveAttack;
			s__UAiSetLeveAttack = new UAiSetLeveAttack();
			return s__UAiSetLeveAttack;
		// UAiBuy is built per call, while UAiBuyUI, next, is cached.
		case -961287150: 
			return new UAiBuy();
		case 1482513129: 
			if (s__UAiBuyUI != null)
				return s__UAiBuyUI;
			s__UAiBuyUI = new UAiBuyUI();
			// Every case section ends in a return, which C# requires because it does not allow
			// falling through to the next case.
			return s__UAiBuyUI;			
		// From here to the end of the switch, every case is a plain case with no static field.
		// Each call gets a new object.
		case -1810529149: 
			return new UAiBackViewSelect();
		case 615814777: 
			return new UAiPlayerTriggerEvent();
		case 12074424: 
			return new UAiScenePauseGame();
		case -1950773409: 
			return new UnityAiTga();
		case -1964955107: 
			return new AssignHeroSDi();
		case 69551305: 
			return new AssignMonsterSDi();
		case -255386209: 
			return new SceneDataSDi();
		case -2025366913: 
			return new WaitTimeSDi();
		// UserDataRoleAi and IfUserDataRoleAi, the next case, build new objects. The same is true
		// of the role and player classes listed after them.
		case 46430713: 
			return new UserDataRoleAi();
		case -1408949666: 
			return new IfUserDataRoleAi();
		case -335260239: 
			return new HitRoleAi();
		case 6422254: 
			return new MoveRoleAi();
		case 807125839: 
			return new PlayerMove();
		case -863888813: 
			return new PlayerSeting();
		case 1322560777: 
			return new PlayerTouch();
		case 422184946: 
			return new RoleAiHit();
		case -1911574782: 
			return new RoleAiIdle();
		case -541433790: 
			return new RoleAiWalk();
		case -2101025401: 
			return new SetAnimStateRoleAi();
		case 1599668215: 
			return new SetFace();
		case 545980028: 
			return new SkillRoleAi();
		case 630076163: 
			return new TouchJmpRoleAi();
		case 1589868310: 
			return new TouchSkillRoleAi();
		case -1315976631: 
			return new MoveCard();
		// The last few cases, from UAiCollideBlockOld to UnityAiIndicatorElse, also build a new
		// object on each call.
		case 1614964625: 
			return new UAiCollideBlockOld();
		case -1871639092: 
			return new UAiCollideOtherBoxToUserData();
		case 1035386289: 
			return new UAiDirectionTrack();
		case 1399655235: 
			return new UAiFightCheckpoint();
		case 1626743655: 
			return new UAiPlayerTiggerEvent();
		case -1160083137: 
			return new UAiSetAcetes();
		case 1226831489: 
			return new UnityAiGravity2();
		case -1409043311: 
			return new UnityAiIndicatorElse();
		}
		
		// This is reached only when scriptHash matches no case. The method then returns null, so a
		// caller that does not check will get a NullReferenceException when it first uses the
		// result.
		return null;
	}
}
