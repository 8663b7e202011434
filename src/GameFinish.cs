/*
 * Plays the closing sequence and then returns to the main menu. BeginShowCredits starts the
 * coroutine only on its first call; the coroutine shows each endingMenuItems entry in order,
 * waiting its showTime before the next, then waits 5 seconds, fades the camera to black, waits 5
 * more and loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class GameFinish : MonoBehaviour {
	
	public GameObject[] endingMenuItems;
	
	bool isEnding;
	
	private static GameFinish _sharedInstance = null;
	
	public static GameFinish GetInstance(){
		if(_sharedInstance == null){
			_sharedInstance = FindObjectOfType(typeof(GameFinish)) as GameFinish;
		}
		return _sharedInstance;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	IEnumerator Co_ShowItems(){
		for(int i = 0 ; i < endingMenuItems.Length ; i ++){
			if(endingMenuItems[i].GetComponent<GameFinishItem>() != null){
				endingMenuItems[i].GetComponent<GameFinishItem>().ShowItemOneShot();
				yield return new WaitForSeconds(endingMenuItems[i].GetComponent<GameFinishItem>().showTime);
			}

            // An entry holding both components runs both steps in turn; an entry with neither is
            // passed over without waiting.
            if (endingMenuItems[i].GetComponent<EndingGroup>() != null)
            {
                endingMenuItems[i].GetComponent<EndingGroup>().ShowItemOneShot();
                yield return new WaitForSeconds(endingMenuItems[i].GetComponent<EndingGroup>().showTime);
            }
		}

        yield return new WaitForSeconds(5);

        CameraFollow.FadeCameraToBlack(1, 1, "", null);

        yield return new WaitForSeconds(5);

        Application.LoadLevel("MainMenu");
	}
	
	public void BeginShowCredits() {
		if(!isEnding){
			StartCoroutine(Co_ShowItems());
			isEnding = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
