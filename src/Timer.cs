/*
 * A mm:ss countdown from minTime minutes that sets endGame once, when the text first reads 00:00.
 */
using UnityEngine;
using TMPro;
public class Timer : MonoBehaviour
{
    private int initTime;
    private int currentTime;
    public int minTime;
    string minTxt;
    string secTxt;
    public TextMeshPro time;
    bool state;
    public bool endGame;

    void Start()
    {
        // The count starts when the scene does, not when the game was launched.
        initTime = (int) Time.fixedTime;
    }

    // Update is called once per frame
    void Update()
    {

        currentTime = (int) (60 - (Time.fixedTime - initTime));

        // The first frame at zero restarts the minute and lowers minTime while the seconds still
        // print 00, so minTime 1 becomes 0 and the text shows 00:00.
        if (currentTime == 0){
            initTime = (int) Time.fixedTime;
            minTime--;
        }

        minTxt = minTime.ToString();
        secTxt = currentTime.ToString();

        // Values under ten get a leading zero, so 5 shows as 05.
        if (minTime < 10){
            minTxt = "0"+minTime.ToString();
        }
        if (currentTime < 10){
            secTxt = "0"+currentTime.ToString();
        }

        time.text = minTxt + ":" + secTxt;

        if (time.text == "00:00" && !state){
            endGame = true;
            state = true;
        }
    }
}
