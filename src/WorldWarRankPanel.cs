/*
 * Ranking window with four bottom tabs, each with its own selection marker, and two embedded
 * ranking sub-panels found under groupRankPanel and myRankPanel. Awake resolves the widgets by
 * hierarchy path and points the close button and every tab at OnClick. A tab click calls show with
 * the tab's 1-based number, which stores it in _type and lights only that tab's marker through
 * showSelect. The close button only deactivates the panel object.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldWarRankPanel : BaseMonoBehaviour
{
	UILabel title;
	UILabel myRankTxt;
	GameObject closeBtn;
	
	GameObject bottomItem1;
	GameObject bottomItem2;
	GameObject bottomItem3;
	GameObject bottomItem4;
	TipSign tipNum1;
	TipSign tipNum2;
	TipSign tipNum3;
	TipSign tipNum4;
	GameObject selectSign1;
	GameObject selectSign2;
	GameObject selectSign3;
	GameObject selectSign4;
	
	/// <summary>
	/// Markers in tab order, so index type-1 belongs to tab number type; show depends on this
	/// order.
	/// </summary>
	List<GameObject> selectList;
	/// <summary>
	/// Last tab shown, from 1 to 4; it starts at 1 before any show call.
	/// </summary>
	int _type = 1;
	
	WorldWarRankRankPanel groupRankPanel;
	WorldWarRankRankPanel myRankPanel;
		
	bool initAwake = false;
	void Awake()
	{
		if (initAwake)
			return;
		title = transform.Find("title").GetComponent<UILabel>();
		myRankTxt = transform.Find("myRankTxt").GetComponent<UILabel>();
		closeBtn = transform.Find("closeBtn").gameObject;
		
		bottomItem1 = transform.Find("ScrollView2/bottomGrid/bottomItem1").gameObject;
		bottomItem2 = transform.Find("ScrollView2/bottomGrid/bottomItem2").gameObject;
		bottomItem3 = transform.Find("ScrollView2/bottomGrid/bottomItem3").gameObject;
		bottomItem4 = transform.Find("ScrollView2/bottomGrid/bottomItem4").gameObject;
		tipNum1 = transform.Find("ScrollView2/bottomGrid/bottomItem1/tipNum").GetComponent<TipSign>();
		tipNum2 = transform.Find("ScrollView2/bottomGrid/bottomItem2/tipNum").GetComponent<TipSign>();
		tipNum3 = transform.Find("ScrollView2/bottomGrid/bottomItem3/tipNum").GetComponent<TipSign>();
		tipNum4 = transform.Find("ScrollView2/bottomGrid/bottomItem4/tipNum").GetComponent<TipSign>();
		selectSign1 = transform.Find("ScrollView2/bottomGrid/bottomItem1/selectSign").gameObject;
		selectSign2 = transform.Find("ScrollView2/bottomGrid/bottomItem2/selectSign").gameObject;
		selectSign3 = transform.Find("ScrollView2/bottomGrid/bottomItem3/selectSign").gameObject;
		selectSign4 = transform.Find("ScrollView2/bottomGrid/bottomItem4/selectSign").gameObject;
		
		groupRankPanel = transform.Find("groupRankPanel").GetComponent<WorldWarRankRankPanel>();
		myRankPanel = transform.Find("myRankPanel").GetComponent<WorldWarRankRankPanel>();
		
		selectList = new List<GameObject>(){
			selectSign1,selectSign2,selectSign3,selectSign4,
		};
		UIEventListener.Get(closeBtn).onClick = OnClick;
		UIEventListener.Get(bottomItem1).onClick = OnClick;
		UIEventListener.Get(bottomItem2).onClick = OnClick;
		UIEventListener.Get(bottomItem3).onClick = OnClick;
		UIEventListener.Get(bottomItem4).onClick = OnClick;
	}
	void OnClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn)
		{
			gameObject.SetActive(false);
		}
		else if (go == bottomItem1)
		{
			show(1);
		}
		else if (go == bottomItem2)
		{
			show(2);
		}
		else if (go == bottomItem3)
		{
			show(3);
		}
		else if (go == bottomItem4)
		{
			show(4);
		}
	}
	void OnEnable()
	{
		if (Socket)
		{
		}
	}
	void OnDisable()
	{
		if (Socket)
		{
		}
	}
	/// <summary>
	/// type must be 1 to 4. selectList has four entries and is indexed with type-1, so 0 or 5
	/// throws ArgumentOutOfRangeException. Example: show(3) selects selectList[2], which is
	/// selectSign3.
	/// </summary>
	public void show(int type)
	{
		if (!initAwake)
			Awake();
		gameObject.SetActive(true);
		_type = type;
		showSelect(selectList[type-1]);
		switch (type)
		{
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Turns on the marker equal to select and turns off every other one. Exactly one tab looks
	/// selected when select is in the list, and none when it isn't.
	/// </summary>
	private void showSelect(GameObject select)
	{
		for (int i = 0; i < selectList.Count; i++)
		{
			if (selectList[i] == select)
			{
				selectList[i].SetActive(true);
			}
			else
			{
				selectList[i].SetActive(false);
			}
		}
	}
}
