/*
 * Builds a paged picture grid under Obj_NewsListParent, two pictures per row, from tupian JSON
 * fetched over HTTP. Update uses the same scroll and pull-to-refresh checks as the news lists and
 * starts Call_Get_TuPianList. The coroutine pairs items through four fields that persist across
 * loop iterations, fills one row for every odd index, and for an odd-length page adds a last row
 * with one slot. A page advances only when exactly six items arrive, which is three rows.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang;
[Serializable]
public class GetIndexTuPianList : MonoBehaviour
{
    string Str_MainJSON_URL;
    public GameObject UI_NewsList_BigPic;
    public UIScrollBar UI_ListScroll;
    /// <summary>
    /// Set when a scroll load starts; cleared only after a page of exactly six items.
    /// </summary>
    bool Bool_DownloadAddOnce;
    int Int_PageCount;
    public GameObject Obj_NewsListParent;
    public GameObject Obj_UIPanel;
    bool Bool_RefreshData;
    public GameObject Obj_XiaLaShuaXin;
    public GameObject Obj_ZhengZaiJiaZai;
    public GameObject Obj_ShiFangHouShuaXin;
    public GameObject Obj_NetworkError;
    /// <summary>
    /// Hold the odd-index item (One) and the even-index item (Two) between iterations, so a row can
    /// be filled once both halves of a pair are read.
    /// </summary>
    string Str_OnePicURL;
    string Str_OnePic_Title;
    string Str_TwoPicURL;
    string Str_TwoPic_Title;
    public virtual void Start()
    {
        Str_MainJSON_URL = PlayerPrefs.GetString("Public_Root_URL");
        // Starting at 1 keeps the <= 0.98 load check in Update from firing until the scroll value
        // drops.
        UI_ListScroll.scrollValue = 1;
        Int_PageCount = 0;
    }

    public virtual void Update()
    {
        // Uses the legacy active flag; nothing runs while the list parent is hidden.
        if (Obj_NewsListParent.active)
        {
            if (UI_ListScroll.scrollValue <= 0.98f && !Bool_DownloadAddOnce)
            {
                Bool_DownloadAddOnce = true;
                StartCoroutine(Call_Get_TuPianList());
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
                // Only a position between -100 and -5, both exclusive, shows the pull hint.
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

            // Near the bottom the hint hides; an armed refresh stays armed, as in the other lists.
            if (UI_ListScroll.scrollValue <= 0.12f)
            {
                Obj_XiaLaShuaXin.SetActive(false);
            }


            // Fires only at a scroll value of exactly 0 with the bar faded below half alpha. The
            // flag is cleared first, then rows are destroyed (deferred to frame end) and any
            // running load is stopped before page one is requested again.
            if (UI_ListScroll.scrollValue == 0 && UI_ListScroll.alpha < 0.5f && Bool_RefreshData)
            {
                Bool_RefreshData = false;
                foreach (Transform obj in Obj_NewsListParent.transform)
                {
                    Destroy(obj.gameObject);
                }
                Int_PageCount = 0;
                StopAllCoroutines();
                StartCoroutine(Call_Get_TuPianList());
            }
        }
    }
    public virtual IEnumerator Call_Get_TuPianList()
    {
        Obj_ZhengZaiJiaZai.SetActive(true);
        Obj_NetworkError.SetActive(false);
        // Example: with a page count of 0 the URL is root +
        // "index.php?page=1&mod=tupian_list_json".
        WWW WWW_GetNewsListJsonData = new WWW(Str_MainJSON_URL + "index.php?page=" + (Int_PageCount + 1) + "&mod=tupian_list_json");
        print(Str_MainJSON_URL + "index.php?page=" + (Int_PageCount + 1) + "&mod=tupian_list_json");
        yield return WWW_GetNewsListJsonData;
        if (WWW_GetNewsListJsonData.isDone && string.IsNullOrEmpty(WWW_GetNewsListJsonData.error))
        {
            var JSON_NewsList = Boomlagoon.JSON.JSONObject.Parse(WWW_GetNewsListJsonData.text);
            // Yielding a plain object only waits one frame.
            yield return JSON_NewsList;
            var Arr_NewsList_Text = JSON_NewsList.GetArray("tupian_list");
            int Int_ListCount = 0;
            while (Int_ListCount < Arr_NewsList_Text.Length)
            {
                yield return new WaitForEndOfFrame();
                var JSON_ItemNews = Boomlagoon.JSON.JSONObject.Parse(Arr_NewsList_Text[Int_ListCount].ToString());
                // Odd indices fill One and even indices fill Two, so for the pair 0 and 1, Two
                // holds item 0 and One holds item 1.
                if (Int_ListCount % 2 == 1)
                {
                    Str_OnePicURL = JSON_ItemNews.GetString("tupian_url");
                    Str_OnePic_Title = JSON_ItemNews.GetString("tupian_title");
                }
                else
                {
                    Str_TwoPicURL = JSON_ItemNews.GetString("tupian_url");
                    Str_TwoPic_Title = JSON_ItemNews.GetString("tupian_title");
                }
                // A row is built only on the odd index, once both items of the pair have been
                // read.
                if (Int_ListCount % 2 == 1)
                {
                    var Obj_NewsList_BigPic = Instantiate(this.UI_NewsList_BigPic) as GameObject;
                    Obj_NewsList_BigPic.SetActive(true);
                    Obj_NewsList_BigPic.transform.parent = this.Obj_NewsListParent.transform;
                    // Integer division maps indices 1, 3 and 5 to rows 0, 1 and 2. Each page adds
                    // three rows: page count 1 offsets by -0.6747521*3 = -2.0242563.
                    Obj_NewsList_BigPic.transform.localPosition = new Vector3(0, -0.6747521f * (Int_ListCount / 2) + Int_PageCount * -0.6747521f * 3, 0);
                    Obj_NewsList_BigPic.transform.localScale = Vector3.one;

                    // The row prefab needs at least two TuPianlist_BigpicSetValue components below
                    // it; slot 0 gets One and slot 1 gets Two.
                    var Js_TuPianlist_BigpicSetValue = Obj_NewsList_BigPic.GetComponentsInChildren(typeof(TuPianlist_BigpicSetValue));

                    (Js_TuPianlist_BigpicSetValue[0] as TuPianlist_BigpicSetValue).Str_BigPicURL = Boo.Lang.Runtime.RuntimeServices.op_Addition(Str_MainJSON_URL, Str_OnePicURL);
                    (Js_TuPianlist_BigpicSetValue[0] as TuPianlist_BigpicSetValue).Str_BigPic_Title = Str_OnePic_Title;

                    (Js_TuPianlist_BigpicSetValue[1] as TuPianlist_BigpicSetValue).Str_BigPicURL = Boo.Lang.Runtime.RuntimeServices.op_Addition(Str_MainJSON_URL, Str_TwoPicURL);
                    (Js_TuPianlist_BigpicSetValue[1] as TuPianlist_BigpicSetValue).Str_BigPic_Title = Str_TwoPic_Title;

                }
                // Handles the unpaired last item: for five items, index 4 goes into slot 1 of row
                // 2, and slot 0 is destroyed.
                if (Arr_NewsList_Text.Length % 2 == 1 && Int_ListCount == (Arr_NewsList_Text.Length - 1))
                {
                    var Obj_NewsList_BigPic_SingleItem = Instantiate(this.UI_NewsList_BigPic) as GameObject;
                    Obj_NewsList_BigPic_SingleItem.SetActive(true);
                    Obj_NewsList_BigPic_SingleItem.transform.parent = this.Obj_NewsListParent.transform;
                    Obj_NewsList_BigPic_SingleItem.transform.localPosition = new Vector3(0, -0.6747521f * (Int_ListCount / 2) + Int_PageCount * -0.6747521f * 3, 0);
                    Obj_NewsList_BigPic_SingleItem.transform.localScale = Vector3.one;
                    var Js_TuPianlist_BigpicSetValue_SingleItem = Obj_NewsList_BigPic_SingleItem.GetComponentsInChildren(typeof(TuPianlist_BigpicSetValue));

                    (Js_TuPianlist_BigpicSetValue_SingleItem[1] as TuPianlist_BigpicSetValue).Str_BigPicURL = Boo.Lang.Runtime.RuntimeServices.op_Addition(Str_MainJSON_URL, Str_TwoPicURL);
                    (Js_TuPianlist_BigpicSetValue_SingleItem[1] as TuPianlist_BigpicSetValue).Str_BigPic_Title = Str_TwoPic_Title;
                    Destroy(Js_TuPianlist_BigpicSetValue_SingleItem[0].gameObject);
                }
                Int_ListCount++;
            }

            // Only a full page of six advances the count and re-arms scroll loading; an odd-length
            // page is never full.
            if (Arr_NewsList_Text.Length == 6)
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
        // Runs after success and failure alike, hiding the loading indicator and both pull hints.
        Obj_ZhengZaiJiaZai.SetActive(false);
        Obj_ShiFangHouShuaXin.SetActive(false);
        Obj_XiaLaShuaXin.SetActive(false);
    }

    public void Main()
    {

    }
}
