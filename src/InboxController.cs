/*
 * Builds the inbox list from inboxIO's messages and rewards, with one instantiated row per
 * message, and pays out a row's coins when its button is clicked. Update draws the rows once,
 * guarded by displayedAll, and UpdateInbox clears the rows and resets that flag so the next Update
 * draws them again. A click clears all rows, adds the row's prize to pData and saves, removes the
 * entry from inboxIO by its message text, and then redraws the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class InboxController : MonoBehaviour
{

    // UI
    [Header("Inbox Variables")]
    public GameObject inboxPanel;
    public GameObject rewardPrefab;
    public Text rewardTextPrefab; // this is the message
    public Text prizePrefab;      // this is the reward

    private static float rewardYPos = 0.0f;
    private static float messageYPos = 0.0f;
    private static float btnYPos = 0.0f;
    private static float prizeYpos = -5.0f;
    private static float coinYPos = 8.0f;



    [Header("Panel Variables")]
    public GameObject dimUIPanel;

    [Header("Class Variables")]
    public InboxIO inboxIO;
    public PlayerDataController pData;

    [Header("Animator Variables")]
    public Animator shopAnim;

    private bool displayedAll = false;

    private static int yPos = -15;
    // Update is called once per frame
    void Update()
    {
        if (!displayedAll)
        {
            DisplayMessages();
        }
    }
    private void DisplayMessages()
    {
        // GetMessages and GetRewards are read as parallel arrays, so index i of both must describe
        // the same entry.
        for (int i = 0; i < (inboxIO.GetMessages().Length); i++)
        {
            // Rows are stacked 100 units apart, so the third row (i = 2) sits at rewardYPos - 200.
            GameObject rewardObj = Instantiate(rewardPrefab, new Vector2(0.0f, (rewardYPos - (100 * i))), transform.rotation);
            rewardObj.transform.SetParent(inboxPanel.transform, false);

            Text rewardText;
            rewardText = rewardObj.transform.Find("RewardMessage").GetComponent<Text>();
            rewardText.transform.SetParent(rewardObj.transform, false);
            rewardText.text = inboxIO.GetMessages()[i];


            Text prizeText;
            prizeText = rewardObj.transform.Find("PrizeText").GetComponent<Text>();
            prizeText.transform.SetParent(rewardObj.transform, false);
            // This text is later turned back into a coin amount with Convert.ToInt32, so it must
            // stay a plain integer string.
            prizeText.text = inboxIO.GetRewards()[i].ToString();


            Button acceptRewardBtn;
            acceptRewardBtn = rewardObj.transform.Find("BtnAcceptReward").GetComponent<Button>();
            // rewardObj is declared inside the loop, so each listener keeps hold of its own row.
            acceptRewardBtn.onClick.AddListener(() =>
            {
                // The row can still be read after DeleteDisplay because Unity's Destroy only takes
                // effect at the end of the frame.
                DeleteDisplay();
                ClaimReward(rewardObj);
            });
        }

        displayedAll = true;
    }

    private void ClaimReward(GameObject inRewardObj)
    {
        // < Get text from text object >
        Text messageText;
        messageText = inRewardObj.transform.Find("RewardMessage").GetComponent<Text>();
        string message = messageText.text;

        // < Get text from text object >
        Text coinText;
        coinText = inRewardObj.transform.Find("PrizeText").GetComponent<Text>();
        string coinValue = coinText.text;

        // < Update and Save TOTAL Coins >
        pData.UpdateCoin += System.Convert.ToInt32(coinValue);           // we must parse as an INT when we get as text 
        pData.SaveData();

        // < Remove from Database >
        inboxIO.DeleteReward(message);

        // < Delete specific clicked single instantiated Object>
        Destroy(inRewardObj);

        // < Redraw Panel >
        DisplayMessages();

    }
    private void DeleteDisplay()
    {
        // Assumes the panel's children are exactly the rows.
        for (int i = 0; i < inboxPanel.transform.childCount; i++)
        {

            GameObject rewardObj = inboxPanel.transform.GetChild(i).gameObject;
            Destroy(rewardObj);
        }

    }

    public void CloseInboxPanel()
    {
        this.gameObject.SetActive(false);
        dimUIPanel.SetActive(false);
        shopAnim.SetBool("showInboxPanel", false);
    }

    /// <summary>
    /// The object toggled here is the parameter, not the inboxPanel field of the same name.
    /// </summary>
    public void UpdateInbox(GameObject inboxPanel)
    {
        inboxPanel.SetActive(true);

        // < call this here to force refresh >
        DeleteDisplay();
        // Clearing the flag makes the next Update call DisplayMessages, which rebuilds the rows.
        displayedAll = false;

        inboxPanel.SetActive(false);
    }
}
