/*
 * Loads one picture into UI_BigPic once the object starts, from an address the caller assigns
 * before Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TuPianlist_BigpicSetValue : MonoBehaviour {
	
	
	public UITexture UI_BigPic;
	
	[HideInInspector]public string Str_BigPicURL;
	[HideInInspector]public string Str_BigPic_Title;
	
	// Use this for initialization
	void Start () {
		
		
		
		StartCoroutine("Call_DownloadPic");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public IEnumerator Call_DownloadPic(){
	
		// The address is used unchanged; on error the texture is left as it was.
		WWW WWW_DownloadURL = new WWW(Str_BigPicURL);
		
		yield return WWW_DownloadURL;
		
		if(WWW_DownloadURL.isDone && string.IsNullOrEmpty(WWW_DownloadURL.error)){
			
			UI_BigPic.mainTexture = WWW_DownloadURL.texture;
			
		}
	}
	
}
