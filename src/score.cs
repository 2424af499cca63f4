/*
 * Shows the best score kept in PlayerPrefs under "TopScore", raising the stored value in any frame
 * where CurrentScore.localScore is higher.
 */
using UnityEngine;
using TMPro;

public class Score : MonoBehaviour
{
    public static int TopScore;
    TextMeshProUGUI score;

    private void Awake()
    {
        score = GetComponent<TextMeshProUGUI>();
        // A missing key reads as 0, so a first run shows 0.
        score.text = PlayerPrefs.GetInt("TopScore").ToString();
        
    }
    void Update()
    {
        if (CurrentScore.localScore > PlayerPrefs.GetInt("TopScore"))
        {
            PlayerPrefs.SetInt("TopScore", CurrentScore.localScore);
        }
        score.text = PlayerPrefs.GetInt("TopScore").ToString();
    }    
}
