using System;
using UnityEngine;

/// <summary>
/// A map on the area page of the world map: its name and the stars won on it.
/// </summary>
public class WorldItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public Transform stars;

    public int id;

    public void show(main info)
    {
        id = info.id;
        nameTxt.text = info.name;
        showStar(string.Empty);
    }

    /// <summary>
    /// Lights star1..star3 for the count of stars won; empty means none.
    /// </summary>
    public void showStar(string star)
    {
        int count = string.IsNullOrEmpty(star) ? 0 : Convert.ToInt32(star);
        for (int i = 1; i <= 3; i++)
        {
            stars.Find("star" + i).gameObject.SetActive(i <= count);
        }
    }
}
