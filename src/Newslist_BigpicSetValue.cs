/*
 * Fills the header row of the video list: it shortens the title and loads the picture once the
 * object starts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Newslist_BigpicSetValue : MonoBehaviour {
	
	public UITexture UI_BigPic;
	public UILabel UI_BigPicTitle;
	[HideInInspector]public string Str_Title;
	[HideInInspector]public string Str_BigPicURL;
	[HideInInspector]public string Str_NewsItemContentURL;
	
	// Use this for initialization
	void Start () {
		
		// The list builder assigns these fields right after Instantiate, before Start runs.
		// Example: a 20-character title becomes its first 15 characters plus "...".
		if(Str_Title.Length > 15){
			
			Str_Title = Str_Title.Substring(0,15) + "...";
			
		}
		
		UI_BigPicTitle.text = Str_Title;
		
		StartCoroutine("Call_DownloadPic");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public IEnumerator Call_DownloadPic(){
	
		// Every "_sl" in the address becomes "_show"; on error the texture is left as it was.
		WWW WWW_DownloadURL = new WWW(Str_BigPicURL.Replace("_sl","_show"));
		print(Str_BigPicURL.Replace("_sl","_show"));
		yield return WWW_DownloadURL;
		
		if(WWW_DownloadURL.isDone && string.IsNullOrEmpty(WWW_DownloadURL.error)){
			
			UI_BigPic.mainTexture = WWW_DownloadURL.texture;
			
		}
	}
	
}
