/*
 * Shows a single enlarged picture with its title each time the object is enabled, copying the
 * address and title that ClickTuPianItemToContent left in static fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShowTuPianContent : MonoBehaviour {
	
	[System.NonSerialized][HideInInspector]static public string Str_BigImgURL;
	[System.NonSerialized]static public string Str_BigImgTitle;
	
	public UITexture UI_BigPic;
	public UILabel UI_BigPicTitle;
	
	public GameObject Obj_Loading;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable() {
		
		Str_BigImgURL = ClickTuPianItemToContent.Str_Show_TuPian_URL;
		Str_BigImgTitle = ClickTuPianItemToContent.Str_Show_TuPian_Title;
		
		UI_BigPicTitle.text = Str_BigImgTitle;
		
		// The picture stays hidden until a download succeeds, so the previous image does not flash
		// up.
		UI_BigPic.gameObject.SetActive(false);
		
		// With an empty or null address no request is made and Obj_Loading is not touched.
		if(string.IsNullOrEmpty(Str_BigImgURL) == false){
		
			StartCoroutine("Call_DownloadBigPic");
		}
	}
	
	public IEnumerator Call_DownloadBigPic(){
	
		Obj_Loading.SetActive(true);
		
		// Every "_sl" in the address becomes "_show"; on failure only the loading object is turned
		// off.
		WWW WWW_DownloadPic = new WWW(Str_BigImgURL.Replace("_sl","_show"));
		
		yield return WWW_DownloadPic;
		
		if(WWW_DownloadPic.isDone && string.IsNullOrEmpty(WWW_DownloadPic.error)){
			
			UI_BigPic.mainTexture = WWW_DownloadPic.texture;
			UI_BigPic.gameObject.SetActive(true);
			
		}
		
		Obj_Loading.SetActive(false);
		
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
