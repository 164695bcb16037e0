using UnityEngine;
 
/// <summary>
/// The level in play.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public bool carStarted = false;
	
	public void StartCar(){
		carStarted = true;
	}
}
