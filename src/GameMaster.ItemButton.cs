using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameMaster : MonoBehaviour
{
    /// <summary>
    /// During a tutorial mission every click is consumed here and only advances steps 21 or 31; the
    /// normal item checks below never run.
    /// </summary>
    public void OnClickedUseItemButton(int index)
    {
        if (isTutorialMission)
        {
            if (tutorialStep == 31)
            {
                AddTutorialStep();

                // Step 31 forces Rainbow mode on, whatever index was clicked, so the tutorial
                // cannot pick another item.
                isUseItemMode = true;
                itemType = DataMaster.ItemType.Rainbow;
                UIManager.getInstance.SetItemButtonEffect((int)DataMaster.ItemType.Rainbow, isUseItemMode);
            }
            else if (tutorialStep == 21)
            {
                AddTutorialStep();
            }
            return;
        }

        // Items are refused while blocks are still being checked, in fever time, after clear, or
        // when play is paused.
        if (!isPlayable || !isGameMode || checkList.Count > 0 || isFeverTime || isStageClear)
            return;

        if (isUseItemMode)
        {
            // Clicking the active item toggles it off; clicking another cancels the first, then
            // continues to select the new one.
            if ((int)itemType == index)
            {
                CancelUseItem();
                return;
            }
            else
            {
                CancelUseItem();
            }
        }

        switch (index)
        {
            case 0:
                // With no stock the add-item popup opens instead, unless debug mode allows use at
                // zero.
                if (PlayerInfoManager.getInstance.Item1Count < 1 && !MenuManager.getInstance.debugMode)
                {
                    PlayerInfoManager.getInstance.ShowItemAddPopup((DataMaster.ItemType)index);
                    return;
                }
                break;
            case 1:
                if (PlayerInfoManager.getInstance.Item2Count < 1 && !MenuManager.getInstance.debugMode)
                {
                    PlayerInfoManager.getInstance.ShowItemAddPopup((DataMaster.ItemType)index);
                    return;
                }
                else
                {
                    // The first Rainbow use in normal play diverts into a one-time guide at step
                    // 101 and does not enter item mode; the pref keeps it from repeating.
                    if(isFirstTutoRainbow && !isUseItemMode)
                    {
                        isFirstTutoRainbow = false;
                        PlayerPrefs.SetInt("TutoRainbowCount", 1);

                        tutorialStep = 101;
                        UIManager.getInstance.SetActiveBlackFrame(true);
                        UIManager.getInstance.ShowTutoObject(39);
                        objTutoFrameButton.SetActive(true);
                        return;
                    }
                }
                break;
            case 2:
                if (PlayerInfoManager.getInstance.Item3Count < 1 && !MenuManager.getInstance.debugMode)
                {
                    PlayerInfoManager.getInstance.ShowItemAddPopup((DataMaster.ItemType)index);
                    return;
                }
                break;
            case 3:
                if (PlayerInfoManager.getInstance.Item4Count < 1 && !MenuManager.getInstance.debugMode)
                {
                    PlayerInfoManager.getInstance.ShowItemAddPopup((DataMaster.ItemType)index);
                    return;
                }
                break;
            case 4:
                if (PlayerInfoManager.getInstance.Item5Count < 1 && !MenuManager.getInstance.debugMode)
                {
                    PlayerInfoManager.getInstance.ShowItemAddPopup((DataMaster.ItemType)index);
                    return;
                }
                break;
        }
        // Only indices 0 to 4 are items; any other index just cancels item mode.
        if (index >= 0 && index < (int)DataMaster.ItemType.End)
        {
            itemType = (DataMaster.ItemType)index;
            // Always true here, since any prior mode was cancelled above.
            isUseItemMode = !isUseItemMode;

            UIManager.getInstance.SetItemButtonEffect(index, isUseItemMode);
            UIManager.getInstance.ShowItemInfoFrame(itemType);

            if (!isTutorialMission)
            {
                UIManager.getInstance.SetActiveTutorialFrame(false);
                UIManager.getInstance.SetActiveBlackFrame(false);
            }
        }
        else
        {
            CancelUseItem();
        }
    }
}
