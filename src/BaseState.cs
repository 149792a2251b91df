/*
 * A plot whose tag is its state: "Agua" waits for water, "Crescendo" grows, "Colher" waits for
 * harvest and "Podre" is rotten. Each frame, Update counts down whole seconds for the current
 * phase, sizes a bar made of child Images and acts once the count drops below zero. The flags
 * state and stateWait let each phase's setup run once on entry, and Normalizar resets the plot to
 * an empty "Plantacao" tile.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BaseState : MonoBehaviour
{
    public GameObject itemSegurado;
    public GameObject[] items;
    public SpriteRenderer spritePlanta1;
    public SpriteRenderer spritePlanta2;
    public SpriteRenderer spritePlanta3;

    public int currentTime;
    private float tempoCrescer;
    private float tempoApodrecer;
    private float tempoRegar;
    private int initTime;
    /// <summary>
    /// Set when watering starts and cleared when growth starts, so the growth timer and bar reset
    /// once at that switch.
    /// </summary>
    private bool state;
    private bool stateWait;

    public string nomePlanta;

    public TextMeshProUGUI txtItem;

    void Start(){
      // Under any other parent, all three durations stay at zero.
      if (transform.parent.name == "Plantacao_1")
      {
        tempoRegar = 30;
        tempoCrescer = 25;
        tempoApodrecer = 25;
      }
      else if (transform.parent.name == "Plantacao_2") {
        tempoRegar = 30;
        tempoCrescer = 25;
        tempoApodrecer = 25;
      }
    }

    void Update()
    {
        // Images come in hierarchy order; index 1 is the water and growth bar, index 2 the rot
        // bar, and all three are shown and hidden together.
        var images = GetComponentsInChildren<Image>();

        if(gameObject.tag == "Crescendo" && !stateWait)
        {
            if(state){
                images[1].GetComponent<RectTransform>().sizeDelta = new Vector2(1, 0.15f);
                state = false;
                initTime = (int) Time.fixedTime;
            }
            // Example: tempoCrescer 25, initTime 10 and fixedTime 20.4 give 14, so the bar width
            // is 14 × 0.04 = 0.56, falling from 1 towards 0.
            currentTime = (int) (tempoCrescer - (Time.fixedTime - initTime));
            images[1].GetComponent<RectTransform>().sizeDelta = new Vector2((currentTime * (1/tempoCrescer)), 0.15f);
            // The cast truncates toward zero, so −0.5 gives 0; the phase ends only once the count
            // reaches −1, at second 26.
            if (currentTime < 0){
                gameObject.tag = "Colher";
                initTime = (int) Time.fixedTime;
                stateWait = true;
            }

            // With 25 seconds, counts 25 to 18 show the first stage, 17 to 10 the second, and 9
            // and below the third.
            if (currentTime > 17){
                GetComponent<SpriteRenderer>().sprite = spritePlanta1.sprite;
            }
            else if (currentTime > 9){
                GetComponent<SpriteRenderer>().sprite = spritePlanta2.sprite;
            }
            else {
                GetComponent<SpriteRenderer>().sprite = spritePlanta3.sprite;
            }

        }
        else if (gameObject.tag == "Colher" && stateWait)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (nomePlanta == items[i].name) {
                    GetComponent<SpriteRenderer>().sprite = items[i].GetComponent<SpriteRenderer>().sprite;
                }
            }

            currentTime = (int) (tempoApodrecer - (Time.fixedTime - initTime));
            images[2].GetComponent<RectTransform>().sizeDelta = new Vector2((currentTime * (1/tempoApodrecer)), 0.15f);
            // No branch handles "Podre", so the plot stays rotten and blue until Normalizar is
            // called.
            if (currentTime < 0){
                stateWait = false;
                gameObject.tag = "Podre";
                images[1].GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0.15f);
                images[2].GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0.15f);
                images[0].GetComponent<Image>().enabled = false;
                images[1].GetComponent<Image>().enabled = false;
                images[2].GetComponent<Image>().enabled = false;
                GetComponent<SpriteRenderer>().color = Color.blue;
            }
        }
        // Separate from the chain above; the first frame seen as "Agua" shows the bars and starts
        // the water timer.
        if (gameObject.tag == "Agua")
        {
            if(!state){
                images[0].GetComponent<Image>().enabled = true;
                images[1].GetComponent<Image>().enabled = true;
                images[2].GetComponent<Image>().enabled = true;
                state = true;
                initTime = (int) Time.fixedTime;
            }
            currentTime = (int) (tempoRegar - (Time.fixedTime - initTime));
            images[1].GetComponent<RectTransform>().sizeDelta = new Vector2((currentTime * (1/tempoRegar)), 0.15f);
            // If the plot is not watered in time, it goes back to empty and its label is cleared.
            if (currentTime < 0){
                txtItem.text = null;
                state = false;
                gameObject.tag = "Plantacao";
                GetComponent<SpriteRenderer>().sprite = null;
                images[0].GetComponent<Image>().enabled = false;
                images[1].GetComponent<Image>().enabled = false;
                images[2].GetComponent<Image>().enabled = false;
            }
        }
    }

    /// <summary>
    /// White undoes the rot tint, and clearing both flags lets the next cycle run its setup steps
    /// again.
    /// </summary>
    public void Normalizar()
    {
        var images = GetComponentsInChildren<Image>();
        gameObject.tag = "Plantacao";
        GetComponent<SpriteRenderer>().sprite = null;
        GetComponent<SpriteRenderer>().color = Color.white;
        state = false;
        stateWait = false;
        images[0].GetComponent<Image>().enabled = false;
        images[1].GetComponent<Image>().enabled = false;
        images[2].GetComponent<Image>().enabled = false;
        images[1].GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0.15f);
        images[2].GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0.15f);
    }
}
