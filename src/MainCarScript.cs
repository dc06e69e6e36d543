/*
 * Sets up a level when the scene starts: it clears the per-level fields on the Save_score object
 * and finds the scene's settings, level and parking-spot objects. It then spawns the selected car
 * prefab from Resources, asks the World object to load the level, places the car at StartPos,
 * shows the money and saves. During play, ParkingSpot calls HideParkingSpots and then
 * ShowParkingSpot after each finished park, so only the next spot is revealed; that spot's name is
 * built from the level number and the park count.
 */
using UnityEngine;

public class MainCarScript : MonoBehaviour
{
    public Save_score saves;

    public bool ActivateFlashBack;

    [HideInInspector]
    public bool FlashBackCrash, FlashBackDrive, FBD;

    public Texture2D APzero;

    [HideInInspector]
    public GameObject[] ParkingSpotArray;

    [HideInInspector]
    public GameObject LevelObjects;

    GameObject GameSettings;

    [HideInInspector]
    public GameObject TempCar, TempLevel;

    /// <summary>
    /// Order matters: FlashBackUsed, StarsCollected and the last level's outcome are reset and
    /// ParkingSpotArray is gathered before the car spawns, because ParkingSpot on the new car reads
    /// these in its own Start.
    /// </summary>
    void Start()
    {
        saves.FlashBackUsed = false;
        saves.StarsCollected = 0;
        saves.level_comp = false;
        saves.level_failed = false;

        PlayerPrefs.SetInt("ActivateFlashBack", 0);

        GameObject Paint = GameObject.Find("CAR_MATERIALS");

        GameSettings = GameObject.Find("GAME_SETTINGS");

        LevelObjects = GameObject.Find("LevelObjects");

        // FindGameObjectsWithTag returns only active objects, so a spot that is inactive at this
        // point is missing from the array and can never be shown later.
        ParkingSpotArray = GameObject.FindGameObjectsWithTag("ParkingSpot");

        // The prefab path comes from SelectedCar, e.g. 3 gives "Cars/Car_3"; a missing prefab
        // makes Resources.Load return null and Instantiate throw.
        TempCar = Instantiate(Resources.Load("Cars/Car_" + saves.SelectedCar, typeof(GameObject))) as GameObject;

        SetLevel();

        SetNewCarPosition();

        saves.Pause = false;

        GameObject labelGO = GameObject.Find("MoneyLabel");
        labelGO.GetComponent<UILabel>().text = saves.Money.ToString();

        // Counted before the save below, so the stored total includes this level.
        saves.TotalLevelsPlayed++;

        saves.save_on_android();

    }

    public void ShowParkingSpot()
    {
        for (int i = 0; i < ParkingSpotArray.Length; i++)
        {
            // E.g. level 4 with TimesParked 1 looks for "parking_spot_4_2"; every spot with
            // exactly that name is activated.
            if (ParkingSpotArray[i].name == ("parking_spot_" + saves.current_lvl + "_" + (TempCar.GetComponent<ParkingSpot>().TimesParked + 1)))
            {
                ParkingSpotArray[i].gameObject.SetActive(true);
            }
        }

    }

    public void HideParkingSpots()
    {
        // With MakeSpotsVisible set, every spot stays active.
        if (!GameSettings.GetComponent<Main>().MakeSpotsVisible)
        {
            for (int i = 0; i < ParkingSpotArray.Length; i++)
            {
                ParkingSpotArray[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetLevel()
    {
        GameObject WorldGO = GameObject.Find("World");
        WorldGO.SendMessage("GetLevelObjs");
    }

    public void AddLevelObjects()
    {

        // E.g. PlayArea 2 and level 5 load "Levels/Level_2/LevelObjects_5"; the clone is then
        // moved to the world origin.
        TempLevel = Instantiate(Resources.Load("Levels/Level_" + saves.PlayArea + "/LevelObjects_" + saves.current_lvl, typeof(GameObject))) as GameObject;

        TempLevel.transform.position = new Vector3(0.0f, 0, 0.0f);

    }

    /// <summary>
    /// Places the car where the previous level ended: spot 1 of that level in parking mode, spot 2
    /// otherwise, or the object named Car on level 1. Only the Y angle is copied, so the car keeps
    /// its own X and Z tilt.
    /// </summary>
    void SetCarPosition()
    {
      if (saves.current_lvl > 1)
      {
          if (GameSettings.GetComponent<Main>().GameMode_Parking == true)
          {
              TempCar.transform.position = GameObject.Find("parking_spot_" + (saves.current_lvl - 1) + "_" + 1).transform.position;
              Vector3 temprotation = TempCar.transform.rotation.eulerAngles;
              temprotation.y = GameObject.Find("parking_spot_" + (saves.current_lvl - 1) + "_" + 1).transform.rotation.eulerAngles.y;
              TempCar.transform.eulerAngles = temprotation;

          }
          else
          {
              TempCar.transform.position = GameObject.Find("parking_spot_" + (saves.current_lvl - 1) + "_" + 2).transform.position;
              Vector3 temprotation = TempCar.transform.rotation.eulerAngles;
              temprotation.y = GameObject.Find("parking_spot_" + (saves.current_lvl - 1) + "_" + 2).transform.rotation.eulerAngles.y;
              TempCar.transform.eulerAngles = temprotation;
          }
      }
      else
      {
          TempCar.transform.position = GameObject.Find("Car").transform.position;
          Vector3 temprotation = TempCar.transform.rotation.eulerAngles;
          temprotation.y = GameObject.Find("Car").transform.rotation.eulerAngles.y;
          TempCar.transform.eulerAngles = temprotation;
      }
    }

        void SetNewCarPosition()
        {
            // Unlike SetCarPosition, this copies the whole rotation of StartPos, tilt included.
            TempCar.transform.position = GameObject.Find("StartPos").transform.position;
            TempCar.transform.rotation = GameObject.Find("StartPos").transform.rotation;
        }

    }
