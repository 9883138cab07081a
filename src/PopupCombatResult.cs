/*
 * Result popup for a chain of fights. ShowWinResult shows the totals, applies exp, gold, gems and
 * items to the saved game data and saves once; ShowLoseResult only switches to the lose view.
 * Closing the popup undoes the panel hiding from BeginBattle and hides the banner shown by
 * LoadCombat.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupCombatResult : sPopup 
{
    [SerializeField]
    [Header("Win")]
    private GameObject winObj;

    [SerializeField]
    private UnityEngine.UI.Text goldText;

    [SerializeField]
    private UnityEngine.UI.Text gemText;

    [SerializeField]
    private UnityEngine.UI.Text expText;

    [SerializeField]
    private ItemEquipmentUIFactory factory;

    [SerializeField]
    private Transform root;

    [SerializeField]
    [Header("Lose")]
    private GameObject loseObj;

    public override void Init()
    {
        base.Init();
        factory.Init();
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Every call adds the reward to gameData again, so it must be called once per reward.
    /// </summary>
    public void ShowWinResult(CombatReward reward)
    {
        factory.ClearAll();
        winObj.SetActive(true);
        loseObj.SetActive(false);
        goldText.text = reward.goldAdd.ToString();
        gemText.text = reward.gemAdd.ToString();
        expText.text = reward.expAdd.ToString();

        GameSystem.gameData.exp += reward.expAdd;
        GameSystem.gameData.gold += reward.goldAdd;
        GameSystem.gameData.gem += reward.gemAdd;

        List<ItemData> items = reward.items;
        for (int k = 0; k < items.Count; k++)
        {
            ItemEquipmentUI itemUI = factory.GetInstance(root);
            // Equipment goes to the equipment list. Any other item is treated as stackable and
            // goes to the misc list.
            if (items[k] is ItemEquipmentData)
            {
                itemUI.LoadItem(items[k] as ItemEquipmentData);
                GameSystem.gameData.Inventory.AddEquipItem(items[k] as ItemEquipmentData);
            }
            else
            {
                itemUI.LoadItem(items[k] as ItemStackableData);
                GameSystem.gameData.Inventory.AddMiscItem(items[k] as ItemStackableData);
            }
        }

        // Saved once, after all currency and items have been applied.
        GameSystem.gameData.Save();

        // Analytics events are sent only for amounts above zero.
        if (reward.goldAdd > 0)
        {
            ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Combating", "Combat Result", "Get gold " + reward.goldAdd, reward.goldAdd);
        }

        if (reward.expAdd > 0)
        {
            ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Combating", "Combat Result", "Get exp " + reward.expAdd, reward.expAdd);
        }

        if (reward.gemAdd > 0)
        {
            ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Combating", "Combat Result", "Get gem " + reward.gemAdd, reward.gemAdd);
        }
    }

    public void ShowLoseResult()
    {
        factory.ClearAll();
        winObj.SetActive(false);
        loseObj.SetActive(true);
    }

    public override void ForceClose()
    {
        base.ForceClose();
        UISystem.TemporaryHidePanel(false);
        ThirdPartySystem.Get<GoogleAdmob>().HideBanner();
    }

    public override void OnPhysicBackButtonDown()
    {
    }
}
