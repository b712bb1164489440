/*
 * Reports a map level's open state from saved scene data. The scene index comes from the
 * FightLevelItem on the level menu's root. The _unopened flag overrides the saved state only when
 * that index is in range.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLeveInfo : MonoBehaviour {

	public FightLevel _fightLevel;
	
	void Start()
	{
		
	}

	void Update()
	{
		
	}

	public bool IsOpen()
	{
		int levelScene = GetSceneLevel();
		// An index outside the saved states counts as not open.
		if (GameDataSave.currSceneData._sceneState.Length > levelScene) {
			if(_fightLevel._unopened){ 
				return false;
			}
			if(GameDataSave.currSceneData._sceneState[levelScene].state == GameDataSave.SceneState.Explore){
				return true;
			}
		}
		return false;
	}

	public GameDataSave.SceneState GetSceneState()
	{
		int levelScene = GetSceneLevel();
		if (GameDataSave.currSceneData._sceneState.Length > levelScene) {
			if(_fightLevel._unopened){ 
				return GameDataSave.SceneState.Build;
			}
			// A level flagged _unopened reports Build; otherwise the saved state is returned.
			return GameDataSave.currSceneData._sceneState[levelScene].state;
		}
		return GameDataSave.SceneState.Unknown;
	}

	public int GetSceneLevel()
	{
		return _fightLevel.GetComponent<LevelMenu>().root.GetComponent<FightLevelItem>()._levelScene;
	}
}
