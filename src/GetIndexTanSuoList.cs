/*
 * Builds a paged list under Obj_NewsListParent from tansuo JSON fetched over HTTP. Update watches
 * the scroll bar and panel. Moving the scroll value to 0.98 or below starts Call_Get_New_List for
 * the next page. Dragging the panel far down arms a refresh that, once the bar reaches 0 and
 * fades, destroys every row and reloads page one. The coroutine requests page Int_PageCount+1,
 * builds one row per frame with the news row components, and advances the page only on exactly
 * five items. Update and the coroutine share Bool_DownloadAddOnce and Int_PageCount.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang;
[Serializable]
public class GetIndexTanSuoList : MonoBehaviour
{
    /// <summary>
    /// Read from PlayerPrefs and joined directly with "index.php".
    /// </summary>
    string Str_MainJSON_URL;
    public GameObject UI_NewsList_BigPic;
    public GameObject UI_NewsList_Item;
    public UIScrollBar UI_ListScroll;
    /// <summary>
    /// Set when a scroll load starts; cleared only after a page of exactly five items, so short or
    /// failed pages end scroll loading.
    /// </summary>
    bool Bool_DownloadAddOnce;
    /// <summary>
    /// Count of fully loaded pages; the request asks for page Int_PageCount+1.
    /// </summary>
    int Int_PageCount;
    public GameObject Obj_NewsListParent;
    public GameObject Obj_UIPanel;
    bool Bool_RefreshData;
    public GameObject Obj_XiaLaShuaXin;
    public GameObject Obj_ZhengZaiJiaZai;
    public GameObject Obj_ShiFangHouShuaXin;
    public GameObject Obj_NetworkError;
    /// <summary>
    /// Taller rows than the news list, in local units, negative because rows stack downward.
    /// </summary>
    float Flo_BigPicHeight;
    float Flo_ItemHeight;
    float Flo_FirstItemHeight;
    public GetIndexTanSuoList()
    {
        Flo_BigPicHeight = -0.65f;
        Flo_ItemHeight = -0.3693159f;
    }

    public virtual void Start()
    {
        Str_MainJSON_URL = PlayerPrefs.GetString("Public_Root_URL");
        Int_PageCount = 0;
        // Starting at 1 keeps the <= 0.98 load check in Update from firing until the scroll value
        // drops.
        UI_ListScroll.scrollValue = 1;
    }

    public virtual void Update()
    {
        // Uses the legacy active flag; nothing runs while the list parent is hidden.
        if (Obj_NewsListParent.active)
        {
            if (UI_ListScroll.scrollValue <= 0.98f && !Bool_DownloadAddOnce)
            {
                Bool_DownloadAddOnce = true;
                StartCoroutine(Call_Get_New_List());
            }
            //更新数据
            if (Obj_UIPanel.transform.localPosition.y <= -200 && UI_ListScroll.alpha == 1)
            {
                // The panel is dragged 200 or more units down while the bar is fully visible: show
                // the release hint and arm the refresh.
                Obj_ShiFangHouShuaXin.SetActive(true);
                Obj_XiaLaShuaXin.SetActive(false);
                Bool_RefreshData = true;
            }
            else
            {
                // Only a position between -100 and -5, both exclusive, shows the pull hint; other
                // positions leave the hints unchanged.
                if (Obj_UIPanel.transform.localPosition.y >= -5)
                {
                }
                else
                {
                    if (Obj_UIPanel.transform.localPosition.y <= -100)
                    {

                    }
                    else
                    {
                        Obj_ShiFangHouShuaXin.SetActive(false);
                        Obj_XiaLaShuaXin.SetActive(true);
                    }
                }
            }

            if (UI_ListScroll.scrollValue <= 0.12f)
            {
                Obj_XiaLaShuaXin.SetActive(false);
            }


            // Fires only at a scroll value of exactly 0 with the bar faded below half alpha.
            // Destroy is deferred to the end of the frame, so the child loop works.
            // StopAllCoroutines cancels a page still loading so it cannot add rows to the cleared
            // list.
            if (UI_ListScroll.scrollValue == 0 && UI_ListScroll.alpha < 0.5f && Bool_RefreshData)
            {
                foreach (Transform obj in Obj_NewsListParent.transform)
                {
                    Destroy(obj.gameObject);
                }
                Int_PageCount = 0;
                StopAllCoroutines();
                StartCoroutine(Call_Get_New_List());
                Bool_RefreshData = false;
            }
        }
    }
    public virtual IEnumerator Call_Get_New_List()
    {
        Obj_ZhengZaiJiaZai.SetActive(true);
        Obj_NetworkError.SetActive(false);
        // Example: with a page count of 0 the URL is root +
        // "index.php?page=1&mod=tansuo_list_json".
        WWW WWW_GetNewsListJsonData = new WWW(Str_MainJSON_URL + "index.php?page=" + (Int_PageCount + 1) + "&mod=tansuo_list_json");
        yield return WWW_GetNewsListJsonData;
        if (WWW_GetNewsListJsonData.isDone && string.IsNullOrEmpty(WWW_GetNewsListJsonData.error))
        {
            var JSON_NewsList = Boomlagoon.JSON.JSONObject.Parse(WWW_GetNewsListJsonData.text);
            // Yielding a plain object only waits one frame.
            yield return JSON_NewsList;
            var Arr_NewsList_Text = JSON_NewsList.GetArray("tansuo_list");
            int Int_ListCount = 0;
            while (Int_ListCount < Arr_NewsList_Text.Length)
            {
                yield return new WaitForEndOfFrame();
                // Page one: -0.65 - (-0.3693159) = -0.2806841, so index 1 sits at -0.65. Page two
                // adds -0.3693159*5, giving -2.1272636, one row below page one's index 4 at
                // -1.7579477.
                if ((Int_PageCount + 1) == 1)
                    Flo_FirstItemHeight = Flo_BigPicHeight - Flo_ItemHeight;
                else
                    Flo_FirstItemHeight = Flo_BigPicHeight - Flo_ItemHeight + Flo_ItemHeight * 5 * (Int_PageCount + 1 - 1);


                var JSON_ItemNews = Boomlagoon.JSON.JSONObject.Parse(Arr_NewsList_Text[Int_ListCount].ToString());

                // Only the first item of page one becomes the big picture at the origin.
                if ((Int_PageCount + 1) == 1 && Int_ListCount == 0)
                {
                    GameObject Obj_NewsListBigPic = Instantiate(this.UI_NewsList_BigPic) as GameObject;
                    Obj_NewsListBigPic.SetActive(true);
                    Obj_NewsListBigPic.transform.parent = this.Obj_NewsListParent.transform;
                    Obj_NewsListBigPic.transform.localPosition = Vector3.zero;
                    Obj_NewsListBigPic.transform.localScale = Vector3.one;
                    Newslist_BigpicSetValue Js_Newslist_BigpicSetValue = Obj_NewsListBigPic.GetComponent("Newslist_BigpicSetValue") as Newslist_BigpicSetValue;
                    Js_Newslist_BigpicSetValue.Str_Title = JSON_ItemNews.GetString("tansuo_title");
                    Js_Newslist_BigpicSetValue.Str_BigPicURL = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Str_MainJSON_URL, JSON_ItemNews.GetString("tansuo_logo"));
                    // The content URL is root + "index.php" + tansuo_link.
                    Js_Newslist_BigpicSetValue.Str_NewsItemContentURL = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Str_MainJSON_URL, "index.php"), JSON_ItemNews.GetString("tansuo_link"));
                }
                else
                {
                    var Obj_NewListItem = Instantiate(this.UI_NewsList_Item) as GameObject;
                    Obj_NewListItem.SetActive(true);
                    Obj_NewListItem.transform.parent = this.Obj_NewsListParent.transform;
                    // Example: page one, index 2 gives -0.2806841 + -0.3693159*2 = -1.0193159.
                    Obj_NewListItem.transform.localPosition = new Vector3(0, Flo_FirstItemHeight + Flo_ItemHeight * Int_ListCount, 0);
                    Obj_NewListItem.transform.localScale = Vector3.one;

                    Newslist_ItemSetValue Js_Newslist_ItemSetValue = Obj_NewListItem.GetComponent("Newslist_ItemSetValue") as Newslist_ItemSetValue;
                    Js_Newslist_ItemSetValue.Str_Title = JSON_ItemNews.GetString("tansuo_title");
                    Js_Newslist_ItemSetValue.Str_PreContent = JSON_ItemNews.GetString("tansuo_preview");
                    Js_Newslist_ItemSetValue.Str_PreviewURL = Boo.Lang.Runtime.RuntimeServices.op_Addition(Str_MainJSON_URL, JSON_ItemNews.GetString("tansuo_logo"));
                    Js_Newslist_ItemSetValue.Str_NewsItemContentURL = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Str_MainJSON_URL, "index.php"), JSON_ItemNews.GetString("tansuo_link"));
                }

                Int_ListCount++;
            }

            // Only a full page of five advances the count and re-arms scroll loading.
            if (Arr_NewsList_Text.Length == 5)
            {
                Int_PageCount++;
                Bool_DownloadAddOnce = false;
            }
        }
        else
        {
            // The page count stays the same, so a later load asks for the same page.
            Obj_NetworkError.SetActive(true);
        }
        // Runs after success and failure alike.
        Obj_ZhengZaiJiaZai.SetActive(false);
        Obj_ShiFangHouShuaXin.SetActive(false);
        Obj_XiaLaShuaXin.SetActive(false);
    }

    public void Main()
    {

    }
}
