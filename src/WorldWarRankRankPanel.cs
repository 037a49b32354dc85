/*
 * Ranking sub-panel that looks up its ScrollView1 list once in Awake; show only makes sure that
 * lookup has run.
 */
using UnityEngine;

public class WorldWarRankRankPanel : BaseMonoBehaviour
{
	WorldWarRankScrollView scrollView;
	
	bool initAwake = false;
	void Awake()
	{
		if (initAwake)
			return;
		scrollView = transform.Find("ScrollView1").GetComponent<WorldWarRankScrollView>();
		initAwake = true;
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	public void show()
	{
		if (!initAwake)
			Awake();
	}
}
