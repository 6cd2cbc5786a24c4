/*
 * Shows an end-of-league panel that starts hidden. Active stores a callback and shows the panel.
 * ShowResult asks for the ranking table and loads the menu scene. Close hides the panel and calls
 * the stored callback.
 */
using System;
using UnityEngine;

public class GameOverEndOfLeague : MonoBehaviour
{
    public GameObject MyGameObject;
    private Action onEnd;

    void Awake()
    {
        MyGameObject.SetActive(false);
    }

    public void Active(Action OnEnd)
    {
        onEnd = OnEnd;
        MyGameObject.SetActive(true);
    }

    public void ShowResult()
    {
        // The ranking callback is empty, so the menu load below does not wait for the result.
        SytaVel.LeagueSystem.GetRankingTable(result =>
        {
        });
        SceneLoader.Instance.Load(Scenes.Menu);
    }

    public void Close()
    {
        MyGameObject.SetActive(false);
        // onEnd is called without a null check, so Close relies on Active having been called
        // first.
        onEnd();
    }
}
