/*
 * Shows one news article each time its object is enabled. OnEnable clears the old text, hides the
 * picture and starts Call_DownLoadNewsContent. The coroutine reads the article address from
 * ClickNewItemToContent's static fields and fills the title, date and body from the JSON. It then
 * places the picture, date, divider and body below the title according to the title's height, and
 * last it fetches the picture.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;

[System.Serializable]
public class ShowNewsContent : MonoBehaviour {
	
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
	/// Per-line title height and gap step used in the layout; both are negative, so every offset
	/// moves downward.
	/// </summary>
	public ShowNewsContent(){
		
		Flo_MainTitleTextLineHeight = -1.654158f;
		Flo_DateTextLineSpace = -0.75f;
		
	}
	
	// Use this for initialization
	void Start () {		
		
	}
	
	void OnEnable () {
		
		// Sets the drag panel's scroll value to 0 and empties the labels for each new article, so
		// the previous one is not shown while loading.
		Obj_DragPanelScroll.scrollValue = 0;
		
		UI_NewsTitle.text = string.Empty;
		UI_NewsData.text = string.Empty;
		UI_NewsConcent.text = string.Empty;
		
		Tf_NewsPic.gameObject.SetActive(false);
		
		Tf_NewsLine.localPosition = new Vector3(Tf_NewsLine.localPosition.x,5f,Tf_NewsLine.localPosition.z);
		
		StartCoroutine("Call_DownLoadNewsContent");
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	
	
	public IEnumerator Call_DownLoadNewsContent(){
		
		Obj_Loading.SetActive(true);
		
		WWW WWW_NewsContentData = new WWW(ClickNewItemToContent.Str_NewsItemContentURL);
			
		print(ClickNewItemToContent.Str_NewsItemContentURL);
			
		yield return WWW_NewsContentData;
		
		if(WWW_NewsContentData.isDone && string.IsNullOrEmpty(WWW_NewsContentData.error)){
			
			JSONObject JSON_NewsContent = JSONObject.Parse(WWW_NewsContentData.text);
			
			yield return JSON_NewsContent;
		
			print(WWW_NewsContentData.text);
			
			// The placeholder shows until the real picture arrives and stays if that download
			// fails.
			UI_NewsPic.mainTexture = Tex_PicNull;
			Tf_NewsPic.gameObject.SetActive(true);
		
			UI_NewsTitle.text = JSON_NewsContent.GetString("news_title");
			UI_NewsData.text = JSON_NewsContent.GetString("news_date");
			UI_NewsConcent.text = JSON_NewsContent.GetString("news_content");
		
			// Example: a title with relativeSize.y of 2 gives -3.308316, so the picture goes to
			// -4.058316, the date to -4.433316, the divider to -5.558316 and the body to
			// -24.808316.
			float Flo_MainTitileNowHeight = UI_NewsTitle.relativeSize.y * Flo_MainTitleTextLineHeight;
			
			Tf_NewsPic.localPosition = new Vector3(Tf_NewsPic.localPosition.x,Flo_MainTitileNowHeight+Flo_DateTextLineSpace*1,Tf_NewsPic.localPosition.z);
			Flo_PicHeight = Flo_MainTitileNowHeight+Flo_DateTextLineSpace*2-20;
			
			Tf_NewsData.localPosition = new Vector3(Tf_NewsData.localPosition.x,Flo_MainTitileNowHeight+Flo_DateTextLineSpace*1.5f,Tf_NewsData.localPosition.z);
			
			Tf_NewsLine.localPosition = new Vector3(Tf_NewsLine.localPosition.x,Flo_MainTitileNowHeight+Flo_DateTextLineSpace*3,Tf_NewsLine.localPosition.z);
			
			Tf_NewsConcent.transform.localPosition = new Vector3(Tf_NewsConcent.transform.localPosition.x,Flo_PicHeight,Tf_NewsConcent.transform.localPosition.z);
			
			
			// Every "_sl" in the stored picture address becomes "_show".
			WWW WWW_NewsPicData = new WWW(ClickNewItemToContent.Str_NewsItemPicURL.Replace("_sl","_show"));
			
			print(ClickNewItemToContent.Str_NewsItemPicURL.Replace("_sl","_show"));
				
			yield return WWW_NewsPicData;
			
			if(WWW_NewsPicData.isDone && string.IsNullOrEmpty(WWW_NewsPicData.error)){
				
				UI_NewsPic.mainTexture = WWW_NewsPicData.texture;
				
			}
			
		}
		
		
		
		// Also reached on failure; the title, date and body then stay empty and the picture stays
		// hidden.
		Obj_Loading.SetActive(false);
		
		
	}
}
