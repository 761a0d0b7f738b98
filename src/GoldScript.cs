/*
 * Grants gold for an occasion code: it picks an amount, adds it to the current Parse object's
 * "Gold" field, sends it to the cloud, saves locally, then spawns a delivery effect.
 */
using UnityEngine;

public class GoldScript : MonoBehaviour
{
    // Occassion
    public const int ON_LEVELUP = 1;
    public const int ON_TOURNAMENT_WIN = 2;
    public const int ON_CONTINOUS_WIN = 3;

    public TextMesh GoldText;
    public Transform bakgroundSprite;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoldReward(int OCCASSION)
    {
        // Any unmatched occasion, or a streak with no table entry, leaves 0, which is still saved
        // and shown.
        int rewardThisTime = 0;

        // vicotries
        if (OCCASSION == ON_LEVELUP)
            rewardThisTime = 1;
        if (OCCASSION == ON_TOURNAMENT_WIN)
            rewardThisTime = 1;
        // The streak count is the lookup key, and ContainsKey avoids a missing-key exception.
        if(OCCASSION == ON_CONTINOUS_WIN && Player1Script.GoldReardsOnVictories.ContainsKey(Parameters.getCountinousWin()))
            rewardThisTime = Player1Script.GoldReardsOnVictories[Parameters.getCountinousWin()];

        // Read then write, so 10 gold plus 1 becomes 11.
        Parameters.currentParseObject["Gold"] = Parameters.currentParseObject.Get<int>("Gold") + rewardThisTime;

        // Save to cloud
        ParseCloudScript.SharedInstance.cloud_rewardGold(rewardThisTime);

        // Save local
        Parameters.saveProgressLocal();

        // Add Effect
        addGoldEffect(rewardThisTime);
    }

    void addGoldEffect(int Quantity)
    {
        // The clone sits at x 0, at 1.5 times the sprite's height, at this object's z.
        GameObject goldDeliveryObject = Instantiate(GoldDelivery.SharedInstance.gameObject, new Vector3(0, bakgroundSprite.GetComponent<Renderer>().bounds.size.y * 1.5f, this.transform.position.z), Quaternion.identity) as GameObject;
        GoldDelivery goldDelivery = goldDeliveryObject.GetComponent<GoldDelivery>();
        goldDelivery.init(Quantity);
        goldDelivery.Deliver();

    }

}
