using UnityEngine;

/// <summary>
/// The meal rewards of the day, one MealItem row each; a claimed timed task gives way to the next.
/// </summary>
public class MealScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(act_meal meal)
    {
        GameObject item = NGUITools.AddChild(grid.gameObject, itemObject);
        item.GetComponent<MealItem>().show(meal);
        return item;
    }

    public void updateTime()
    {
        foreach (MealItem item in grid.GetComponentsInChildren<MealItem>())
        {
            item.updateTime();
        }
    }

    /// <summary>
    /// Marks meal claimed; a timed task's row is replaced by next, when there is one.
    /// </summary>
    public void showUpdate(act_meal meal, act_meal next)
    {
        if (meal == null)
        {
            return;
        }
        Data.activity.mealInfo.doneList.Add(meal.id);
        foreach (MealItem item in grid.GetComponentsInChildren<MealItem>())
        {
            if (item._info != meal)
            {
                continue;
            }
            if (meal.type == 2)
            {
                removeItem(item.gameObject);
                if (next != null)
                {
                    addItem(next);
                }
            }
            else
            {
                item.updateTime();
            }
        }
        Reposition();
    }
}
