using System.Collections.Generic;
using UnityEngine;
 
/// <summary>
/// Puts the text for an id, in the current language, on a TextMesh.
/// </summary>
public static class TextManager
{
	public static string currentLanguage = "English";
	
	static Dictionary<string, string> english = new Dictionary<string, string>{
		{"id_play", "PLAY"},
		{"id_menu", "MENU"},
		{"id_levelTime", "LEVEL TIME"},
		{"id_totalTime", "TOTAL TIME"},
		{"id_truckHealth", "TRUCK HEALTH"},
		{"id_accelerate", "ACCELERATE"},
		{"id_brake", "BRAKE"},
		{"id_shoot", "SHOOT"},
		{"id_gunCooldown", "GUN COOLDOWN"},
		{"id_tapToContinue", "TAP TO CONTINUE"},
		{"id_upgradeTitle", "NEW UPGRADE"},
		{"id_upgrade1", "Reinforced bumper"},
		{"id_upgrade2", "Mounted gun"},
		{"id_upgrade3", "Armour plating"}
	};
	
	/// <summary>
	/// A size of 0 or less keeps the mesh's own character size.
	/// </summary>
	public static void GetTextWithFormatedMesh(string id, TextMesh mesh, Font font, float size, float value, bool option){
		mesh.text = english[id];
		mesh.font = font;
		if(size > 0F){
			mesh.characterSize = size;
		}
	}
}
