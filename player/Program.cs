// The example that plays the Unity player's part: it builds the app's scene in code (the objects
// that the scripts' public fields name), runs the stand-in player loop, and takes typed commands,
// one a line on standard input, as the touches NGUI would deliver:
//   send METHOD  SendMessage(METHOD) to "Scripts", as a button wired to PageJump does
//   tap N        OnClick on the N-th entry (or picture cell) of the list on screen
//   close PAGE   deactivates a page, as a back button does beside an Only* message
//   scroll V     sets the scroll value of the list on screen
//   pull [DEPTH] drags the list on screen down by DEPTH (250 if left out) for a frame and lets it go
//   show         prints the active pages and what they show
// After each command, frames run until no coroutine is waiting (at most 10 s).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

var scene = new Scene();
for (string line; (line = Console.ReadLine()) != null;)
{
    try
    {
        scene.Run(line.Trim());
    }
    catch (Exception e)
    {
        Console.WriteLine("cannot " + line + ": " + e.Message);
    }
}

class Scene
{
    static readonly string[] PageNames = { "Splash", "Index", "ZiXun", "ZiXun_Content", "About", "About_Ver", "TanSuo", "TanSuo_Content", "TuPian", "TuPian_Content", "Video", "Weibo" };

    readonly Dictionary<string, GameObject> pages = new Dictionary<string, GameObject>();
    readonly Dictionary<GameObject, (UIScrollBar bar, GameObject panel, GameObject items)> lists = new Dictionary<GameObject, (UIScrollBar, GameObject, GameObject)>();
    readonly HashSet<GameObject> indicators = new HashSet<GameObject>();

    /// <summary>The objects are wired while inactive, and wake when PageJump opens their page.</summary>
    public Scene()
    {
        var scripts = Make("Scripts", null, false);
        var jump = scripts.AddComponent<PageJump>();
        foreach (var name in PageNames)
        {
            pages[name] = Make(name, null, name == "Splash");
            typeof(PageJump).GetField("Obj_PageGroup_" + name).SetValue(jump, pages[name]);
        }
        List(pages["ZiXun"], typeof(GetIndexNewsList), typeof(ClickNewItemToContent), true);
        List(pages["TanSuo"], typeof(GetIndexTanSuoList), typeof(ClickTanSuoItemToContent), false);
        List(pages["Video"], typeof(GetIndexVideoList), typeof(ClickVideoItemPlay), false);
        List(pages["TuPian"], typeof(GetIndexTuPianList), typeof(ClickTuPianItemToContent), false);
        Article(pages["ZiXun_Content"], typeof(ShowNewsContent));
        Article(pages["TanSuo_Content"], typeof(ShowTanSuoContent));
        var picturePage = pages["TuPian_Content"];
        var picture = picturePage.AddComponent<ShowTuPianContent>();
        picture.UI_BigPic = Make("Pic", picturePage).AddComponent<UITexture>();
        picture.UI_BigPicTitle = Make("Title", picturePage).AddComponent<UILabel>();
        picture.Obj_Loading = Loading(picturePage);
        scripts.SetActive(true);
    }

    /// <summary>A list page: its script, scroll bar, panel, list parent, hints and entry templates.</summary>
    void List(GameObject page, Type script, Type click, bool newsRows)
    {
        dynamic list = page.AddComponent(script);
        var bar = Make("ScrollBar", page).AddComponent<UIScrollBar>();
        bar.alpha = 0; // the bar shows only while the list is dragged
        var panel = Make("Panel", page);
        var items = Make("List", panel);
        list.UI_ListScroll = bar;
        list.Obj_UIPanel = panel;
        list.Obj_NewsListParent = items;
        list.Obj_XiaLaShuaXin = Indicator("PullHint", page);
        list.Obj_ShiFangHouShuaXin = Indicator("ReleaseHint", page);
        list.Obj_ZhengZaiJiaZai = Loading(page);
        list.Obj_NetworkError = Indicator("NetworkError", page);
        lists[page] = (bar, panel, items);
        if (click == typeof(ClickTuPianItemToContent))
        {
            var row = Make("Row", null, false);
            for (var i = 0; i < 2; i++)
            {
                var cell = Make("Cell", row);
                cell.AddComponent<TuPianlist_BigpicSetValue>().UI_BigPic = Make("Pic", cell).AddComponent<UITexture>();
                Make("Button", cell).AddComponent(click);
            }
            list.UI_NewsList_BigPic = row;
            return;
        }
        var bigPicture = Make("BigPic", null, false);
        var bigValues = bigPicture.AddComponent<Newslist_BigpicSetValue>();
        bigValues.UI_BigPic = Make("Pic", bigPicture).AddComponent<UITexture>();
        bigValues.UI_BigPicTitle = Make("Title", bigPicture).AddComponent<UILabel>();
        dynamic bigButton = Make("Button", bigPicture).AddComponent(click);
        bigButton.Bool_IsTopBigPicItem = true;
        list.UI_NewsList_BigPic = bigPicture;
        var item = Make("Item", null, false);
        var itemValues = item.AddComponent<Newslist_ItemSetValue>();
        itemValues.UI_ItemPreview = Make("Pic", item).AddComponent<UITexture>();
        itemValues.UI_ItemTitle = Make("Title", item).AddComponent<UILabel>();
        itemValues.UI_ItemPreContent = Make("Preview", item).AddComponent<UILabel>();
        itemValues.Bool_IsNewsListItem = newsRows;
        Make("Button", item).AddComponent(click);
        list.UI_NewsList_Item = item;
    }

    /// <summary>An article page: ShowNewsContent or ShowTanSuoContent with the parts it lays out.</summary>
    void Article(GameObject page, Type script)
    {
        dynamic article = page.AddComponent(script);
        article.UI_NewsTitle = Make("Title", page).AddComponent<UILabel>();
        var date = Make("Date", page);
        article.UI_NewsData = date.AddComponent<UILabel>();
        article.Tf_NewsData = date.transform;
        article.Tf_NewsLine = Make("Line", page).transform;
        var picture = Make("Pic", page);
        article.UI_NewsPic = picture.AddComponent<UITexture>();
        article.Tf_NewsPic = picture.transform;
        var body = Make("Content", page);
        article.UI_NewsConcent = body.AddComponent<UILabel>();
        article.Tf_NewsConcent = body;
        var bar = Make("ScrollBar", page).AddComponent<UIScrollBar>();
        article.UI_ConcentScroll = bar;
        article.Obj_DragPanelScroll = bar;
        article.Tex_PicNull = new Texture2D { name = "blank placeholder" };
        article.Obj_Loading = Loading(page);
    }

    GameObject Indicator(string name, GameObject page)
    {
        var indicator = Make(name, page, false);
        indicators.Add(indicator);
        return indicator;
    }

    GameObject Loading(GameObject page)
    {
        var loading = Indicator("Loading", page);
        loading.AddComponent<Rot_JuHua>();
        return loading;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var made = new GameObject(name);
        made.SetActive(active);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    public void Run(string line)
    {
        var words = line.Split(' ', 2);
        var argument = words.Length > 1 ? words[1].Trim() : "";
        var list = lists.FirstOrDefault(l => l.Key.activeInHierarchy).Value;
        switch (words[0])
        {
            case "":
                return;
            case "send":
                GameObject.Find("Scripts").SendMessage(argument);
                break;
            case "tap":
                Buttons(list.items)[int.Parse(argument) - 1].SendMessage("OnClick");
                break;
            case "close":
                pages[argument].SetActive(false);
                break;
            case "scroll":
                list.bar.scrollValue = float.Parse(argument, CultureInfo.InvariantCulture);
                break;
            case "pull":
                var rest = list.panel.transform.localPosition;
                list.panel.transform.localPosition = new Vector3(0, -(argument == "" ? 250 : float.Parse(argument, CultureInfo.InvariantCulture)), 0);
                list.bar.alpha = 1;
                list.bar.scrollValue = 0;
                PlayerLoop.RunFrame();
                list.panel.transform.localPosition = rest;
                list.bar.alpha = 0;
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        PlayerLoop.RunUntilIdle(10);
    }

    /// <summary>The objects under the list that take a tap, in the order that tap and show number them.</summary>
    static List<GameObject> Buttons(GameObject items) =>
        items.GetComponentsInChildren(typeof(MonoBehaviour)).Where(b => b.GetType().GetMethod("OnClick") != null).Select(b => b.gameObject).ToList();

    void Show()
    {
        foreach (var page in pages.Values.Where(p => p.activeInHierarchy))
        {
            Console.WriteLine("page " + page.name);
            lists.TryGetValue(page, out var list);
            Describe(page, list.items, list.items == null ? new List<GameObject>() : Buttons(list.items));
        }
    }

    /// <summary>A line for each object that shows something; a list entry on one line with all it holds.</summary>
    void Describe(GameObject parent, GameObject items, List<GameObject> buttons)
    {
        foreach (Transform child in parent.transform)
        {
            var o = child.gameObject;
            if (parent == items)
                Console.WriteLine("  entry" + string.Concat(o.GetComponentsInChildren(typeof(Transform)).Select(t => What(t.gameObject, t == child, buttons))));
            else if (o.activeSelf || indicators.Contains(o))
            {
                var what = What(o, false, buttons);
                if (what != "")
                    Console.WriteLine("  " + o.name + what);
                if (o.activeSelf)
                    Describe(o, items, buttons);
            }
        }
    }

    string What(GameObject o, bool entry, List<GameObject> buttons)
    {
        var what = "";
        if (indicators.Contains(o))
            what += o.activeSelf ? " shows" : " hidden";
        if (o.GetComponent("Rot_JuHua") != null)
            what += " angle " + Number(o.transform.localEulerAngles.z);
        if (entry || o.transform.localPosition.y != 0)
            what += " y " + Number(o.transform.localPosition.y);
        if (o.GetComponent("UILabel") is UILabel label)
            what += " \"" + label.text?.Replace("\n", "\\n") + "\"";
        if (o.GetComponent("UITexture") is UITexture texture)
            what += " texture " + (texture.mainTexture?.name ?? "none");
        var number = buttons.IndexOf(o) + 1;
        if (number > 0)
            what += " [tap " + number + "]";
        return what;
    }

    // Adding 0 prints -0 as 0.
    static string Number(float value) => (value + 0).ToString("0.####", CultureInfo.InvariantCulture);
}
