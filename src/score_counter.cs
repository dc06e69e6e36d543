using UnityEngine;

/// <summary>
/// Shows the score on its object's UILabel.
/// </summary>
public class score_counter : MonoBehaviour
{
    public int tim1;
    public int current_score;

    void Update()
    {
        GetComponent<UILabel>().text = current_score.ToString();
    }
}
