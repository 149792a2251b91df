/*
 * Shows the stored "Score" at start, 0 if none, and ScorePlayer overwrites it with the given
 * value.
 */
using UnityEngine;
using TMPro;

public class SetUpPlayerPrefs : MonoBehaviour {

    public TextMeshProUGUI txt;
    private int score;

    void Start() {
        score = PlayerPrefs.GetInt("Score");
        txt.text = score.ToString();
    }

    public void ScorePlayer(int pontos){
        PlayerPrefs.SetInt("Score", pontos);
    }

}
