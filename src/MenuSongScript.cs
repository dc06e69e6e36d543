/*
 * Plays background music that survives scene loads. One kept copy owns two looping sources, a menu
 * track and a game track, and both start muted. Each frame, Update picks which track is heard from
 * the loaded scene's name and the MuteMusic preference. It only changes volumes, so neither track
 * restarts.
 */
using UnityEngine;

public class MenuSongScript : MonoBehaviour
{
    public AudioClip MenuSong, GameSong;
    public AudioSource MenuSongSoundSource, GameSongSoundSource;
    public float ran;
    static MenuSongScript Kept;

    void Awake()
    {
        // Random.Range with int arguments gives 0 to 99999; the value tags this copy so that Start
        // can tell the kept copy from later ones.
        ran = Random.Range(0,100000);
        DontDestroyOnLoad(this.transform.gameObject);
        DontDestroyOnLoad(MenuSongSoundSource);
    }

    void  Start()
    {
        // The first copy to start is kept across scene loads, so every later copy destroys itself.
        // Destroy takes effect at the end of the frame, so the lines below still run once on the
        // doomed copy.
        if (Kept == null) Kept = this;
        if (Kept.ran != ran)
        {
            Destroy(this.gameObject);
        }
    
        // Both sources are created here and start at volume 0; from then on only Update's volume
        // settings decide what is heard.
        MenuSongSoundSource = gameObject.AddComponent<AudioSource>();
        MenuSongSoundSource.clip = MenuSong;
        MenuSongSoundSource.volume = 0.0f;
        MenuSongSoundSource.loop = true;
        MenuSongSoundSource.Play();
        MenuSongSoundSource.minDistance = 5;
        MenuSongSoundSource.dopplerLevel = 0.0f;

        GameSongSoundSource = gameObject.AddComponent<AudioSource>();
        GameSongSoundSource.clip = GameSong;
        GameSongSoundSource.volume = 0.0f;
        GameSongSoundSource.loop = true;
        GameSongSoundSource.Play();
        GameSongSoundSource.minDistance = 5;
        GameSongSoundSource.dopplerLevel = 0.0f;

    }

    void Update()
    {
        // In the loading scenes the volumes are left as they were, so the last track keeps playing
        // through the load.
        if (Application.loadedLevelName != "LoadingScene" && Application.loadedLevelName != "LoadingScene_Empty" && Application.loadedLevelName != "LoadingSceneUp")
        {
            if (Application.loadedLevelName == "GameLevel" || Application.loadedLevelName == "GameLevel2" || Application.loadedLevelName == "GameLevel3" || Application.loadedLevelName == "GameLevel4")
            {
                // A missing MuteMusic key reads as 0, so music plays unless the key is exactly 1.
                // The four game scenes play the game track at 0.2, and other scenes play the menu
                // track at 0.5.
                if (PlayerPrefs.GetInt("MuteMusic") == 1)
                {
                    MenuSongSoundSource.volume = 0;
                    GameSongSoundSource.volume = 0;
                }
                else
                {
                    MenuSongSoundSource.volume = 0;
                    GameSongSoundSource.volume = 0.2f;
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("MuteMusic") == 1)
                {
                    MenuSongSoundSource.volume = 0;
                    GameSongSoundSource.volume = 0;
                  
                }
                else
                {
                    MenuSongSoundSource.volume = 0.5f;
                    GameSongSoundSource.volume = 0;
                }

                   
              
            }
        }
    }
}
