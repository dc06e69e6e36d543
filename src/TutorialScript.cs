using UnityEngine;

/// <summary>
/// The tutorial's steps, one shown at a time while saves.Tutorial is on.
/// </summary>
public class TutorialScript : MonoBehaviour
{
    public Save_score saves;
    public GameObject Tut_1;
    public GameObject Tut_2;
    public GameObject Tut_3;

    void Start()
    {
        Tut_1.SetActive(saves.Tutorial);
        Tut_2.SetActive(false);
        Tut_3.SetActive(false);
    }

    /// <summary>
    /// Hides the shown step and shows the next; after the last the tutorial is finished.
    /// </summary>
    public void NextTutorial()
    {
        GameObject[] steps = { Tut_1, Tut_2, Tut_3 };
        for (int i = 0; i < steps.Length; i++)
        {
            if (steps[i].activeSelf)
            {
                steps[i].SetActive(false);
                if (i + 1 < steps.Length)
                {
                    steps[i + 1].SetActive(true);
                }
                else
                {
                    saves.Tutorial = false;
                    saves.TutorialFinished = true;
                }
                return;
            }
        }
    }
}
