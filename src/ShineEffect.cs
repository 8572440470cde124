using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awards coin_amount once each time it is enabled, then spins its object about the z axis at 60
/// degrees per second. Meanwhile it counts the coin label up from 0. When the label reaches
/// coin_amount it shows an ad and stops counting.
/// </summary>
public class ShineEffect : MonoBehaviour {


    public int coin_amount;
    public Text Coin_machine;
    public TriviaManager tvm;

    int counter;
    bool start;

    void OnEnable()
    {
        tvm = FindObjectOfType<TriviaManager>();
        counter = 0;
        start = true;
        tvm.AwardCoins(coin_amount);
    }

	// Update is called once per frame
	void Update () {
        transform.RotateAround(transform.position, new Vector3(0f,0f,25f), Time.deltaTime * 60);
        if(start)
            Invoke("Effect", 0.01f);
	}


    void Effect()
    {
        // Update schedules Effect every frame while start is true, so the label rises by about one
        // per frame.
        if(counter!=coin_amount)
        {
            counter = counter + 1;
            Coin_machine.text = "" + (counter);
        }
        else
        {
            AdsManager.ShowAds();
            start = false;
            CancelInvoke("Effect");
        }

    }
}
