/*
 * Publishes the most recently awakened instance through the static Main field.
 */
using DG.Tweening;
using UnityEngine;

public class GameRoot : MonoBehaviour
{
    public static GameRoot Main;

    private void Awake()
    {
        Main = this;
    }
}
