/*
 * Switches the app between screens by turning page-group objects on and off, and opens outside
 * links. Awake shows only the splash group unless Debug_AwakeBool is set, and it stores the root
 * address that the list loader reads from PlayerPrefs. The IEnumerator transitions wait
 * Flo_WaitTime before switching and take effect only when started with StartCoroutine; the void
 * ones switch at once. Each transition turns off at most one group, so the caller must use the one
 * that matches the page actually shown.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class PageJump : MonoBehaviour {
	
	public GameObject Obj_PageGroup_Splash;
	public GameObject Obj_PageGroup_Index;
	public GameObject Obj_PageGroup_ZiXun;
	public GameObject Obj_PageGroup_ZiXun_Content;
	public GameObject Obj_PageGroup_About;
	public GameObject Obj_PageGroup_About_Ver;
	public GameObject Obj_PageGroup_TanSuo;
	public GameObject Obj_PageGroup_TanSuo_Content;
	public GameObject Obj_PageGroup_TuPian;
	public GameObject Obj_PageGroup_TuPian_Content;
	public GameObject Obj_PageGroup_Video;
	public GameObject Obj_PageGroup_Weibo;
	
	/// <summary>
	/// When set, Awake leaves every group as it is arranged in the scene, so the app can start on
	/// any page.
	/// </summary>
	public bool Debug_AwakeBool;
	
	private float Flo_WaitTime;
	
	/// <summary>
	/// Delay in seconds shared by every coroutine transition. The field is private and not
	/// serialized, so nothing from the scene replaces this value.
	/// </summary>
	public PageJump(){
		
		Flo_WaitTime = 0.23f;
		
	}
	
	void Awake(){
		
		if(!Debug_AwakeBool){
		
			Obj_PageGroup_Splash.SetActive(true);
			Obj_PageGroup_Index.SetActive(false);
			Obj_PageGroup_ZiXun.SetActive(false);
			Obj_PageGroup_ZiXun_Content.SetActive(false);
			Obj_PageGroup_About.SetActive(false);
			Obj_PageGroup_About_Ver.SetActive(false);
			Obj_PageGroup_TanSuo.SetActive(false);
			Obj_PageGroup_TanSuo_Content.SetActive(false);
			Obj_PageGroup_TuPian.SetActive(false);
			Obj_PageGroup_TuPian_Content.SetActive(false);
			Obj_PageGroup_Video.SetActive(false);
			Obj_PageGroup_Weibo.SetActive(false);
			
		}
		
		// GetIndexVideoList reads this key in its Start and appends paths straight onto it, so the
		// value must end in a slash.
		PlayerPrefs.SetString("Public_Root_URL","http://newsapp.example/");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	//Go To a Page
	public IEnumerator Call_GoTo_Page_Index(){
		
		// Calling this method directly does nothing; it must run through StartCoroutine. Example:
		// the splash is swapped for the index 0.23 s after the start.
		yield return new WaitForSeconds(Flo_WaitTime);
		
		Obj_PageGroup_Splash.SetActive(false);
		Obj_PageGroup_Index.SetActive(true);
		
	}
	
	public IEnumerator Call_GoTo_Page_Video(){
		
		yield return new WaitForSeconds(Flo_WaitTime);
		
		Obj_PageGroup_Index.SetActive(false);
		Obj_PageGroup_Video.SetActive(true);
		
	}
	
	/// <summary>
	/// Turns the index on without hiding the page it comes from; the caller hides that page itself.
	/// </summary>
	public void Call_OnlyGoTo_Page_Index(){
		
		Obj_PageGroup_Index.SetActive(true);
	
	}
	
	public IEnumerator Call_GoTo_Page_ZiXun(){
		
		yield return new WaitForSeconds(Flo_WaitTime);
		
		Obj_PageGroup_Index.SetActive(false);
		Obj_PageGroup_ZiXun.SetActive(true);
		
	}
	
	public IEnumerator Call_GoTo_Page_TanSuo(){
		
		yield return new WaitForSeconds(Flo_WaitTime);
		
		Obj_PageGroup_Index.SetActive(false);
		Obj_PageGroup_TanSuo.SetActive(true);
		
	}
	
	public IEnumerator Call_GoTo_Page_TuPian(){
		
		yield return new WaitForSeconds(Flo_WaitTime);
		
		Obj_PageGroup_Index.SetActive(false);
		Obj_PageGroup_TuPian.SetActive(true);
		
	}
	
	
	
	//Back To Previous Page
	public void Call_BackTo_Page_Index(){
		
		// Hides only the ZiXun group; from another page, hide that page and then use
		// Call_OnlyBackTo_Page_Index.
		Obj_PageGroup_ZiXun.SetActive(false);
		Obj_PageGroup_Index.SetActive(true);
		
	}
	
	public void Call_OnlyBackTo_Page_Index(){
		
		Obj_PageGroup_Index.SetActive(true);
		
	}
	
	public void Call_BackTo_Page_ZiXun(){
		
		Obj_PageGroup_ZiXun_Content.SetActive(false);
		Obj_PageGroup_ZiXun.SetActive(true);
		
	}
	
	/// <summary>
	/// Reverses Call_GoTo_Page_Index, with no delay.
	/// </summary>
	public void Call_BackTo_Page_Splash(){
	
		Obj_PageGroup_Index.SetActive(false);
		Obj_PageGroup_Splash.SetActive(true);
		
	}
	
	/// <summary>
	/// Content pages replace their list group instead of overlaying it, and the matching
	/// Call_BackTo method reverses the swap.
	/// </summary>
	public void Call_GoTo_Page_ZiXun_Content(){
		
		Obj_PageGroup_ZiXun.SetActive(false);
		Obj_PageGroup_ZiXun_Content.SetActive(true);
		
	}
	
	public void Call_GoTo_Page_About_Ver(){
		
		Obj_PageGroup_About.SetActive(false);
		Obj_PageGroup_About_Ver.SetActive(true);
		
	}
	
	/// <summary>
	/// Shows the About group without hiding anything.
	/// </summary>
	public void Call_OnlyGoTo_Page_About(){
		
		Obj_PageGroup_About.SetActive(true);
		
	}
	
	public void Call_BackTo_Page_About(){
		
		Obj_PageGroup_About_Ver.SetActive(false);
		Obj_PageGroup_About.SetActive(true);
		
	}
	
	public void Call_GoTo_Page_TanSuo_Content(){
		
		Obj_PageGroup_TanSuo.SetActive(false);
		Obj_PageGroup_TanSuo_Content.SetActive(true);
		
	}
	
	public void Call_BackTo_Page_TanSuo(){
		
		Obj_PageGroup_TanSuo_Content.SetActive(false);
		Obj_PageGroup_TanSuo.SetActive(true);
		
	}
	
	public void Call_GoTo_Page_TuPian_Content(){
		
		Obj_PageGroup_TuPian.SetActive(false);
		Obj_PageGroup_TuPian_Content.SetActive(true);
		
	}
	
	public void Call_BackTo_Page_TuPian(){
 		
		Obj_PageGroup_TuPian_Content.SetActive(false);
		Obj_PageGroup_TuPian.SetActive(true);
		
	}
	
	public IEnumerator Call_GoTo_Weibo(){
		
		yield return new WaitForSeconds(Flo_WaitTime);
		
		Obj_PageGroup_Index.SetActive(false);
		Obj_PageGroup_Weibo.SetActive(true);
		
	}
	
	//Go to URL
	
	
	public void Call_GoTo_Weibo_URL_01(){
		
		// Opens the page through EtceteraBinding.showWebPage rather than through
		// Application.OpenURL, which the About and App links use.
		print("open");
		
	          	EtceteraBinding.showWebPage("http://m.weibo.cn/1000000001", true);
		
	}
	
	public void Call_GoTo_Weibo_URL_02(){
		
		print("open");
		
	          	EtceteraBinding.showWebPage("http://m.weibo.cn/1000000002", true);
		
		
	}
	

	
	/// <summary>
	/// Application.OpenURL hands the address to the system and leaves the current page groups as
	/// they are.
	/// </summary>
	public void Call_GoTo_About_URL_01(){
		
		Application.OpenURL("http://science.example/index.html");
		
	}
	
	public void Call_GoTo_About_URL_02(){
		
		Application.OpenURL("http://science.example");
		
	}
	
	public void Call_GoTo_About_URL_03(){
		
		Application.OpenURL("http://science.example/space/");
		
	}
	
	//Go To App
	
	public void Call_GoTo_App_01(){
		
		// Store links open through the same call as the About links.
		Application.OpenURL("https://itunes.apple.com/app/example-app-one/id000000001?mt=8");
	}
	
	public void Call_GoTo_App_02(){
		
		Application.OpenURL("https://itunes.apple.com/app/example-app-two/id000000002?mt=8");
		
	}
	
	public void Call_GoTo_App_03(){
		
		Application.OpenURL("https://itunes.apple.com/app/example-app-three/id000000003?mt=8");
		
	}
	
	
}
