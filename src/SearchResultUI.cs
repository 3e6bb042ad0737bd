/*
 * Rebuilds the result list by despawning old pooled items and spawning one copy of the hidden
 * template per name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Poolings;

public class SearchResultUI : MonoBehaviour 
{
    public GameObject m_Prefab;
    public GameObject m_Grid;
    public const string s_RTAG = "SearchResult";
    
	void Start () 
    {
        m_Prefab.SetActive(false);
        m_Prefab.tag = s_RTAG;
	}

    public void InitWithList(List<string> names)
    {
        // Despawning first means a null or empty list leaves no stale items.
        Singleton<AppMgr>.Self.pPoolMgr.DespawnAll(m_Prefab);
        if (names == null || names.Count == 0)
            return;

        for (int i = 0; i < names.Count; i++)
        {
            // Each copy sits 15 units below the last, so the third name (i = 2) is at the
            // template's y minus 30.
            var item = Singleton<AppMgr>.Self.pPoolMgr.Spawn(m_Prefab, new Vector3(m_Prefab.transform.localPosition.x, m_Prefab.transform.localPosition.y - (i * 15),
                m_Prefab.transform.localPosition.z), m_Prefab.transform.localRotation);
            item.GetComponentInChildren<Text>().text = names[i];
            item.name = names[i];
        }
    }
}
