/*
 * Fills one list row from strings the list builder sets: it trims the title and preview text, then
 * loads the preview picture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Newslist_ItemSetValue : MonoBehaviour {

	
	public UITexture UI_ItemPreview;
	public UILabel UI_ItemTitle;
	public UILabel UI_ItemPreContent;
	[HideInInspector]public string Str_Title;
	[HideInInspector]public string Str_PreContent;
	[HideInInspector]public string Str_PreviewURL;
	[HideInInspector]public string Str_NewsItemContentURL;
	/// <summary>
	/// Picks the title limit in Start: 35 characters when set, 17 otherwise.
	/// </summary>
	public bool Bool_IsNewsListItem;
	
	// Use this for initialization
	void Start () {
		
		if(Bool_IsNewsListItem){
		
			if(Str_Title.Length > 35){
				
				Str_Title = Str_Title.Substring(0,35) + "...";
				
			}
		
		}else{
			
			if(Str_Title.Length > 17){
				
				Str_Title = Str_Title.Substring(0,17) + "...";
				
			}
			
		}
		
		UI_ItemTitle.text = Str_Title;
		
		// A preview of exactly 39 characters is kept whole; one of 40 characters becomes the first
		// 38 plus "...", 41 in all.
		if(Str_PreContent.Length > 39){
			
			Str_PreContent = Str_PreContent.Substring(0,38) + "...";
			
		}
		
		UI_ItemPreContent.text = Str_PreContent;
		
		StartCoroutine("Call_DownloadPic");
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
		
	}
	
	public IEnumerator Call_DownloadPic(){
	
		// The address is used as given, with no "_sl" replacement; a failed download leaves the
		// texture unchanged.
		WWW WWW_DownloadURL = new WWW(Str_PreviewURL);
		
		yield return WWW_DownloadURL;
		
		if(WWW_DownloadURL.isDone && string.IsNullOrEmpty(WWW_DownloadURL.error)){
			
			UI_ItemPreview.mainTexture = WWW_DownloadURL.texture;
			
		}
	}
}
