/*
 * Wraps the event screen and opens roulette mini-games from it. Create calls the UI's Create,
 * which closes this mold, so it stays hidden until SetEvent opens it and fills the coupon panels.
 * Each roulette button opens a mini-game, 0 for main and 1 for special, then closes the mold.
 */
using UnityEngine;


public class CEventMainUIMold : MonoBehaviour
{
    public MainManager mpMainManager;
    public CEventMainUI mpEventMainUI;

    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }

    public void Create()
    {
        mpEventMainUI = GetComponentInChildren<CEventMainUI>();
        mpEventMainUI.SetEventMainUIMold(this);
        mpEventMainUI.Create();
        mpEventMainUI.Open();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    //Event Mold Control
    public void SetEvent()
    {
        Open();
        mpEventMainUI.SetCouPonPanel();
    }

    public void OnClickBtn_MainRoulette()
    {
        mpMainManager.MiniGameOpen(0);
        Close();

    }

    public void OnClickBtn_SpecialRoulette()
    {
        mpMainManager.MiniGameOpen(1);
        Close();
    }
}
