using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stage button on the stage map. MenuManager keeps one page of these (80 slots) and calls Init
/// on every slot whenever the page changes, so a slot shows whichever stage its page puts there.
/// </summary>
public class SlotStage : MonoBehaviour
{
    [SerializeField]
    private Text textStageNum;
    // Public because MenuManager hangs the current-stage effect on it.
    public Image imageBackground;
    [SerializeField]
    private GameObject[] objStars = new GameObject[3];
    [SerializeField]
    private GameObject objLock;

    private int stageNum;
    private bool isOpen;

    public int StageNum { get { return stageNum; } }

    /// <summary>
    /// The stars are the best result saved for the stage, as MenuManager loads them from
    /// "Stage_{n}_Star" into GameProgress. Every call sets the lock again, because the slot held
    /// another stage before.
    /// </summary>
    public void Init(int stageNum)
    {
        this.stageNum = stageNum;
        textStageNum.text = stageNum.ToString();

        int starCount = GameProgress.getInstance.GetData(stageNum);
        for (int i = 0; i < objStars.Length; i++)
        {
            objStars[i].SetActive(i < starCount);
        }

        // A cleared stage stays open to play again; the next stage is opened by SetReadyStage.
        isOpen = starCount > 0;
        objLock.SetActive(!isOpen);
    }

    /// <summary>
    /// Marks the first stage without stars, the one the player goes on with.
    /// </summary>
    public void SetReadyStage()
    {
        isOpen = true;
        objLock.SetActive(false);
    }

    /// <summary>
    /// The slot's button. A locked stage does not open, so stages are played in order.
    /// </summary>
    public void OnClickedStageButton()
    {
        if (!isOpen)
            return;

        MenuManager.getInstance.OnClickedPopupItemButton(stageNum);
    }
}
