/*
 * Runs a step-by-step tutorial overlay. A trigger string or a guide id picks a guide row, and each
 * row either shows a talk box, highlights a registered button with a clickable copy and an arrow,
 * or plays a movie prefab. Screens register their buttons per step id with bind, and a row that
 * requires a click waits until its button is registered. Finishing a step runs any callback stored
 * with bindFinish and then follows next_id until it is 0. nowGuide, gInfo, target and the pending
 * flag are shared state that each showGuide call overwrites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GuideManager : BaseMonoBehaviour
{
	public enum Dir
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	public enum Type
	{
		Talk,
		Tip
	}

	public GameObject skip;
	public GameObject arrow;
	/// <summary>
	/// Full-screen backdrop whose clicks go to BlackClick; it is hidden for rows with type 3.
	/// </summary>
	public GameObject black;
	public GuideMessage msgBox;

	private UIPanel panel;

	/// <summary>
	/// Real button being highlighted; ButtonClick forwards clicks to its listener.
	/// </summary>
	private GameObject fromTarget;
	/// <summary>
	/// Copy of fromTarget shown above the backdrop; it is destroyed before the next step, on skip
	/// and after its click.
	/// </summary>
	private GameObject target;
	/// <summary>
	/// Kept so OnDisable can destroy a movie that is still running when the overlay closes.
	/// </summary>
	private GameObject movieObj;
	/// <summary>
	/// Maps guide id to GuideInfo; a later bind for the same id replaces the earlier entry.
	/// </summary>
	private Hashtable btnList;
	private CacheWrap<guide> gList = null;
	private CacheWrap<guide_trigger> triggerList = null;
	/// <summary>
	/// Maps guide id to the callback that checkFinish runs when that step completes.
	/// </summary>
	private Hashtable finishList;

	private guide nowGuide;
	private GuideManager.Type nowType;
	private GuideManager.GuideInfo gInfo;

	public bool isGuide = false;
	private bool isCheck;
	/// <summary>
	/// Set when a click-required step was requested before its button was bound; checkGuide then
	/// retries nowGuide.
	/// </summary>
	private bool checkShowGuide;

	/// <summary>
	/// Per-step registration from bind. deff is added to the arrow position, and noClick strips the
	/// copy's colliders so the step advances through the backdrop instead.
	/// </summary>
	public class GuideInfo
	{
		public GameObject btn;
		public GuideManager.Dir dir;
		public int id;
		public Vector2 deff;
		public bool noClick;
	}

	public void Awake()
	{
		if (panel == null)
		{
			panel = GetComponent<UIPanel>();
		}
		// Starts hidden; showGuide turns the panel on only when main allows guides.
		gameObject.SetActive(false);
		UIEventListener.Get(black).onClick = new UIEventListener.VoidDelegate(BlackClick);
		UIEventListener.Get(skip).onClick = new UIEventListener.VoidDelegate(skipClick);
		skip.GetComponent<UILabel>().text = Manager.Language.GetString("GuideManager.skip", string.Empty);
	}

	public void OnEnable()
	{
		main.chatPanel.gameObject.SetActive(false);
		main.hideHero();
	}

	public void OnDisable()
	{
		SoundManager.SetVolumeMusic(1);
		if (movieObj != null)
		{
			Destroy(movieObj);
		}
	}

	public void showGuide(int id)
	{
		guide info = CacheData.Instance.GuideList[id];
		showGuide(info);
	}

	public void checkGuide()
	{
		if (checkShowGuide)
		{
			showGuide(nowGuide);
		}
	}

	/// <summary>
	/// A row becomes a Tip when a button is bound for its id and a Talk otherwise. A row with click
	/// 1 and no bound button is only remembered, with isGuide already true, until a bind call runs
	/// checkGuide.
	/// </summary>
	public void showGuide(guide info)
	{
		if (btnList == null)
		{
			btnList = new Hashtable();
		}
		nowGuide = info;
		isGuide = true;
		gInfo = (GuideManager.GuideInfo)btnList[info.id];
		arrow.SetActive(false);
		if (info.click == 1 && gInfo == null)
		{
			checkShowGuide = true;
			return;
		}
		if (!string.IsNullOrEmpty(info.voice))
		{
			Debuger.Log("[Guide voice]-> " + info.voice + " ");
			SoundUtils.PlayGuideSFX(info.voice);
		}
		checkShowGuide = false;
		// The panel may stay hidden here while the step state above is still set.
		gameObject.SetActive(BaseMonoBehaviour.main.canShowGuide());
		black.SetActive(info.type != 3);
		if (string.IsNullOrEmpty(info.movie))
		{
			if (gInfo == null)
			{
				gInfo = new GuideManager.GuideInfo();
				gInfo.id = info.id;
				nowType = GuideManager.Type.Talk;
			}
			else
			{
				nowType = GuideManager.Type.Tip;
			}
			if (nowType == GuideManager.Type.Tip)//指引模式
			{
				GameObject tmp = gInfo.btn;
				fromTarget = tmp;
				if (target != null)
				{
					target.SetActive(false);
					Destroy(target);
				}
				// The copy is first parented under the source's parent, so copying its local
				// position, rotation and scale puts it exactly over the source. Moving it under
				// this panel afterwards keeps that world placement.
				target = NGUITools.AddChild(gameObject, tmp);
				target.SetActive(true);
				target.transform.parent = fromTarget.transform.parent;
				// The arrow position is the source button's world position expressed relative to
				// the UI camera.
				Vector3 pos = UICamera.mainCamera.transform.InverseTransformPoint(tmp.transform.position);
				showArrow(pos, (Vector3)gInfo.deff, gInfo.dir);
				target.transform.localScale = tmp.transform.localScale;
				target.transform.localRotation = tmp.transform.localRotation;
				target.transform.localPosition = tmp.transform.localPosition;
				target.transform.parent = transform;
				target.SetActive(true);
				if (!gInfo.noClick)
				{
					UISprite tmpSprite = fromTarget.GetComponent<UISprite>();
					if (tmpSprite != null)
					{
						UISprite target1Sprite = target.GetComponent<UISprite>();
						target1Sprite.spriteName = tmpSprite.spriteName;
					}
					UIEventListener.Get(target).onClick = new UIEventListener.VoidDelegate(ButtonClick);
				}
				else
				{
					// DestroyImmediate removes the colliders at once so the copy takes no clicks;
					// this step then advances through BlackClick.
					BoxCollider[] list = target.GetComponentsInChildren<BoxCollider>();
					for (int i = 0; i < list.Length; i++)
					{
						DestroyImmediate(list[i]);
					}
				}
				// Enables the copy's UIButton and then the source's, so the highlighted copy is
				// not shown disabled.
				UIButton btn = target.GetComponent<UIButton>();
				if (btn)
				{
					btn.isEnabled = true;
					btn = fromTarget.GetComponent<UIButton>();
					btn.isEnabled = true;
				}
				msgBox.show(info.desc, info.model, new System.Action(delayCheck));
			}
			else if (nowType == GuideManager.Type.Talk)//对话模式
			{
				msgBox.show(info.desc, info.model, new System.Action(delayCheck));
				target = null;
				arrow.SetActive(false);
			}
			// style works as a percent from the top: style 0 gives y1 = 500, 50 gives 0, and 100
			// gives -500.
			float y = (100 - info.style) / 100f;
			float y1 = 1000 * y - 500;

			msgBox.transform.localPosition = new Vector3(0, y1);
		}
		else if (info.movie == "movie1")
		{
			msgBox.show(info.desc, info.model, null);
			msgBox.transform.localPosition = new Vector3(0, 120);
			fromTarget = null;
			target = null;
			arrow.SetActive(false);
			// Movie steps fix the message box at y 120 and pass it no callback. The movie's own
			// callback removes the prefab, and this branch never calls delayCheck.
			GuideMovie1 movie = ToolKit.loadPrefab<GuideMovie1>("panles/guide/movie1", transform, "movie1");
			movieObj = movie.gameObject;
			movie.showGuide(delegate
			{
				Destroy(movie.gameObject);
				movie.gameObject.SetActive(false);
			});
		}
		else if (info.movie == "movie2")
		{
			msgBox.show(info.desc, info.model, null);
			msgBox.transform.localPosition = new Vector3(0, 120);
			fromTarget = null;
			target = null;
			arrow.SetActive(false);
			GuideMovie2 movie = ToolKit.loadPrefab<GuideMovie2>("panles/guide/movie2", transform, "movie2");
			movieObj = movie.gameObject;
			movie.showGuide(delegate
			{
				Destroy(movie.gameObject);
				movie.gameObject.SetActive(false);
			});
		}
		else
		{
			// Unsupported movie names only log; the step state set above stays in place.
			Debuger.Log(info.movie + " 不支持！");
		}
	}

	/// <summary>
	/// Places the arrow beside toPos in the given direction and adds deff. DOWN mirrors the sprite
	/// with a negative y scale, and the two sides rotate it by plus or minus 90 degrees. For
	/// example, toPos (100, 200) with UP and deff (0, 5) gives (100, 265).
	/// </summary>
	public void showArrow(Vector3 toPos, Vector3 deff, GuideManager.Dir dir)
	{
		if (dir == GuideManager.Dir.UP)
		{
			arrow.transform.localRotation = Quaternion.identity;
			arrow.transform.localScale = new Vector3(1f, 1f, 0f);
			arrow.transform.localPosition = new Vector3(toPos.x, toPos.y + 60f) + deff;
		}
		else if (dir == GuideManager.Dir.DOWN)
		{
			arrow.transform.localRotation = Quaternion.identity;
			arrow.transform.localScale = new Vector3(1f, -1f, 0f);
			arrow.transform.localPosition = new Vector3(toPos.x, toPos.y - 10f) + deff;
		}
		else if (dir == GuideManager.Dir.LEFT)
		{
			arrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
			arrow.transform.localScale = new Vector3(1f, 1f, 0f);
			arrow.transform.localPosition = new Vector3(toPos.x - 80f, toPos.y) + deff;
		}
		else if (dir == GuideManager.Dir.RIGHT)
		{
			arrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
			arrow.transform.localScale = new Vector3(1f, 1f, 0f);
			arrow.transform.localPosition = new Vector3(toPos.x + 80f, toPos.y) + deff;
		}
		arrow.SetActive(true);
	}


	/// <summary>
	/// Ends the whole chain at once: no finish callback runs and next_id is not followed.
	/// </summary>
	private void skipClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		isGuide = false;
		if (target)
		{
			target.SetActive(false);
			Destroy(target);
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Replays the click on the real button's listener so its normal action runs. It then removes
	/// the copy and advances through delayCheck, which may reactivate the panel for the next step.
	/// </summary>
	private void ButtonClick(GameObject obj)
	{
		if (fromTarget != null)
		{
			UIEventListener listener = UIEventListener.Get(fromTarget);
			if (listener.onClick != null)
			{
				listener.onClick(fromTarget);
			}
		}
		target.SetActive(false);
		Destroy(target);
		gameObject.SetActive(false);
		delayCheck();
	}

	/// <summary>
	/// Backdrop clicks are ignored while isCheck is set. On a clickable Tip they do nothing, so the
	/// user must press the highlighted copy.
	/// </summary>
	public void BlackClick(GameObject obj)
	{
		if (isCheck)
		{
			return;
		}
		if (nowType == GuideManager.Type.Tip)
		{
			if (gInfo != null && gInfo.noClick)
			{
				if (target != null)
				{
					target.SetActive(false);
					Destroy(target);
				}
				msgBox.showTalk();
			}
		}
		else
		{
			msgBox.showTalk();
		}
	}

	/// <summary>
	/// Unknown trigger names do nothing. Triggers containing "level" open the index panel first.
	/// Clearing checkShowGuide drops any step still waiting for its button.
	/// </summary>
	public void checkShow(string triggerStr)
	{
		if (triggerList == null)
		{
			triggerList = Cache.GuideTriggerList;
		}
		if (gList == null)
		{
			gList = Cache.GuideList;
		}
		guide_trigger trigger = triggerList[triggerStr];
		if (trigger != null)
		{
			guide info = gList[trigger.guide_id];
			Debuger.Log("[Guide trigger]-> " + triggerStr + " ");
			if (info != null)
			{
				checkShowGuide = false;
				if (triggerStr.IndexOf("level", StringComparison.Ordinal) != -1)
				{
					main.showIndexPanel();
				}
				showGuide(info);
			}
			else
			{
				Debuger.Log("guide" + trigger.guide_id + " 引导数据配置错误");
			}
		}
	}

	private void delayCheck()
	{
		isCheck = true;
		checkNext();
	}

	/// <summary>
	/// Runs the current step's finish callback first. While Data.mystery.isGuide is set, the chain
	/// stops here and the panel hides only when no copy is shown.
	/// </summary>
	public void checkNext()
	{
		isCheck = false;
		checkFinish();
		if (Data.mystery.isGuide)
		{
			Debuger.Log("[Mystery Guide]");
			if (target == null)
			{
				gameObject.SetActive(false);
			}
			return;
		}
		if (target != null)
		{
			target.SetActive(false);
			Destroy(target);
		}
		// A next_id of 0 marks the last step of a chain.
		if (nowGuide.next_id == 0)
		{
			isGuide = false;
			gameObject.SetActive(false);
			Debuger.Log("[Guide Over]");
			return;
		}
		Debuger.Log("[Guide Next]->" + nowGuide.next_id);
		guide info = Cache.GuideList[nowGuide.next_id];
		if (info != null)
		{
			showGuide(info);
		}
		else
		{
			Debuger.Log("guide" + nowGuide.next_id + " 引导数据配置错误");
		}
	}

	/// <summary>
	/// Needs nowGuide to be set once finishList exists. Callbacks stay registered after running, so
	/// a repeated step runs its callback again.
	/// </summary>
	public void checkFinish()
	{
		if (finishList == null)
		{
			return;
		}
		System.Action finish = (System.Action)finishList[nowGuide.id];
		if (finish != null)
		{
			finish();
		}
	}

	public void bindFinish(int guideId, System.Action act)
	{
		if (finishList == null)
		{
			finishList = new Hashtable();
		}
		finishList[guideId] = act;
	}


	/// <summary>
	/// Registers one GuideInfo per id in guideList, all sharing the same button and arrow settings;
	/// a null list only retries the pending step.
	/// </summary>
	public void bind(GameObject btn, ArrayList guideList, Vector2 deff = default(Vector2), GuideManager.Dir dir = GuideManager.Dir.UP, bool noClick = false)
	{
		if (gList == null)
		{
			gList = Cache.GuideList;
		}
		if (btnList == null)
		{
			btnList = new Hashtable();
		}
		if (guideList != null)
		{
			for (int i = 0; i < guideList.Count; i++)
			{
				GuideManager.GuideInfo info = new GuideManager.GuideInfo();
				info.id = (int)guideList[i];
				info.btn = btn;
				info.deff = deff;
				info.dir = dir;
				info.noClick = noClick;
				btnList[info.id] = info;
			}
		}
		// A step that waits for its button shows once the button is bound.
		checkGuide();
	}

	public void bind(GameObject btn, int guideId, Vector2 deff = default(Vector2), GuideManager.Dir dir = GuideManager.Dir.UP, bool noClick = false)
	{
		bind(btn, new ArrayList() { guideId }, deff, dir, noClick);
	}

	public void unbind(GameObject btn, int guideId = 0)
	{
		if (btnList == null)
		{
			return;
		}
		// Ids are gathered first because removing entries from the Hashtable while enumerating its
		// Values would throw.
		ICollection vi = btnList.Values;
		ArrayList removeList = new ArrayList();
		foreach (GuideManager.GuideInfo tmp in vi)
		{
			if (tmp.btn == btn)
			{
				removeList.Add(tmp.id);
			}
		}
		for (int i = 0; i < removeList.Count; i++)
		{
			int id = (int)removeList[i];
			btnList.Remove(id);
		}
	}
}
