/*
 * Maps collider GameObjects to the root object they belong to. A second table holds only the pairs
 * whose root carries DamageHandler, SimpleDamage or BlindageDamage. Add fills both tables, the two
 * Get methods read them, and Clear drops entries whose live root has no EnemyModel.
 */
using UnityEngine;
using System.Collections;

public class ColliderCache
{
	protected static ColliderCache m_Instance = new ColliderCache();
	public static ColliderCache Instance
	{
		get
		{
			return m_Instance;
		}
	}

	private Hashtable m_colliders = new Hashtable();
	private Hashtable m_damages = new Hashtable();

	public GameObject GetRoot(GameObject c)
	{
		GameObject o = (GameObject)m_colliders[c];
		// An unregistered collider is treated as its own root.
		if (o == null) o = c;
		return o;
	}

	public GameObject GetRootDamages( GameObject c )
	{
		GameObject o = (GameObject)m_damages[c];
		return o;
	}

	public void Add(GameObject c, GameObject r)
	{
		// The first mapping for a collider wins; this check also keeps Hashtable.Add from throwing
		// on a repeated key.
		if (!m_colliders.ContainsKey(c))
		{
			m_colliders.Add(c, r);
			if( r.GetComponent<DamageHandler>() || r.GetComponent<SimpleDamage>() || r.GetComponent<BlindageDamage>() )
				m_damages.Add( c, r );
		}
	}

	public void Clear()
	{
		// Keys are gathered first because removing from a Hashtable while enumerating it throws.
		ArrayList removeList = new ArrayList();
		foreach (DictionaryEntry e in m_colliders)
		{
			GameObject obj = e.Value as GameObject;
			if (obj && !obj.GetComponent<EnemyModel>() )
				removeList.Add(e.Key);
		}

        for (int i = 0; i < removeList.Count; i++)
        {
            m_colliders.Remove(removeList[i]);
        }

		removeList.Clear();

		foreach (DictionaryEntry e in m_damages)
        {		
			GameObject obj = e.Value as GameObject;			
			if (obj && !obj.GetComponent<EnemyModel>() )
				removeList.Add(e.Key);
		}
		
		for (int i = 0; i < removeList.Count; i++)
			m_damages.Remove(removeList[i]);

		removeList.Clear();
	}
}
