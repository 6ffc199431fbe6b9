/*
 * On a click, copies the content and picture URLs from the list-row component on the parent object
 * into static fields, then sends Call_GoTo_Page_TanSuo_Content to the object named Scripts.
 * Bool_IsTopBigPicItem chooses which row component is read.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class ClickTanSuoItemToContent : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one value and each click overwrites the previous one.
    /// </summary>
    [NonSerialized]
    public static string Str_NewsItemContentURL;
    [NonSerialized]
    public static string Str_NewsItemPicURL;
    public bool Bool_IsTopBigPicItem;
    public virtual void Start()
    {

    }

    public virtual void OnClick()
    {
        // The flag must match the component on the parent; if that component is missing, the cast
        // gives null and the field read throws.
        if (Bool_IsTopBigPicItem)
        {
            Str_NewsItemContentURL = (transform.parent.gameObject.GetComponent("Newslist_BigpicSetValue") as Newslist_BigpicSetValue).Str_NewsItemContentURL;
            Str_NewsItemPicURL = (transform.parent.gameObject.GetComponent("Newslist_BigpicSetValue") as Newslist_BigpicSetValue).Str_BigPicURL;
        }
        else
        {
            Str_NewsItemContentURL = (transform.parent.gameObject.GetComponent("Newslist_ItemSetValue") as Newslist_ItemSetValue).Str_NewsItemContentURL;
            Str_NewsItemPicURL = (transform.parent.gameObject.GetComponent("Newslist_ItemSetValue") as Newslist_ItemSetValue).Str_PreviewURL;
        }
        // Sent only after both statics are set, so the receiver sees this click's URLs.
        GameObject.Find("Scripts").SendMessage("Call_GoTo_Page_TanSuo_Content");
    }

    public void Main()
    {

    }
}
