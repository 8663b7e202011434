/*
 * Groups ending items so they fade together as one step of the ending sequence; Start stores the
 * longest item showTime in showTime, so a caller that waits that long sees every item in the group
 * finish.
 */
using UnityEngine;

public class EndingGroup : MonoBehaviour
{

    public GameObject[] gameFinishItems;

    public float showTime;

    // Use this for initialization
    void Start()
    {
        float _time = 0;
        // Entries without a GameFinishItem are skipped; with times 3, 5 and 4 the group time
        // becomes 5, and with no items it stays 0.
        for (int i = 0; i < gameFinishItems.Length; i++)
        {
            if (gameFinishItems[i].GetComponent<GameFinishItem>() != null)
            {
                if (gameFinishItems[i].GetComponent<GameFinishItem>().showTime > _time)
                {
                    _time = gameFinishItems[i].GetComponent<GameFinishItem>().showTime;
                }
            }
        }

        showTime = _time;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowItemOneShot()
    {
        for (int i = 0; i < gameFinishItems.Length; i++)
        {
            if (gameFinishItems[i].GetComponent<GameFinishItem>() != null)
            {
                gameFinishItems[i].GetComponent<GameFinishItem>().ShowItemOneShot();
            }
        }

    }
}
