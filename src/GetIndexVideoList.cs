/*
 * Builds a scrolling video list from paged JSON. It adds the next page when the scroll bar moves
 * off its start value, and rebuilds from page one after the panel is pulled down far enough.
 * Update watches UI_ListScroll and the position of Obj_UIPanel, then starts Call_Get_New_List.
 * That coroutine fetches one page and instantiates one row per frame under Obj_NewsListParent.
 * Update and the coroutine share Bool_DownloadAddOnce, which keeps one automatic load in flight,
 * and Int_PageCount, which counts pages that came back full.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;

[System.Serializable]
public class GetIndexVideoList : MonoBehaviour {
	
	/// <summary>
	/// Read in Start from the Public_Root_URL preference that PageJump.Awake writes; the request
	/// path and the image paths from the JSON are appended to it directly.
	/// </summary>
	private string Str_MainJSON_URL;
	
	public GameObject UI_NewsList_BigPic;
	public GameObject UI_NewsList_Item;
	public UIScrollBar UI_ListScroll;
	
	/// <summary>
	/// Set when a page load starts and cleared only after a page of exactly five items, so a short
	/// page or a failed request stops further automatic loads.
	/// </summary>
	private bool Bool_DownloadAddOnce;
	/// <summary>
	/// Number of full pages already added; the next request asks for page Int_PageCount + 1.
	/// </summary>
	private int Int_PageCount;
	
	public GameObject Obj_NewsListParent;
	public GameObject Obj_UIPanel;
	
	/// <summary>
	/// Armed once the panel is pulled to -200 or lower; the rebuild runs on a later frame, when the
	/// scroll value reaches 0.
	/// </summary>
	private bool Bool_RefreshData;
	
	public GameObject Obj_XiaLaShuaXin;
	public GameObject Obj_ZhengZaiJiaZai;
	public GameObject Obj_ShiFangHouShuaXin;
	
	public GameObject Obj_NetworkError;
	
	/// <summary>
	/// Y offset of the first row of the page being built.
	/// </summary>
	private float Flo_FirstItemHeight;
	
	// Use this for initialization
	void Start () {
		Str_MainJSON_URL = PlayerPrefs.GetString("Public_Root_URL");
		Int_PageCount = 0;
		UI_ListScroll.scrollValue = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Obj_NewsListParent.activeInHierarchy){
			
		
		
		// Start sets scrollValue to 1, so the first page is requested only once the value drops to
		// 0.98 or below.
		if(UI_ListScroll.scrollValue <= 0.98f && Bool_DownloadAddOnce == false){
			
			Bool_DownloadAddOnce = true;
			StartCoroutine("Call_Get_New_List");
			
		}
		
		// Between -200 and -100, or when the scroll bar alpha is not 1, the Obj_XiaLaShuaXin hint
		// shows; from -5 upward neither hint changes.
		if(Obj_UIPanel.transform.localPosition.y <= -200f && UI_ListScroll.alpha == 1){
			
			Obj_ShiFangHouShuaXin.SetActive(true);
			Obj_XiaLaShuaXin.SetActive(false);
			
			Bool_RefreshData = true;
			
		}else if(Obj_UIPanel.transform.localPosition.y >= -5){
			
			
			
		}else if(Obj_UIPanel.transform.localPosition.y <= -100){
			
			Obj_ShiFangHouShuaXin.SetActive(false);
			Obj_XiaLaShuaXin.SetActive(true);
			
		}
		
		if(UI_ListScroll.scrollValue <= 0.12f){
			
			Obj_XiaLaShuaXin.SetActive(false);
			
		}
		
		// Destroy is deferred to the end of the frame, so removing children inside the foreach
		// does not disturb the loop. StopAllCoroutines ends any page load still adding rows, so
		// none of its rows land in the cleared list.
		if(UI_ListScroll.scrollValue == 0 && UI_ListScroll.alpha >= 0.5f && Bool_RefreshData){
			
			foreach(Transform n in Obj_NewsListParent.transform){
				
				Destroy(n.gameObject);
				
			}
			
			Int_PageCount = 0;
			
			StopAllCoroutines();
			StartCoroutine("Call_Get_New_List");
			
			Bool_RefreshData = false;
			
		}
		}
		
	}
	
	public IEnumerator Call_Get_New_List(){
	
		Obj_ZhengZaiJiaZai.SetActive(true);
		Obj_NetworkError.SetActive(false);
		
		WWW WWW_GetNewsListJsonData = new WWW(Str_MainJSON_URL + "index.php?page=" + (Int_PageCount+1) + "&mod=video_list_json");
		
		yield return WWW_GetNewsListJsonData;
		
		if(WWW_GetNewsListJsonData.isDone && string.IsNullOrEmpty(WWW_GetNewsListJsonData.error)){
			
			JSONObject JSON_NewsList = JSONObject.Parse(WWW_GetNewsListJsonData.text);
			// Yielding a plain object only waits one frame.
			yield return JSON_NewsList;
			JSONArray Arr_NewsList_Text = JSON_NewsList.GetArray("video_list");
		
			for(int Int_ListCount = 0;Int_ListCount<Arr_NewsList_Text.Length;Int_ListCount++){
		
				// Creates one row per frame instead of the whole page at once.
				yield return new WaitForEndOfFrame();
				
				// The page step -1.8465796 is about five times the row step -0.3693159, so each
				// page starts right after the five rows before it. Example: the second page
				// (Int_PageCount 1) starts at -0.2406876 - 1.8465796 = -2.0872672, and its row 4
				// lands at -3.5645308.
				if(Int_PageCount+1 == 1){
				
					Flo_FirstItemHeight = -0.2406876f;
				
				}else{
					
					Flo_FirstItemHeight = -0.2406876f+((Int_PageCount+1 -1)*(-1.8465796f));
					
				}
			
				JSONObject JSON_ItemNews = JSONObject.Parse(Arr_NewsList_Text[Int_ListCount].ToString());
			
				// The first row of page one becomes the big-picture header at the list origin;
				// every other row uses the item prefab.
				if(Int_PageCount+1 == 1 && Int_ListCount == 0){

					GameObject Obj_NewsListBigPic = Instantiate(UI_NewsList_BigPic) as GameObject;
					Obj_NewsListBigPic.SetActive(true);
					Obj_NewsListBigPic.transform.parent = Obj_NewsListParent.transform;
					Obj_NewsListBigPic.transform.localPosition = Vector3.zero;
					Obj_NewsListBigPic.transform.localScale = Vector3.one;
				
					Newslist_BigpicSetValue Js_Newslist_BigpicSetValue = Obj_NewsListBigPic.GetComponent("Newslist_BigpicSetValue") as Newslist_BigpicSetValue;
				
					Js_Newslist_BigpicSetValue.Str_Title = JSON_ItemNews.GetString("video_title");
					Js_Newslist_BigpicSetValue.Str_BigPicURL = Str_MainJSON_URL + JSON_ItemNews.GetString("video_logo");
					Js_Newslist_BigpicSetValue.Str_NewsItemContentURL = JSON_ItemNews.GetString("video_link");
		
				}else{
		
					GameObject Obj_NewListItem = Instantiate(UI_NewsList_Item) as GameObject;
					Obj_NewListItem.SetActive(true);
					Obj_NewListItem.transform.parent = Obj_NewsListParent.transform;
					Obj_NewListItem.transform.localPosition = new Vector3(0,Flo_FirstItemHeight+(-0.3693159f*Int_ListCount),0);	
					Obj_NewListItem.transform.localScale = Vector3.one;
				
					Newslist_ItemSetValue Js_Newslist_ItemSetValue = Obj_NewListItem.GetComponent("Newslist_ItemSetValue") as Newslist_ItemSetValue;
				
					Js_Newslist_ItemSetValue.Str_Title = JSON_ItemNews.GetString("video_title");
					Js_Newslist_ItemSetValue.Str_PreContent = JSON_ItemNews.GetString("video_preview");
					Js_Newslist_ItemSetValue.Str_PreviewURL = Str_MainJSON_URL + JSON_ItemNews.GetString("video_logo");
					Js_Newslist_ItemSetValue.Str_NewsItemContentURL = JSON_ItemNews.GetString("video_link");
		
				}
			
			}
			
			// Only a page of exactly five items advances the count and rearms loading.
			if(Arr_NewsList_Text.Length == 5){
				Int_PageCount++;
				Bool_DownloadAddOnce = false;
			}
			
		}else{
			
				
			Obj_NetworkError.SetActive(true);
		}
		
		// Runs after success or failure and clears the loading object and both pull hints.
		Obj_ZhengZaiJiaZai.SetActive(false);
		Obj_ShiFangHouShuaXin.SetActive(false);
		Obj_XiaLaShuaXin.SetActive(false);
		
	}
}
