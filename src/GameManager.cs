using UnityEngine;
 
/// <summary>
/// Picks the next screen from the flags the screens set before calling it.
/// </summary>
public static class GameManager
{
	public static void MakeDecision(){
		if(ProjectReferences.destroyCurrentLevel){
			ProjectReferences.destroyCurrentLevel = false;
			if(ProjectReferences.LevelManagerRef){
				Object.Destroy(ProjectReferences.LevelManagerRef.gameObject);
			}
		}
		
		if(ProjectReferences.fromTitleScreen){
			ProjectReferences.fromTitleScreen = false;
			ProjectReferences.showLevelSelect = true;
		}
	}
}
