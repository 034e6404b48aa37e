/*
 * Keeps item counts in memory and mirrors the whole table into PlayerPrefs on every add. The table
 * is loaded once when the singleton is made, and can be reloaded with initItems.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item counts per item id, saved as "items" = "id:num;id:num".
/// </summary>
public class ItemManager
{
    public static readonly ItemManager instance = new ItemManager();
    private Dictionary<int, int> m_items = new Dictionary<int, int>();

    ItemManager()
    {
        initItems();
    }

    public void initItems()
    {
        m_items.Clear();
        // Empty entries are dropped, so a missing or empty key yields an empty table; a pair that
        // is not two integers makes int.Parse throw.
        foreach (string pair in PlayerPrefs.GetString("items", "").Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] f = pair.Split(':');
            m_items[int.Parse(f[0])] = int.Parse(f[1]);
        }
    }

    public void AddItem(int id, int num)
    {
        // An unknown id counts as 0, so adding 3 to id 5 that holds 2 stores "5:5".
        m_items[id] = GetItemNum(id) + num;
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<int, int> item in m_items)
        {
            pairs.Add(item.Key + ":" + item.Value);
        }
        // PlayerPrefs.Save is not called here.
        PlayerPrefs.SetString("items", string.Join(";", pairs));
    }

    public int GetItemNum(int id)
    {
        int num;
        m_items.TryGetValue(id, out num);
        return num;
    }
}
