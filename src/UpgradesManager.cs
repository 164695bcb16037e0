/*
 * Shows the car upgrade unlocked for the current level, and requests the level select screen when
 * the start button is clicked.
 */
using UnityEngine;
 
public class UpgradesManager : MonoBehaviour
{
	public TextMesh textRef;
 
	void Start(){
		
		TextManager.GetTextWithFormatedMesh("id_upgradeTitle", transform.FindChild("Text_NewUpgrade").GetComponent<TextMesh>() ,ProjectReferences.SuportedFontsRef.fontGui,-1F, 0F ,true);
		
		// The thresholds run in order, so the last matching one wins. For example, level 7 sets
		// upgrade 2 and the id_upgrade2 text, while level 1 leaves currentCarUpgrade unchanged.
		if(ProjectReferences.currentLevel > 1){ProjectReferences.currentCarUpgrade= 1;TextManager.GetTextWithFormatedMesh("id_upgrade1", textRef,ProjectReferences.SuportedFontsRef.fontGui,-1F, 0F ,true);}
		
		if(ProjectReferences.currentLevel > 5){ProjectReferences.currentCarUpgrade= 2; TextManager.GetTextWithFormatedMesh("id_upgrade2", textRef,ProjectReferences.SuportedFontsRef.fontGui,-1F, 0F ,true);}
		
		if(ProjectReferences.currentLevel > 10){ProjectReferences.currentCarUpgrade= 3; TextManager.GetTextWithFormatedMesh("id_upgrade3", textRef,ProjectReferences.SuportedFontsRef.fontGui,-1F, 0F ,true);}
 
 
		// With upgrade 2, Upgrade1, Upgrade2Old, Upgrade3 and Upgrade3Old are destroyed, leaving
		// Upgrade1Old and Upgrade2.
		for(int i=1;i<=3;i++){
			if(i >=  ProjectReferences.currentCarUpgrade){
				Destroy(GameObject.Find("Upgrade"+i+"Old"));
			}			
			
			if(i !=  ProjectReferences.currentCarUpgrade){
				Destroy(GameObject.Find("Upgrade"+i));
			}
		}
	}
	
	void Update(){
		if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_StartGame"){
			ProjectReferences.showLevelSelect = true;
			ProjectReferences.SoundManagerRef.AddFxSound("Button_Arrows",1F,false);
		}
	}
}
