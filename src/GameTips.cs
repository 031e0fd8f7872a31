/*
 * Shows one tip object at a time from the tips array, hiding the rest; Create builds the component
 * from the "GameTips" prefab.
 */
using System;
using UnityEngine;

public class GameTips : EXBehaviour
{
    public GameObject[] tips = Array.Empty<GameObject>();

    public void Show(int id)
    {
        for (int i = 0; i < tips.Length; i++)
        {
            tips[i].SetActive(i == id);
        }
    }

    public static GameTips Create()
    {
        GameTips tips = PrefabManager.New("GameTips").GetComponent<GameTips>();
        return tips;
    }
}
