/*
 * On a click, reads the content URL from the parent's row component, chosen by
 * Bool_IsTopBigPicItem, logs it and plays it as a full-screen movie.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class ClickVideoItemPlay : MonoBehaviour
{
    /// <summary>
    /// Per instance, unlike the statics in the other click handlers; OnClick overwrites any value
    /// set in the Inspector.
    /// </summary>
    public string Str_NewsItemContentURL;
    public bool Bool_IsTopBigPicItem;
    public virtual void Start()
    {

    }

    public virtual void OnClick()
    {
        if (Bool_IsTopBigPicItem)
            Str_NewsItemContentURL = (transform.parent.gameObject.GetComponent("Newslist_BigpicSetValue") as Newslist_BigpicSetValue).Str_NewsItemContentURL;
        else
            Str_NewsItemContentURL = (transform.parent.gameObject.GetComponent("Newslist_ItemSetValue") as Newslist_ItemSetValue).Str_NewsItemContentURL;

        print(Boo.Lang.Runtime.RuntimeServices.op_Addition("play video:", Str_NewsItemContentURL));

        // Plays with full controls, letterboxed on a black background to keep the aspect ratio.
        Handheld.PlayFullScreenMovie(Str_NewsItemContentURL, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
    }

    public void Main()
    {

    }
}
