using System.Reflection;
using UnityEngine;
 
/// <summary>
/// Shares the game's store link on Facebook through its share page.
/// </summary>
public class FbShare : MonoBehaviour
{
	public void ShareOnFacebook(){
		// The store link is the one at the end of ShareScript's text, kept there only.
		string text = (string)typeof(ShareScript).GetField("shareText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GetComponent<ShareScript>());
		string link = text.Substring(text.IndexOf("https://"));
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString(link));
	}
}
