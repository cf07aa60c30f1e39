/*
 * A boot screen waits for the plugin to initialize. It then either shows a plugin-driven loading
 * label or goes straight to the next scene. Status text arrives through static events and is drawn
 * on each GUI pass.
 */
using System.Collections;
using AMEvents;
using UnityEngine;

public class DefaultFakeUpdate : MonoBehaviour 
{
	private static string[] STATUSES = new string[]{"Loading", "Loading.", "Loading..", "Loading..."};
	public bool debugMode;
	private string loading = string.Empty;

	private void Start()
	{
		AMEvents.AMEvents.isInitPlugin(OnAMEventsInitialized);

		this.loading = "Loading";
	}

	private void OnAMEventsInitialized()
	{
		var isShowPopups = AMEvents.AMEvents.isShowStartPopup();

		if(isShowPopups || this.debugMode)
		{
			// These static events outlive this object, so OnDestroy removes the handlers.
			AMEvents.AMEvents.ChangeStatus += this.ChangeStatus;
			AMEvents.AMEvents.EndShowStatus += this.EndShowStatus;

			AMEvents.AMEvents.SetStatus(STATUSES, true);
		}
		else
		{
			this.NextLevel();
		}
	}

	private void ChangeStatus(string status, float speed)
	{
		this.loading = status;
	}

	private void EndShowStatus()
	{
		// NextLevel is invoked by its method name, so renaming it breaks this silently.
		base.Invoke("NextLevel", 1.2f);
	}

	void OnDestroy()
	{
		AMEvents.AMEvents.ChangeStatus -= this.ChangeStatus;
		AMEvents.AMEvents.EndShowStatus -= this.EndShowStatus;
	}

	void NextLevel()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	void OnGUI()
	{
		GUIStyle labelStyle = GUI.skin.GetStyle("label");
		// The font scales with screen width, so an 800-pixel-wide screen gives size 40.
		labelStyle.fontSize = Screen.width/20;
		labelStyle.fixedWidth = 0;
		labelStyle.fixedHeight = 0;
		
		// On an 800 by 600 screen the label sits at 320, 260 and is 200 by 80.
		GUI.Label(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/15, Screen.width/4, Screen.width/10), loading);
	}

	IEnumerator LoadingCoroutine() 
	{
		this.loading = "Loading";
		yield return new WaitForSeconds(0.5f);
		
		this.loading = "Loading.";
		yield return new WaitForSeconds(0.5f);
		
		this.loading = "Loading..";
		yield return new WaitForSeconds(0.5f);
		
		this.loading = "Loading...";
		yield return new WaitForSeconds(0.5f);

		yield return StartCoroutine(LoadingCoroutine());
	}
}
