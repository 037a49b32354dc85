/*
 * Recall dialog that looks up its buttons, labels and slider parts each time Unity calls Awake.
 * The close, ok and cancel buttons share onMouseClick, which plays the click sound. Close hides
 * the panel; ok and cancel only log the pressed button.
 */
using UnityEngine;

public class WorldWarRecallPanel : BaseMonoBehaviour
{
	GameObject closeBtn;
	GameObject okBtn;
	GameObject cancelBtn;
	GameObject subBtn;
	GameObject addBtn;
	UILabel Text1;
	UILabel Text2;
	UILabel okTxt;
	UILabel cancelTxt;
	UILabel numTxt1;
	UILabel numTxt2;
	void Awake()
	{
		InitPanel();
	}
	/// <summary>
	/// Every widget is found by a fixed child path. If a child is missing, Find returns null and
	/// the GetComponent or gameObject access that follows throws.
	/// </summary>
	void InitPanel()
	{
		closeBtn = transform.Find("closeBtn").gameObject;
		okBtn = transform.Find("okBtn").gameObject;
		cancelBtn = transform.Find("cancelBtn").gameObject;
		subBtn = transform.Find("slider/subBtn").gameObject;
		addBtn = transform.Find("slider/addBtn").gameObject;
		Text1 = transform.Find("Text1").GetComponent<UILabel>();
		Text2 = transform.Find("Text2").GetComponent<UILabel>();
		okTxt = transform.Find("okBtn/okTxt").GetComponent<UILabel>();
		cancelTxt = transform.Find("cancelBtn/cancelTxt").GetComponent<UILabel>();
		numTxt1 = transform.Find("slider/numTxt1").GetComponent<UILabel>();
		numTxt2 = transform.Find("slider/numTxt2").GetComponent<UILabel>();
		
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(okBtn).onClick = onMouseClick;
		UIEventListener.Get(cancelBtn).onClick = onMouseClick;
	}
	void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn)
		{
			gameObject.SetActive(false);
		}
		else if (go == okBtn)
		{
			Debug.Log(okBtn);
		}
		else if (go == cancelBtn)
		{
			Debug.Log(cancelBtn);
		}
		else if (go == subBtn)
		{
			Debug.Log(subBtn);
		}
		else if (go == addBtn)
		{
			Debug.Log(addBtn);
		}
	}
	public void OnEnable()
	{
	}
	public void OnDisable()
	{
	}
}
