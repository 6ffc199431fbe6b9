/*
 * On a click, copies the picture URL and title from the parent's TuPianlist_BigpicSetValue into
 * static fields, then sends Call_GoTo_Page_TuPian_Content to the object named Scripts.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class ClickTuPianItemToContent : MonoBehaviour
{
    /// <summary>
    /// Static and shared by all instances, so the last click wins.
    /// </summary>
    [NonSerialized]
    public static string Str_Show_TuPian_URL;
    [NonSerialized]
    public static string Str_Show_TuPian_Title;
    public virtual void Start()
    {

    }

    public virtual void OnClick()
    {
        Str_Show_TuPian_URL = (transform.parent.gameObject.GetComponent("TuPianlist_BigpicSetValue") as TuPianlist_BigpicSetValue).Str_BigPicURL;
        Str_Show_TuPian_Title = (transform.parent.gameObject.GetComponent("TuPianlist_BigpicSetValue") as TuPianlist_BigpicSetValue).Str_BigPic_Title;
        // Sent after both statics are set.
        GameObject.Find("Scripts").SendMessage("Call_GoTo_Page_TuPian_Content");
    }

    public void Main()
    {

    }
}
