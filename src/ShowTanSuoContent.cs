/*
 * Displays one TanSuo article whenever its object becomes enabled, taking the addresses from the
 * static fields of ClickTanSuoItemToContent. OnEnable empties the labels, hides the picture and
 * starts Call_DownLoadNewsContent. That coroutine loads the JSON, fills the labels and lays out
 * the picture, date, divider and body from the title height. Finally it downloads the picture.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;

[System.Serializable]
public class ShowTanSuoContent : MonoBehaviour {
	
	public UILabel UI_NewsTitle;
	public UILabel UI_NewsData;
	
	public UILabel UI_NewsConcent;
	
	public UITexture UI_NewsPic;
	
	public UIScrollBar UI_ConcentScroll;
	
	public Transform Tf_NewsData;
	public Transform Tf_NewsLine;
	public Transform Tf_NewsPic;
	public GameObject Tf_NewsConcent;
	
	public Texture2D Tex_PicNull;
	
	public UIScrollBar Obj_DragPanelScroll;
	
	public GameObject Obj_Loading;
	
	private float Flo_MainTitleTextLineHeight;
	private float Flo_DateTextLineSpace;
	private float Flo_PicHeight;
	
	/// <summary>
	/// Layout constants: the height per title line and the spacing step below it, both negative.
	/// </summary>
	public ShowTanSuoContent(){
		
		Flo_MainTitleTextLineHeight = -1.654158f;
		Flo_DateTextLineSpace = -0.75f;
		
	}
	
	// Use this for initialization
	void Start () {		
		
	}
	
	void OnEnable () {
		
		Obj_DragPanelScroll.scrollValue = 0;
		
		UI_NewsTitle.text = string.Empty;
		UI_NewsData.text = string.Empty;
		UI_NewsConcent.text = string.Empty;
		
		Tf_NewsPic.gameObject.SetActive(false);
		
		// Parks the divider at y 5 until the new layout is computed.
		Tf_NewsLine.localPosition = new Vector3(Tf_NewsLine.localPosition.x,5f,Tf_NewsLine.localPosition.z);
		
		StartCoroutine("Call_DownLoadNewsContent");
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	
	
	public IEnumerator Call_DownLoadNewsContent(){
		
		Obj_Loading.SetActive(true);
		
		// Reads a static set by ClickTanSuoItemToContent, which must hold the address before this
		// object is enabled.
		WWW WWW_NewsContentData = new WWW(ClickTanSuoItemToContent.Str_NewsItemContentURL);
			
		print(ClickTanSuoItemToContent.Str_NewsItemContentURL);
			
		yield return WWW_NewsContentData;
		
		if(WWW_NewsContentData.isDone && string.IsNullOrEmpty(WWW_NewsContentData.error)){
			
			JSONObject JSON_NewsContent = JSONObject.Parse(WWW_NewsContentData.text);
			
			yield return JSON_NewsContent;
			
		
			
			UI_NewsPic.mainTexture = Tex_PicNull;
			Tf_NewsPic.gameObject.SetActive(true);
		
			UI_NewsTitle.text = JSON_NewsContent.GetString("news_title");
			UI_NewsData.text = JSON_NewsContent.GetString("news_date");
			UI_NewsConcent.text = JSON_NewsContent.GetString("news_content");
		
			// Example: relativeSize.y of 1 gives -1.654158, so the picture goes to -2.404158, the
			// date to -2.779158, the divider to -3.904158 and the body to -23.154158.
			float Flo_MainTitileNowHeight = UI_NewsTitle.relativeSize.y * Flo_MainTitleTextLineHeight;
			
			Tf_NewsPic.localPosition = new Vector3(Tf_NewsPic.localPosition.x,Flo_MainTitileNowHeight+Flo_DateTextLineSpace*1,Tf_NewsPic.localPosition.z);
			Flo_PicHeight = Flo_MainTitileNowHeight+Flo_DateTextLineSpace*2-20;
			
			Tf_NewsData.localPosition = new Vector3(Tf_NewsData.localPosition.x,Flo_MainTitileNowHeight+Flo_DateTextLineSpace*1.5f,Tf_NewsData.localPosition.z);
			
			Tf_NewsLine.localPosition = new Vector3(Tf_NewsLine.localPosition.x,Flo_MainTitileNowHeight+Flo_DateTextLineSpace*3,Tf_NewsLine.localPosition.z);
			
			Tf_NewsConcent.transform.localPosition = new Vector3(Tf_NewsConcent.transform.localPosition.x,Flo_PicHeight,Tf_NewsConcent.transform.localPosition.z);
			
			
			// Every "_sl" becomes "_show"; a failed picture download keeps Tex_PicNull on screen.
			WWW WWW_NewsPicData = new WWW(ClickTanSuoItemToContent.Str_NewsItemPicURL.Replace("_sl","_show"));
				
			yield return WWW_NewsPicData;
			
			if(WWW_NewsPicData.isDone && string.IsNullOrEmpty(WWW_NewsPicData.error)){
				
				UI_NewsPic.mainTexture = WWW_NewsPicData.texture;
				
			}
			
		}
		
		
		
		// Also runs when the text request fails, leaving empty labels and a hidden picture.
		Obj_Loading.SetActive(false);
		
		
	}
}
